using UnityEngine;

/// <summary>
/// Enemy contact arms the trigger, then the trap is removed a tenth of a second later.
/// </summary>
public class S_TrapExplosive : S_Trap {

	// Use this for initialization
	protected override void Start () {
		base.Start();

	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();

	}

	private void OnTriggerEnter2D(Collider2D collision ){
		GameObject collisionObj =  collision.gameObject;
		if(collisionObj.tag.Equals("Enemy")){
			EnableTrigger();
			Destroy(gameObject,0.1f);
		}
	}
}
