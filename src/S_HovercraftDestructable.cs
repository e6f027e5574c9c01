/*
 * Health for a hovercraft part. Damage from objects tagged Enemy that carry an S_Destructable is
 * applied as in the building version. At zero health, the parent body stops being kinematic.
 */
using UnityEngine;

public class S_HovercraftDestructable : S_DestructableEntity {

	// Use this for initialization
	protected override void Start() {
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update(){
		base.Update();
	}

	protected override void CheckDie() {
		if (curHP <= 0) {
			// Nothing is destroyed here; handing the parent over to physics is the only response
			// to death.
			transform.parent.rigidbody2D.isKinematic = false;
		}
	}

	private void OnCollisionEnter2D(Collision2D collision) {
		GameObject collideObj = collision.gameObject;

		if (collideObj.tag.Equals("Enemy")) {
			S_Destructable itemToTake = collideObj.GetComponent<S_Destructable>();

			if (itemToTake == null) {
				return;
			}

			PlayHitEffect(4f);

			dmgTaken = CalculateDMG(itemToTake);

			TakeDamage(dmgTaken);
			CheckDie();
		}
	}
}
