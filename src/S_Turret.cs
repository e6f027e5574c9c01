/*
 * Base turret. Once setWeapon has armed it, Update calls weaponFire every frame while the enemy
 * level manager reports battle, and subclasses supply the firing. toward (±1) sets the facing;
 * Flip negates it and the horizontal scale together.
 */
using UnityEngine;

public class S_Turret : MonoBehaviour {

	protected S_GameManager m_gameM;
	protected S_EnemyLevelManager m_enemyLevelM;

	public float fireRate;
	public int minAttackDamage;
	public int maxAttackDamage;
	public float bulletSpeed;
	protected int bulletCount;

	public int toward;
	public float weaponAngel;

	public GameObject weaponbullet;
	protected GameObject bullet;

	public bool isWeaponSet;
	protected float time;
	
	public AudioClip s_weaponFire;

	public float bulletExistTime = 0.5f;

	protected bool isFire = true;

	protected virtual void Start() {
		m_gameM = S_GameManager.S;
		m_enemyLevelM = S_EnemyLevelManager.S;
	}

	protected virtual void Update() {
		if (isWeaponSet && m_enemyLevelM.GetBattleStatus()) {
			weaponFire();
		}
	}
	
	public virtual void setWeapon(int fireToward) {
		toward = fireToward;
		isWeaponSet = true;
	}
	
	public void setWeaponAngel(float angel) {
		// The stored angle is signed by facing, so an angle of 30 with toward -1 becomes -30.
		weaponAngel = angel * toward;
	}

	public virtual void Flip() {
		toward *= -1;
		transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
	}
	
	public void controlWeapon(bool control) {
		// Stops or resumes firing without changing direction.
		isWeaponSet = control;
	}
	
	protected virtual void weaponFire() {
			
	}

}
