using UnityEngine;

/// <summary>
/// Component with no behaviour; Start and Update are both empty.
/// </summary>
public class S_EnemyLeve99 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
