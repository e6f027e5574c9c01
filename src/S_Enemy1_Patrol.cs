/*
 * Walks a ground enemy along a ledge and turns it around where the ground ahead ends or on
 * touching Ground. Player and Building colliders inside its trigger start and stop the attack
 * animation. Its own trigger callbacks fill the inherited targets list directly, and its message
 * handler empties the queue without acting on any message.
 */
using UnityEngine;

public class S_Enemy1_Patrol : S_GroundEnemy {
	
	public Transform groundRightCheck;
	public bool groundedRight;	
	public AudioClip	s_playerDamaged;
	public AudioClip	s_baseDamaged;
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
	}
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	protected override void Update () {
		base.Update ();
		
		// Probes a circle at groundRightCheck every frame and turns the enemy when no ground layer
		// overlaps it. Flip ignores repeat calls until responseTime passes, so a missing ledge
		// does not flip it every frame.
		groundedRight = Physics2D.OverlapCircle(this.groundRightCheck.position, groundRadius, whatIsGround);
		
		if(!groundedRight){
			Flip ();
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		if(collider.gameObject.tag == "Player" || collider.gameObject.tag == "Building"){
			if(!targets.Contains(collider)){
				targets.Add(collider);
			}
			Attack();
		}
	}
	
	void OnTriggerExit2D(Collider2D collider){
		// Removing a collider that was never added changes nothing; the attack stops only once no
		// tracked collider remains.
		targets.Remove(collider);
		if(targets.Count == 0){
			StopAttack();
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
		}
		if(gameObj.tag.Equals("Ground")){
			this.Flip();
		}
	}
	
	#region Get Message Target Action
	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count > 0){
			GameMessage message = m_messageQueue.Dequeue();
			switch(message.mType){
			}
			
		}
	}
	#endregion
}
