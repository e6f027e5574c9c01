/*
 * Drives a boss that, once started, walks to a stop point and from there throws small enemies at a
 * target in an arc. Start finds the attack points, stop point, throw target and throw origin by
 * scene name and loads the small enemy prefab. Attacks are gated by isAttacking:
 * UpdateEnemyMovement attacks only when it is clear, and EndAttack clears it. The first attack
 * only sets the flag without throwing. Objects entering its view field that are not its own
 * children are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
public class S_Enemy_BossBlob : S_Enemy {

	private float attackTimer;//number:  The time between attacks.
	private Transform[] attackPoints = new Transform[2];
	private int attackPointAmount;
	private bool isFirstShoot = true;

	private GameObject small_Blob;
	private GameObject spawnBlob;
	private Transform throwPoint;
	private Transform throwTarget;

	private Transform stopPoint;
	private bool isStartMove;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
		Transform attackPointParent = GameObject.Find("BossAttackPoint").transform;
		this.attackPointAmount = this.attackPoints.Length;
		for(int i = 0; i < this.attackPointAmount; i++){
			this.attackPoints[i] = attackPointParent.transform.Find("BossAttackPoint" + i);
		}

		this.small_Blob = Resources.Load("R_Enemies/Enemy3_Attack") as GameObject;
		this.spawnBlob = new GameObject();		
		this.throwTarget = GameObject.Find("HoverCraft2").transform;	
		this.stopPoint = GameObject.Find("BossStopPoint").transform;
		this.throwPoint = this.transform.Find("Enemy_Viewfield");
	}
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	protected override void Update () {
		base.Update ();
		// Pressing 8 starts the walk and pressing 9 clears isAttacking so the next throw can
		// happen.
		if(Input.GetKeyDown(KeyCode.Alpha8)){
			this.isStartMove = true;
		}

		if(Input.GetKeyDown(KeyCode.Alpha9)){
			EndAttack();
		}
	}
	//14:12 2014/1/18    AI of BOSS
	protected override void UpdateEnemyMovement(){
		// This replaces the base walking entirely: until 8 is pressed the boss keeps whatever
		// velocity it has.
		if(this.isStartMove){
			if(!ReachStopPoint()){
				Vector2 vel = rigidbody2D.velocity;
				vel.x = this.speedH * this.direction;
				rigidbody2D.velocity = vel;
			}else if(!isAttacking){
				this.rigidbody2D.velocity = Vector2.zero;	
				Attack();
			}
		}
	}

	/// <summary>
	/// Judge whether reach the stop point.
	/// </summary>
	/// <returns><c>true</c>, if reach stop point was reached, <c>false</c> otherwise.</returns>
	private bool ReachStopPoint(){
		// Being within 0.1 units horizontally counts as arrived; height is ignored.
		if(Mathf.Abs(this.transform.position.x - stopPoint.position.x) <= 0.1f){
			return true;
		}
		return false;
	}

	protected override void Attack () {
		if(this.isFirstShoot){
			this.isAttacking = true;
			this.isFirstShoot = false;

			return;
		}
		this.isAttacking = true;
		//Spawn In new Blob position.
		Debug.Log(throwTarget.position + " : " + throwPoint.position);
		float xDist = throwTarget.position.x - throwPoint.position.x;
		float yDist = throwTarget.position.y - throwPoint.position.y;
		
		Vector2 trowVel;
		

		// Throw velocity grows with horizontal distance, with extra lift for targets above. For
		// example, xDist 4 and yDist 2 give (14, 19), while yDist -2 gives (14, 10).
		if(yDist >= 0){
			trowVel = new Vector2(xDist + 10,xDist + 10 + (yDist * 2.5f));
		}else{
			//The small enemy's class will inherit enemy, so the enemy3 attack need call another attack function.
			trowVel = new Vector2(xDist + 10,xDist + 10 + (yDist * 2));
		}
		
		
		this.spawnBlob = Instantiate(this.small_Blob, throwPoint.position, Quaternion.identity) as GameObject;		
		// The thrown enemy's Jump sets its movement override, so it flies on this velocity until
		// it lands.
		this.spawnBlob.GetComponent<S_Enemy3_Attack>().Jump(trowVel);
	}

	private void EndAttack(){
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
				GameObject obj = ((Collider2D)message.data).gameObject;
				// Children of the boss are kept. Any other object whose collider enters the field
				// is destroyed without being added to targets.
				if(obj.transform.parent != this.transform){
					Destroy(obj);
				}
				break;
			case e_messageTypes.ENEMY_TARGETOUT:
				targets.Remove((Collider2D)message.data);
				if(targets.Count == 0){
					StopAttack();
				}
				break;
			}
			
		}
	}
	#endregion
}
