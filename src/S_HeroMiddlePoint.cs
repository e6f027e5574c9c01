using UnityEngine;

public class S_HeroMiddlePoint : MonoBehaviour {
	private Transform[] heros = new Transform[2];
	// Use this for initialization
	void Start () {
		// The hero singletons must already exist before this Start runs.
		heros[0] = S_HeroBart.S.transform;
		heros[1] = S_HeroClu.S.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// The object follows the midpoint between the two heroes, e.g. (0,0) and (4,2) give (2,1).
		transform.position = (heros[0].position + heros[1].position) / 2;
	}
}
