/*
 * Tells the shared hero which BartTrigger-tagged object this trigger is touching, setting it on
 * entry and clearing it to null on exit.
 */
using UnityEngine;
using System;

public class S_BartHammerTrigger : MonoBehaviour {

	protected S_HeroBart m_heroBart;

	#region mono functions
	// Use this for initialization
	void Start () {
		// S_HeroBart.S must already be set when Start runs.
		m_heroBart = S_HeroBart.S;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion

	#region 碰撞相关 

	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag.Equals ("BartTrigger")) {
			m_heroBart.SetTriggerObject(other.gameObject.GetComponent<S_TriggeredObject>());
		}
	}

	protected virtual void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag.Equals ("BartTrigger")) {
			m_heroBart.SetTriggerObject(null);
		}
	}
	#endregion
}
