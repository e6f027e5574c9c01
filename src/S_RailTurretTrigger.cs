/*
 * Charged rail-turret control. X down takes control for the sending hero, holding X charges,
 * releasing X fires, and B releases control. Charging spawns a particle at the muzzle point and
 * grows its energy with hold time. Firing spawns a bullet there with a fixed 100 damage, parents
 * the charge particle to it, stops the gathering effect, and destroys the bullet after
 * bulletExistTime. Press, hold, release and B messages only count when they come from the hero
 * stored in m_hero.
 */
using UnityEngine;

public class S_RailTurretTrigger : S_TriggeredObject {

	public int toward;

	public GameObject chargingParticle;
	
	private ParticleSystem energyGathering;
	
	private GameObject bulletParticle;
	private ParticleEmitter m_particle;

	private bool isUnderControl = false;
	
	public float maxChargeTime = 3;
	public float maxParticleEnergy = 2;
	public Color chargeColor;
	private float chargeLevel = 0f;
	private bool isStartCharge = false;
	private float startChargeTime;
	
	public GameObject weaponbullet;
	public float bulletSpeed;
	
	public float bulletExistTime;
	public Vector3 bulletLocation;
	
	protected SpriteRenderer entitySprite;

	protected override void Start() {
		base.Start();

		entitySprite = transform.parent.GetComponent<SpriteRenderer>();
		energyGathering = transform.parent.GetComponentInChildren<ParticleSystem>();
		
		bulletLocation = transform.position;
		// The muzzle is fixed at Start, 2.5 units left of the trigger, and does not follow later
		// movement or the toward value.
		bulletLocation.x -= 2.5f;
	}

	public override void DoTrigger() {
		isStartCharge = false;
		chargeLevel = 0f;

		GameObject bullet = (GameObject)Instantiate(weaponbullet, bulletLocation, Quaternion.identity);
		S_Projectile bulletProjectile = bullet.GetComponent<S_Projectile>();
		
		// Damage is a fixed 100 whatever chargeLevel reached. The bullet flies at angle 0 in the
		// toward direction.
		bulletProjectile.setBullet(100, 100, toward, 0f, bulletSpeed);
		
		if (m_particle != null) {
			// The charge particle rides on the bullet and is destroyed along with it.
			m_particle.transform.parent = bulletProjectile.transform;
		}

		energyGathering.Stop();

		Destroy(bullet, bulletExistTime);
	}

	protected void StartControl(S_GameEntity hero) {
		if (!isUnderControl) {
			// The sender must be an S_HERO; the cast throws otherwise.
			m_hero = (S_HERO)hero;

			m_hero.StartControlAnim();
			m_hero.heroStatus = e_playerStatus.ITEM_CONTROL;
			isUnderControl = true;
		}
	}
	
	protected void ReleaseControl() {
		if (isUnderControl) {
			m_hero.StopControlAnim();
			m_hero.heroStatus = e_playerStatus.MOVING;
			isUnderControl = false;
			m_hero = null;
		}
	}

	protected void ChargeTurret() {

		//ChargeEffect
		if (!isStartCharge) {
			isStartCharge = true;
			startChargeTime = Time.time;
			
			bulletParticle = (GameObject)Instantiate(chargingParticle, bulletLocation, Quaternion.identity);
			m_particle = bulletParticle.GetComponent<ParticleEmitter>();

			energyGathering.Play();
		}

		// Example: with maxChargeTime 3 and maxParticleEnergy 2, holding for 1.5 s gives a
		// chargeLevel of 0.5 and a particle energy of 1. Past 3 s, the values stay at their last
		// setting.
		if(Time.time - startChargeTime <= maxChargeTime){
			chargeLevel = ((Time.time - startChargeTime)/ maxChargeTime);

			m_particle.minEnergy = maxParticleEnergy * chargeLevel;
			m_particle.maxEnergy = maxParticleEnergy * chargeLevel;
		}

	}

	public void UpdateSpriteColor(Color color) {
		// Recolours the parent sprite only while a charge is in progress.
		if (isStartCharge) {
			if (entitySprite == null) {
				return;
			}

			entitySprite.color = color;
		}
	}

	protected override void HandleUpdateMessage() {
		while (m_messageQueue.Count > 0) {
			GameMessage message = m_messageQueue.Dequeue();
			
			switch(message.mType) {
			case e_messageTypes.INPUT_X_DOWN:
				// A different hero's X down attempts to take control; StartControl ignores it
				// while the turret is already held.
				if (((S_HERO)message.sender) != m_hero) {
					StartControl(message.sender);
				}
				break;
			case e_messageTypes.INPUT_X_PRESS:
				if (((S_HERO)message.sender) == m_hero) {
					ChargeTurret();
				}
				break;
			case e_messageTypes.INPUT_X_UP:
				if (((S_HERO)message.sender) == m_hero) {
					DoTrigger();
				}
				break;
			case e_messageTypes.INPUT_B_DOWN:
				if (((S_HERO)message.sender) == m_hero) {
					ReleaseControl();
				}
				break;
			}
		}

	}
}
