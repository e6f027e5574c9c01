using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Base enemy. Walks at speedH along direction, flips by mirroring localScale.x, and keeps a list
/// of colliders currently in range to attack.
/// </summary>
public class S_Enemy : S_GameEntity {

	protected S_EnemyLevelManager	m_enemyLevelM;
	protected List<Collider2D>		targets = new List<Collider2D>();
	protected bool		isAttacking;
	
	public float speedH = 2f;
	public bool isMovementOverride;
	/// <summary>
	/// Multiplied straight into the x velocity, so only -1 and 1 are meaningful values.
	/// </summary>
	public int direction = -1;//-1:left, 1:right
	public bool justChangedDirection;
	public bool isStopMovement;

	protected float originSpeed;

	/// <summary>
	/// Delay before ResetVars runs after a flip or knockback. During it, further flips are ignored
	/// and a knockback velocity is not overwritten.
	/// </summary>
	public float responseTime = 0.2f;//number:  The actual time you want it to delay.
	public bool isGenerateEnemy = true;

	public AudioClip	a_Attack;

	protected virtual void Awake(){
		m_enemyLevelM = S_EnemyLevelManager.S;
		anim = GetComponent<Animator>();
		// Captured once here. ResetSpeed restores this value, so anything that slows or scales
		// speedH must not change originSpeed.
		this.originSpeed = this.speedH;
	}

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
		// Facing is encoded by the sign of localScale.x. A left-facing enemy must start with a
		// negative x scale, or SetDirection would misread it.
		if(this.direction == -1)
		{
			if(this.transform.localScale.x >= 0){
				Vector3 vec = this.transform.localScale;
				vec.x *= -1f;
				this.transform.localScale = vec;
			}
		}
	}
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	protected override void Update () {
		base.Update ();
		this.UpdateEnemyMovement();
	}



	#region ------Common Action------
	/// <summary>
	/// Updates the enemy movement.
	/// </summary>
	protected virtual void UpdateEnemyMovement(){
		// While a knockback or jump owns the velocity, movement does not write it, so the impulse
		// is not cancelled on the next frame.
		if(!isMovementOverride)
		{
			if(!this.isStopMovement)
			{
				Vector2 vel = rigidbody2D.velocity;
				// Only x is set, so gravity and any vertical velocity are kept.
				vel.x = this.speedH * this.direction;
				rigidbody2D.velocity = vel;
			}else
			{
				this.rigidbody2D.velocity = Vector2.zero;	
			}
		}
	}

	/// <summary>
	/// Flip enemy.
	/// </summary>
	protected void Flip(){
		// Guards against flipping twice within responseTime, for example from two contacts in the
		// same frame.
		if(!justChangedDirection)
		{
			// Targets are dropped on a flip because they were seen while facing the other way.
			this.targets.Clear();
			this.StopAttack();

			this.direction *= -1;
			Vector3 vec = this.transform.localScale;
			vec.x *= -1f;
			this.transform.localScale = vec;
			
			this.justChangedDirection = true;
			this.Invoke ("ResetVars", this.responseTime);
		}
	}

	protected virtual void OnCollisionEnter2D(Collision2D collision){
		GameObject gameObj = collision.gameObject;
		// Positive only when the other object is ahead in the walking direction. Contacts from
		// behind are ignored.
		if((gameObj.transform.position.x - this.transform.position.x) * this.direction > 0){
			if(gameObj.tag.Equals("Building") || gameObj.tag.Equals("Player") || gameObj.tag.Equals("Base")){
				// Pushes the enemy back against its own direction at 5 units per second with no
				// vertical part, e.g. direction -1 gives (5, 0).
				Vector2 vec = new Vector2(-this.direction * 5,	0);
				this.GetKnockBack(vec);
				audio.PlayOneShot(a_Attack);
			}
		}
	}

	/// <summary>
	/// Gets the knock back.
	/// </summary>
	/// <param name="force">Force.</param>
	public virtual void GetKnockBack(Vector2 force){
		this.isMovementOverride = true;
		this.rigidbody2D.velocity = force;
		// Clears isMovementOverride after responseTime so normal walking resumes.
		this.Invoke ("ResetVars", this.responseTime);
	}

	public virtual void GetKnockBack(){
		// Same push as a contact knockback plus a small upward 0.1 so the body can leave the
		// ground.
		Vector2 vec = new Vector2(-this.direction * 5,0.1f);
		GetKnockBack(vec);
	}

	protected virtual void Attack(){
		this.PlayAnimation("Attack",true);
	}

	protected virtual void StopAttack(){
		this.PlayAnimation("Attack",false);
	}

	public virtual void Die(){
		// Reports the death to the level manager with -1, presumably one fewer live enemy. Enemies
		// with isGenerateEnemy off are not reported.
		if(m_enemyLevelM != null && isGenerateEnemy){
			m_enemyLevelM.EnemyDetect(this.transform.position.x,-1);
		}
	}

	protected virtual void ResetVars(){
		this.justChangedDirection = false;
		this.isMovementOverride = false;
	}
	#endregion

	#region ------Item Setting Function------
	/// <summary>
	/// Sets the direction.
	/// </summary>
	/// <param name="currentDirection">Current direction.</param>
	public void SetDirection(int currentDirection){
		// Flips only when the current scale sign disagrees with the requested side. Values other
		// than -1 and 1 do nothing.
		if(currentDirection == -1){
			if(this.transform.localScale.x >= 0){
				this.Flip();
			}
		}else if(currentDirection == 1){
			if(this.transform.localScale.x <= 0){
				this.Flip();
			}
		}
	}

	/// <summary>
	/// Sets the speed.
	/// </summary>
	/// <param name="speed">Speed.</param>
	public void SetSpeed(float speed){
		this.speedH = speed;
	}

	/// <summary>
	/// Sets the speed by rate.
	/// </summary>
	/// <param name="rate">Rate.</param>
	public virtual void SetSpeedByRate(float rate){
		// Compounds: two calls with 0.5 give a quarter of the speed. ResetSpeed goes back to
		// originSpeed, not by one step.
		this.speedH *= rate;
	}

	/// <summary>
	/// Resets the speed.
	/// </summary>
	public virtual void ResetSpeed(){
		this.speedH = originSpeed;
	}

	/// <summary>
	/// Stops the movement.
	/// </summary>
	public void StopMovement(){
		this.rigidbody2D.velocity = Vector2.zero;
		// Both calls are needed: the flag keeps UpdateEnemyMovement zeroing velocity on later
		// frames.
		this.isStopMovement = true;
	}
	#endregion
}
