/*
 * Tracks the Ground and Platform colliders the foot is touching. CheckFoot makes the foot collider
 * solid only when that list is empty, and TriggerFoot turns it back into a trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class S_Hero_Foot : MonoBehaviour {
	
	Collider2D FootTrigger;
	/// <summary>
	/// Colliders with other tags are ignored on both enter and exit.
	/// </summary>
	List<Collider2D> groundList = new List<Collider2D>();
	
	void Start() {
		FootTrigger = gameObject.GetComponent<Collider2D>();
	}
	
	void Update() {
	
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag.Equals("Ground")){
			groundList.Add(other);
		}
		else if (other.tag.Equals("Platform")){
			groundList.Add(other);
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if (other.tag.Equals("Ground")){
			groundList.Remove(other);
		}
		else if (other.tag.Equals("Platform")){
			groundList.Remove(other);
		}
	}
	
	public void CheckFoot(){
		if (groundList.Count == 0){
			FootTrigger.isTrigger = false;
		}
	}
	
	public void TriggerFoot(){
		FootTrigger.isTrigger = true;
	}
}
