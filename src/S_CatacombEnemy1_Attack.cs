/*
 * Ground enemy that skips its movement until spawningTime seconds pass or an ENEMY_SPAWN_SPIDER
 * message arrives. It then plays its spawn animation, turns off kinematic mode and lets the base
 * movement run. Its message handler also keeps the target list that starts and stops attacks.
 */
using UnityEngine;

public class S_CatacombEnemy1_Attack: S_GroundEnemy {
	public bool isOntheWall=false;

	private bool isSpawn=false;
	public float spawningTime=2.0f;
	private float spawnTimer=0.0f;
	
	protected override void Start () {
		base.Start();
		if(isOntheWall){
			rigidbody2D.gravityScale=0.0f;
			// A wall enemy gets zero gravity and is turned upside down by negating its y scale.
			transform.localScale=new Vector3(transform.localScale.x,transform.localScale.y*-1,transform.localScale.z);
		}else{
			rigidbody2D.gravityScale=1.0f;
		}
	}
	
	protected override void Update () {
		base.Update();

		if(!isSpawn){
			spawnTimer+=Time.deltaTime;
			if(spawnTimer>=spawningTime){SpawnSpider();}
		}
	}
	protected override void UpdateEnemyMovement() {
		if(!isSpawn){return;}
		base.UpdateEnemyMovement();
	}

	void OnCollisionEnter2D(Collision2D collision) {
		GameObject collisionObject=collision.gameObject;
		float relativeX=collisionObject.transform.position.x-this.transform.position.x;
		// This is true only when the other object lies on the side the enemy faces. For example,
		// direction 1 and an object 2 units to the right give 2, so the enemy pushes itself 5
		// units the other way.
		if(relativeX*direction>0){
			if(collisionObject.tag.Equals("Building") || collisionObject.tag.Equals("Player")){
				Vector2 knockBackForce=new Vector2((-direction*5),0);
				GetKnockBack(knockBackForce);
				audio.PlayOneShot(a_Attack);
			}
		}
	}

	void SpawnSpider(){
		isSpawn=true;
		PlayAnimation("Spawn");
		rigidbody2D.isKinematic=false;
	}

	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count>0){
			GameMessage message=m_messageQueue.Dequeue();
			switch(message.mType){
			case e_messageTypes.ENEMY_TARGETIN:
				if(!(targets.Contains((Collider2D)message.data)))
					targets.Add((Collider2D)message.data);
				Attack();
				break;
			case e_messageTypes.ENEMY_TARGETOUT:
				targets.Remove((Collider2D)message.data);
				if(targets.Count==0){
					StopAttack();
				}
				break;
			case e_messageTypes.ENEMY_SPAWN_SPIDER:
				SpawnSpider();
				break;
			default:
				break;
			}
		}
	}
}
