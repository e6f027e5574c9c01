/*
 * Base structure that takes damage from enemies. An enemy trigger deals a flat 1000, and a
 * collision deals CalculateDMG of the enemy's S_Destructable. At zero HP it plays the die effect
 * and sends GAME_BASEDESTROIED to the game manager.
 */
using UnityEngine;

public class S_BaseDestructable : S_DestructableEntity {
	bool isAegisDown;

	protected override void Start () {
		base.Start();
	}
	
	protected override void Update () {
		base.Update();
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		GameObject other = collider.gameObject;
		if (other.tag.Equals("Enemy")){
			if (!isAegisDown){
				TakeDamage(1000);
				CheckDie();
			}
		}
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		GameObject other = collision.gameObject;
		if (other.tag.Equals("Enemy")){
			S_Destructable otherE = other.GetComponent <S_Destructable>();
			
			if(otherE == null) return;
			if (!isAegisDown){
				PlayHitEffect(4);
				dmgTaken = CalculateDMG(otherE);
				TakeDamage(dmgTaken);
				CheckDie();
			}
		}
	}
	
	protected override void CheckDie(){
		if(curHP <= 0){
			// Setting isAegisDown first blocks all later damage, so the destroyed message goes out
			// once.
			isAegisDown = true;
			PlayDieEffect(1);
			message = new GameMessage();
			message.mType = e_messageTypes.GAME_BASEDESTROIED;
			m_gameM.TranslateMessage(message);
		}
	}
}
