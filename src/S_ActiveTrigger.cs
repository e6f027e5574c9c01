/*
 * Base for trigger volumes that turns Unity's 2D trigger callbacks into SendTriggerMessage calls,
 * numbered 1 for enter, 2 for exit and 3 for stay, each gated by its own isOpen flag;
 * SendTriggerMessage does nothing here, so subclasses override it.
 */
using UnityEngine;

public class S_ActiveTrigger : MonoBehaviour {
	public bool isOpenTriggerStay;
	public bool isOpenTriggerEnter;
	public bool isOpenTriggerExit;
	public LayerMask whatIsTriggered;
	protected S_GameEntity currentEntity;
	protected GameMessage message;
	
	protected virtual void Start () {
		message = new GameMessage();
	}
	
	protected virtual void OnTriggerEnter2D(Collider2D collider) {
		if (isOpenTriggerEnter){
			SendTriggerMessage(1, collider);
		}
	}
	
	protected virtual void OnTriggerExit2D(Collider2D collider) {
		if (isOpenTriggerExit){
			SendTriggerMessage(2, collider);
		}
	}
	
	protected virtual void OnTriggerStay2D(Collider2D collider) {
		// Only the stay path checks the layer mask: a collider on layer 8 gives bit 256, which
		// must be set in whatIsTriggered.
		if (isOpenTriggerStay && ((1 << collider.gameObject.layer) & whatIsTriggered.value) != 0){
			SendTriggerMessage(3, collider);
		}
	}
	
	protected virtual void SendTriggerMessage(int triggerNum, Collider2D collider){
		
	}
}
