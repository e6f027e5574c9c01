/*
 * Drives a boss that walks like a normal enemy and, on a 6-second cycle, stands still and orders
 * three spiders to spawn. attackTimer runs every frame. At 4 seconds Attack shakes the camera and
 * sends ENEMY_SPAWN_SPIDER to each spider found under BossAttackSpiders in Start. At 6 seconds
 * EndAttack resets the timer and the boss walks again.
 */
using UnityEngine;
using System.Collections.Generic;
public class S_Enemy_BossSpider : S_Enemy {
	
	private float attackTimer;//number:  The time between attacks.
	private S_Enemy[] attackSpiders = new S_Enemy[3];
	private int attackSpidersAmount;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
		Transform attackSpiders = GameObject.Find("BossAttackSpiders").transform;
		this.attackSpidersAmount = this.attackSpiders.Length;
		for(int i = 0; i < this.attackSpidersAmount; i++){
			this.attackSpiders[i] = attackSpiders.transform.Find("BossAttackSpiders" + i).GetComponent<S_Enemy>();
		}
	}
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	protected override void Update () {
		base.Update ();
		this.attackTimer += Time.deltaTime;
		// Starting from 0, the attack fires at 4 seconds, the boss then stands for 2 seconds until
		// 6, and then walks for 4 seconds again.
		if(this.attackTimer >= 4 && !this.isAttacking){
			Attack();
		}
		
		if(this.attackTimer >= 6){
			EndAttack();
		}
	}
	//14:12 2014/1/18    AI of BOSS
	protected override void UpdateEnemyMovement(){
		if(!this.isAttacking){
			base.UpdateEnemyMovement();
		}else{
			this.rigidbody2D.velocity = Vector2.zero;	
		}
	}
	protected override void Attack () {
		// Checking isAttacking means only one spawn order goes out per cycle.
		if(!this.isAttacking){
			Debug.Log("Attack");
			this.isAttacking = true;
			GameMessage message = new GameMessage();
			message.mType = e_messageTypes.ENEMY_SPAWN_SPIDER;
			S_Camera.S.DoShake();
			for(int i = 0; i < this.attackSpidersAmount; i++){
				this.attackSpiders[i].TranslateMessage(message);
			}
		}
	}

	private void EndAttack(){
		this.attackTimer = 0;
		this.isAttacking = false;
	}

	void OnCollisionEnter2D(Collision2D collision){
		GameObject gameObj = collision.gameObject;
		if((gameObj.transform.position.x - this.transform.position.x) * this.direction > 0){
			if(gameObj.tag.Equals("Building") || gameObj.tag.Equals("Player")){
				audio.PlayOneShot(a_Attack);
			}
		}
	}
	
	#region Get Message Target Action
	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count > 0){
			GameMessage message = m_messageQueue.Dequeue();
			switch(message.mType){
			case e_messageTypes.ENEMY_TARGETIN: //Enemy Target In Or Out.
				// Targets are tracked here but do not affect the attack cycle.
				if(!targets.Contains((Collider2D)message.data)){
					targets.Add((Collider2D)message.data);
				}
				break;
			case e_messageTypes.ENEMY_TARGETOUT:
				targets.Remove((Collider2D)message.data);
				if(targets.Count == 0){
				}
				break;
			}
			
		}
	}
	#endregion
}
