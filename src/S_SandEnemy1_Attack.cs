/*
 * Patrols horizontally until a target arrives through the message queue, then, while grounded,
 * faces the target and runs toward it at chasingSpeed. Target-in messages collect colliders in
 * targets and make the first one the chase target. Attack sets isAttacking and hides the RunSand
 * sprite, and FinishAttack undoes both. Running head-on into a Building or Player causes recoil
 * and plays the attack sound.
 */
using UnityEngine;

public class S_SandEnemy1_Attack : S_GroundEnemy {

	private Transform chasingTarget;

	public float chasingSpeed;

	public Vector2 attackSpeed;

	public float attackRange;


	private SpriteRenderer runSand;

	Collider2D[] colliders = new Collider2D[2];


	#region mono functions

	protected override void Start()
	{
		base.Start ();
		runSand = transform.Find ("RunSand").GetComponent<SpriteRenderer> ();

		colliders = GetComponents< Collider2D>();
	}

	protected override void Update () {
		base.Update ();

		if (Input.GetKeyDown (KeyCode.Q)) {
			Attack();
		}
	}

	#endregion
	protected override void UpdateEnemyMovement()
	{
		if (!isMovementOverride) {
			//move horizontally back and forth
			if (chasingTarget == null) {
				// Without a target, x velocity is speedH times direction and y is kept.
				Vector2 v2 = rigidbody2D.velocity;
				v2.x = speedH * direction;
				rigidbody2D.velocity = v2;
			}else{
				if (grounded) {
					Chasing();
					//check to see if within attackRange
					CheckAttack();
				}
			}
		}
	}

	public override void GetKnockBack() {
		Vector2 v2 = new Vector2 (-direction*0, 0);

		GetKnockBack (v2);
	}

	void GetChasingTargetDirection()
	{
		// A target at the same x counts as to the right: with both at x 3 the difference is 0, so
		// direction becomes 1. Flip runs only when the direction changes.
		if (chasingTarget.position.x - transform.position.x >= 0) {
			if (direction != 1){
				Flip();
			}

		}else{
			if (direction != -1){
				Flip();
			}
		}
	}

	void CheckAttack()
	{
		if (!isAttacking) {
			GetChasingTargetDirection();

			if (Mathf.Abs(chasingTarget.position.x - transform.position.x)<=attackRange) {
				if(grounded){
				}
			}
		}
	}

	void Chasing()
	{
		Vector2 v2 = rigidbody2D.velocity;
		v2.x = chasingSpeed * direction;
		rigidbody2D.velocity = v2;
	}

	protected override void Attack()
	{
		isAttacking = true;

		base.Attack ();

		runSand.enabled = false;

		Debug.Log ("Attack");
	}



	void DiveDown()
	{
	}

	public void DiveUp()
	{
	}

	void JumpAccel()
	{
		rigidbody2D.AddForce (Vector2.up * 15f * Time.timeScale);
	}

	void OnCollisionEnter2D(Collision2D collision)
	{	
		GameObject go = collision.gameObject;
		
		// This is positive only for objects ahead: facing -1 from x 5, an object at x 2 gives
		// (2-5)*-1 = 3.
		float distanceX = (go.transform.position.x - transform.position.x)*direction;

		if (distanceX > 0) {

			//recoil distanceX	
			if (go.tag.Equals ("Building")
			    || go.tag.Equals ("Player")) {
				
				// Pushes back 5 units opposite the facing.
				Vector2 recoildir = new Vector2 (-direction * 5, 0f);
				GetKnockBack(recoildir);
				audio.PlayOneShot (a_Attack);
			}
		}
	}

	public void FinishAttack()
	{
		isAttacking = false;

		runSand.enabled = true;
	}

	protected override void HandleUpdateMessage ()
	{
		while (m_messageQueue.Count > 0) {
			
			GameMessage gm = m_messageQueue.Dequeue ();
			
			switch (gm.mType) {
			case e_messageTypes.ENEMY_TARGETIN:
				// Repeated target-in messages for the same collider are ignored.
				if(!targets.Contains((Collider2D)gm.data)){
					targets.Add((Collider2D)gm.data);

					if(chasingTarget == null){
						chasingTarget = ((Collider2D)gm.data).transform;
					}
				}
				
				break;
			case e_messageTypes.ENEMY_TARGETOUT:
				targets.Remove((Collider2D)gm.data);
				if(targets.Count == 0){
				}
				
				
				break;
			}
		}
	}

}
