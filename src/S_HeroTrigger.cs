/*
 * A child trigger collider tells the parent S_HERO which HeroTrigger-tagged object and which
 * Building-layer object with a Rigidbody2D it overlaps, clearing each on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class S_HeroTrigger : MonoBehaviour {
	
	protected S_HERO m_hero;
	
	// Use this for initialization
	void Start () {
		m_hero=transform.parent.GetComponent<S_HERO>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag.Equals("HeroTrigger"))
		{
			m_hero.SetTriggerObject(other.gameObject.GetComponent<S_TriggeredObject>());
		}
		if(other.gameObject.layer==LayerMask.NameToLayer("Building") && other.gameObject.rigidbody2D!=null)
		{
			m_hero.SetPassiveObject(other.gameObject);
		}
	}
	
	protected virtual void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag.Equals("HeroTrigger"))
		{
			// Exit clears the reference even if another trigger still overlaps.
			m_hero.SetTriggerObject(null);
		}
		if(other.gameObject.layer==LayerMask.NameToLayer("Building")  && other.gameObject.rigidbody2D!=null)
		{
			m_hero.SetPassiveObject(null);
		}
	}
	
}
