/*
 * Plays a hit effect whenever a collider tagged Enemy or Ignore enters this trigger, and removes
 * the object on the first such hit or once hitTimes runs out.
 */
using UnityEngine;

// 武器接觸這個物體會被破壞
public class S_DestructableWeapon : S_Destructable {
	public bool destroyWhenHit;
	public int hitTimes;
	public float slowEffectRate;
	
	protected override void Start () {
		base.Start ();
	}
	
	protected override void Update () {
		base.Update();
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		//////// 被打到
		GameObject colliderObj = collider.gameObject;
		
		if (colliderObj.tag.Equals("Enemy") || colliderObj.tag.Equals("Ignore")) {
			PlayHitEffect(0.5f);
			
			if (destroyWhenHit) {
				// 打完就destroy
				Destroy(gameObject, 0.01f);
			} else {
				// Starting at 3, the third hit destroys the parent if there is one, else this
				// object; a hitTimes of 0 never counts down, so the object stays.
				if (hitTimes != 0) {
					// 還有打擊數
					hitTimes -= 1;
					
					if (hitTimes == 0) {
						if (transform.parent != null) {
							// 如果有parent, destroy parent
							Destroy(transform.parent.gameObject);
						} else {
							// 否則才動自己
							Destroy(gameObject);
						}
					}
				}
			}
		}
	}
}
