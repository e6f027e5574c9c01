/*
 * Hitbox for the hero's downward attack. Hitting an Enemy, Ignore or Building collider bounces the
 * hero and calls beInvincible(0.1f); touching Ground or Platform ends the attack and destroys this
 * object.
 */
using UnityEngine;

public class S_SK_DownWeapon : MonoBehaviour {

	S_HeroSK m_hero;
	S_HeroDestructable m_heroDestructable;
	
	void Start () {
		m_hero = S_HeroSK.S;
		m_heroDestructable = m_hero.gameObject.GetComponent<S_HeroDestructable>();
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		GameObject other = collider.gameObject;
		if (other.tag.Equals("Enemy") || other.tag.Equals("Ignore") || other.tag.Equals("Building")){
			m_hero.AttackBounce();
			m_heroDestructable.beInvincible(0.1f);
		}
		else if (other.tag.Equals("Ground") || other.tag.Equals("Platform")){
			m_hero.FinishDownAttack();
			Destroy(gameObject);
		}
	}
}
