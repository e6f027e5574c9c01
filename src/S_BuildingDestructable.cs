/*
 * Health for a building. When it touches or overlaps an object tagged Enemy that carries an
 * S_Destructable, it plays a hit effect, takes the damage CalculateDMG gives, and checks for
 * death. Taking damage also tints the sprite toward damageColor as health drops.
 */
using UnityEngine;

public class S_BuildingDestructable : S_DestructableEntity {

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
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

	private void OnTriggerEnter2D(Collider2D collision) {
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

	public override void TakeDamage(int damage) {
		ShowDamageText();

		curHP -= damage;

		// A damageColor of Color.clear turns the tint off.
		if (damageColor != Color.clear) {
			// The tint runs from white at full health to damageColor at zero. With curHP at half
			// of maxHP, the result is damageColor plus half of (white − damageColor).
			Color temp = ((Color.white - damageColor) * curHP) / maxHP;
			Debug.Log(temp);
			temp += damageColor;
			ChangeColor(temp);
		}
	}
}
