/*
 * Forwards trigger events to the parent S_Enemy as messages carrying the collider: 1 is target in,
 * 2 is target out and 3 is target stay. Other numbers send nothing.
 */
using UnityEngine;

public class S_TrapTrigger : S_ActiveTrigger {

	protected override void Start () {
		base.Start();
		currentEntity = transform.parent.GetComponent<S_Enemy>();
	}
	
	protected override void SendTriggerMessage(int triggerNum ,Collider2D collider){
		message.data = collider;
		switch(triggerNum){
			case 1:
				message.mType = e_messageTypes.ENEMY_TARGETIN;
				currentEntity.TranslateMessage(message);
				break;
			case 2:
				message.mType = e_messageTypes.ENEMY_TARGETOUT;
				currentEntity.TranslateMessage(message);
				break;
			case 3:
				message.mType = e_messageTypes.ENEMY_TARGETSTAY;
				currentEntity.TranslateMessage(message);
				break;
		}
	}
}
