/*
 * Drives a ground enemy that swallows a Building it stays against, carries it spinning at its own
 * position for digestTime seconds, then destroys it. It ignores knockback and collisions and can
 * be launched by an ENEMY_JUMP message. DigestAttack starts the digest, UpdateEnemyMovement
 * advances the timer each frame, and ResetVars clears it once time runs out or a jump is in
 * progress. Update ends a jump once the enemy is grounded again.
 */
using UnityEngine;

public class S_Enemy3_Attack : S_GroundEnemy {
	
	public AudioClip	s_playerDamaged;
	public AudioClip	s_baseDamaged;

	private bool isDigest;
	[HideInInspector]
	public GameObject digestObject;
	private float digestTimeCounter = 0;//number:  The counter for digesting time.
	public float digestTime = 4.5f;//1-number:  The digest time of this enemy.

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	protected override void Update () {
		base.Update ();
		// isJump and grounded are inherited; both holding means a jump has landed, so walking
		// control is handed back.
		if(isJump && grounded){
			this.isJump = false;
			this.isMovementOverride = false;
			this.PlayAnimation("Jump",false);
		}
	}

	public override void GetKnockBack(){
	}
	public override void GetKnockBack(Vector2 force){
	}

	protected override void OnCollisionEnter2D(Collision2D collision){
	}

	protected override void UpdateEnemyMovement(){
		if(!isMovementOverride)
		{
			if(!this.isStopMovement)
			{
				Vector2 vel = rigidbody2D.velocity;
				vel.x = this.speedH * this.direction;
				rigidbody2D.velocity = vel;
			}else if(this.grounded)
			{
				this.rigidbody2D.velocity = Vector2.zero;	
			}
		}
		
		//Reset State Var.
		if(this.digestTimeCounter >= this.digestTime || this.isJump){
			// Reached when digest time is up and on every frame of a jump, so a jump discards any
			// carried object.
			if(this.digestObject != null){
				Destroy(this.digestObject.gameObject);
			}
			// A swallowed building destroyed by something else still ends the digest.
			if(this.isDigest){
				this.ResetVars();
			}
		}

		//Update Time Var.
		if(isDigest){
			// With digestTime 4.5 at 60 frames per second the counter passes 4.5 after about 270
			// frames, and the next frame's check ends the digest.
			this.digestTimeCounter += Time.deltaTime;
			if(this.digestObject != null){
				this.digestObject.transform.position = this.transform.position;
				this.DigestRotate(8f * Time.timeScale);
			}
		}
	}
	/// <summary>
	/// Makes the building a carried object. This enemy stops, and the building's slider joint and
	/// turret are disabled. Gravity and rotation lock are removed so DigestRotate can spin it, and
	/// it and its direct children move to the IgnoreTrigger layer. The attack animation stops after
	/// responseTime.
	/// </summary>
	private void DigestAttack(Collider2D collider){
		this.isDigest = true;
		this.Attack();
		this.isStopMovement = true;
		
		this.digestObject = collider.gameObject;
		SliderJoint2D sliderJoint2D = this.digestObject.GetComponent<SliderJoint2D>();
		if(sliderJoint2D != null){
			sliderJoint2D.enabled = false;
		}
		S_Turret turret = this.digestObject.GetComponent<S_Turret>();
		if(turret != null){
			turret.enabled = false;
		}
		
		if(this.digestObject.rigidbody2D != null){
			this.digestObject.rigidbody2D.gravityScale = 0f;
			this.digestObject.rigidbody2D.fixedAngle = false;
		}
		this.digestObject.layer = LayerMask.NameToLayer("IgnoreTrigger");
		foreach(Transform child in this.digestObject.transform){
			child.gameObject.layer = LayerMask.NameToLayer("IgnoreTrigger");
		}
		
		this.Invoke("StopAttack", this.responseTime);
	}

	private void DigestRotate(float speed){
		if(this.digestObject != null){
			this.digestObject.transform.localEulerAngles = new Vector3(this.digestObject.transform.localEulerAngles.x
			                                                           ,this.digestObject.transform.localEulerAngles.y
			                                                           ,this.digestObject.transform.localEulerAngles.z 
			                                                           + speed);
		}
	}

	/// <summary>
	/// Unlike the base version this leaves isMovementOverride set, so a jump's override is cleared
	/// only on landing in Update.
	/// </summary>
	protected override void ResetVars(){
		this.digestTimeCounter = 0;
		this.isDigest = false;
		this.isStopMovement = false;
		this.justChangedDirection = false;
	}

	public override void Die(){
		this.PlayAnimation("Die");
		m_enemyLevelM.EnemyDetect(this.transform.position.x,-1);
		if(this.digestObject != null){
			GameObject.Destroy(this.digestObject);
		}
	}

	/// <summary>
	/// Jump
	/// </summary>
	/// <param name="force">Force.</param>
	public void Jump(Vector2 force){
		this.PlayAnimation("Jump",true);
		this.isJump = true;
		this.isMovementOverride = true;
		this.rigidbody2D.velocity = force;
	}
	#region Get Message Target Action
	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count > 0){
			GameMessage message = m_messageQueue.Dequeue();
			switch(message.mType){
			case e_messageTypes.ENEMY_TARGETSTAY: //Enemy Target In Or Out.
				if(!this.isDigest && (Collider2D)message.data != null && ((Collider2D)message.data).tag.Equals("Building")){
					this.DigestAttack((Collider2D)message.data);
					this.audio.PlayOneShot(a_Attack);
				}
				break;
			case e_messageTypes.ENEMY_JUMP:
				this.Jump((Vector2)message.data);
				break;
			}
		}
	}
	#endregion
}
