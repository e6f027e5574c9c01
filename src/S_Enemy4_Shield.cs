/*
 * Acts as the destructible shield child of an enemy and reports to the parent's S_Enemy by
 * message. When its HP runs out it stops taking triggers, drops out of play and sends
 * ENEMY_DISARM. Contacts with Building, Player or Base are forwarded as ENEMY_HITOBJECT so the
 * parent can be knocked back.
 */
using UnityEngine;

public class S_Enemy4_Shield : S_EnemyDestructable {

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
		// Replaces the base lookup on this object, so the shield has to sit directly under its
		// enemy.
		this.currentEnemy = this.transform.parent.GetComponent<S_Enemy>();
	}
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	protected override void Update () {
		base.Update ();
	}

	protected override void CheckDie(){
		if(this.curHP <= 0){
			this.gameObject.layer = LayerMask.NameToLayer("IgnoreTrigger");
			this.gameObject.tag = "Ignore";
			this.PlayDieEffect(0.5f);
			GameMessage newMessage = new GameMessage();
			newMessage.mType = e_messageTypes.ENEMY_DISARM;
			this.currentEnemy.TranslateMessage(newMessage);
			this.gameObject.transform.Translate(Vector3.down * 200);
			Destroy(this.gameObject,0.5f);
		}
	}

	void OnCollisionEnter2D(Collision2D collision){
		GameObject gameObj = collision.gameObject;
		if(gameObj.tag.Equals("Building") || gameObj.tag.Equals("Player") || gameObj.tag.Equals("Base")){
			GameMessage newMessage = new GameMessage();
			newMessage.mType = e_messageTypes.ENEMY_HITOBJECT;
			newMessage.data = gameObj;
			this.currentEnemy.TranslateMessage(newMessage);
		}
	}

}
