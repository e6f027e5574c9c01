/*
 * Forwards trigger contacts of an enemy's view-field child to the parent S_Enemy as messages
 * carrying the collider. Entering sends ENEMY_TARGETIN, leaving sends ENEMY_TARGETOUT, and code 3
 * sends ENEMY_TARGETSTAY. Only colliders with a Rigidbody2D on a layer in whatIsTriggered count,
 * and each direction can be switched off by its isOpen flag.
 */
using UnityEngine;
public class S_EnemyViewField : S_ActiveTrigger {

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
		this.currentEntity = this.transform.parent.GetComponent<S_Enemy>();
	}

	protected override void OnTriggerEnter2D(Collider2D collider){
		// (1 << layer) & whatIsTriggered tests the collider's layer bit against the mask; layer 8,
		// for example, checks bit 256.
		if(this.isOpenTriggerEnter && ((1 << collider.gameObject.layer) & whatIsTriggered) != 0 && collider.gameObject.rigidbody2D != null){
			this.SendTriggerMessage(1,collider);
		}
	}
	
	protected override void OnTriggerExit2D(Collider2D collider){
		if(this.isOpenTriggerExit && ((1 << collider.gameObject.layer) & whatIsTriggered) != 0 && collider.gameObject.rigidbody2D != null){
			this.SendTriggerMessage(2,collider);
		}
	}

	protected override void SendTriggerMessage(int triggerNum,Collider2D collider){
		this.message = new GameMessage();
		this.message.data = collider;
		switch (triggerNum)
		{
		case 1: //Trigger Enter
			this.message.mType = e_messageTypes.ENEMY_TARGETIN;
			this.currentEntity.TranslateMessage(this.message);
			break;
		case 2: //Trigger Exit
			this.message.mType = e_messageTypes.ENEMY_TARGETOUT;
			this.currentEntity.TranslateMessage(this.message);
			break;
		case 3: //Trigger Stay
			this.message.mType = e_messageTypes.ENEMY_TARGETSTAY;
			this.currentEntity.TranslateMessage(this.message);
			break;
		}
	}


}
