/*
 * Runs a shielded ground enemy. While isWithShield holds it records targets but does not attack; a
 * DISARM message from its shield drops the shield and attacks any target already recorded. Each
 * attack halts movement and spawns a short-lived melee object animated toward the facing side, and
 * StopAttack lets it walk again. Hits reported by the shield knock it back the same way its own
 * collisions do.
 */
using UnityEngine;
using System.Collections.Generic;
public class S_Enemy4_Attack : S_GroundEnemy {

	public GameObject meleeObject;
	public bool isWithShield = true;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
		if(!isWithShield){
			this.PlayAnimation("Disarm");
		}
	}
	protected override void OnCollisionEnter2D(Collision2D collision){
		GameObject gameObj = collision.gameObject;
		if((gameObj.transform.position.x - this.transform.position.x) * this.direction > 0){
			if(gameObj.tag.Equals("Building") || gameObj.tag.Equals("Player") || gameObj.tag.Equals("Base")){
				Vector2 vec = new Vector2(-this.direction * 5,	0);
				this.GetKnockBack(vec);
				audio.PlayOneShot(a_Attack);
			}
			
			// Walls turn the enemy only when they lie ahead of it, since this sits inside the same
			// facing test as the knockback.
			if(gameObj.tag.Equals("Wall")){
				this.Flip ();
				Debug.Log("Wall");
			}
		}
	}

	/// <summary>
	/// Repeats the attack only while isAttacking is set, so it does nothing after StopAttack.
	/// </summary>
	public void CheckAttack(){
		if(isAttacking){
			this.Attack();
		}
	}

	protected override void Attack(){
		base.Attack ();
		StopMovement();
		isAttacking = true;
		GameObject cloneMelee = Instantiate(meleeObject,this.transform.position,Quaternion.identity) as GameObject;
		if(direction == 1 ){
			cloneMelee.GetComponent<Animation>().Play ("Enemy4_MeleeRight");
		}else{
			cloneMelee.GetComponent<Animation>().Play ("Enemy4_MeleeLeft");
		}
		
		Destroy (cloneMelee,0.35f);
	}

	protected override void StopAttack(){
		base.StopAttack ();
		isStopMovement = false;
		isAttacking = false;
	}

	#region Get Message Target Action
	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count > 0){
			GameMessage message = m_messageQueue.Dequeue();
			switch(message.mType){
			case e_messageTypes.ENEMY_TARGETIN: //Enemy Target In Or Out.
				if(!targets.Contains((Collider2D)message.data)){
					targets.Add((Collider2D)message.data);
				}
				if(!isWithShield){
					Attack();
				}else{
					
				}
				break;
			case e_messageTypes.ENEMY_TARGETOUT:
				targets.Remove((Collider2D)message.data);
				// While shielded no attack was started, so losing every target has nothing to
				// stop.
				if(targets.Count == 0 && !isWithShield){
					StopAttack();
				}
				break;
			case e_messageTypes.ENEMY_HITOBJECT:
				GameObject gameObj = (GameObject)message.data;
				// Same facing test as OnCollisionEnter2D: a positive product means the object is
				// ahead, so only objects in front push the enemy back.
				if((gameObj.transform.position.x - this.transform.position.x) * this.direction > 0){
					Vector2 vec = new Vector2(-this.direction * 5,	0);
					this.GetKnockBack(vec);
					audio.PlayOneShot(a_Attack);
				}
				break;	
			case e_messageTypes.ENEMY_DISARM:
				this.isWithShield = false;
				this.PlayAnimation("Disarm");
				// Targets recorded while shielded are struck now.
				if(targets.Count > 0){
					Attack();
				}
				break;	
			}
			
		}
	}
	#endregion
}
