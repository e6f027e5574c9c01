/*
 * Flame turret. It fires bullets in bursts, like the automatic turret, while a "Fire Spray" child
 * particle system shows the flame. The spray's start speed and tilt follow toward; setWeapon
 * starts the spray and Flip reverses it. setWeapon needs Start to have run first, since
 * flameParticle is looked up there.
 */
using UnityEngine;

public class S_TurretFlame : S_Turret {
	
	public int bulletPerShot;
	public float fireInterval;
	private float localFireRate;
	private ParticleSystem flameParticle;
	
	protected override void Start() {
		base.Start();
		localFireRate = fireInterval;
		// Needs a direct child named "Fire Spray" that has a ParticleSystem.
		flameParticle = transform.Find("Fire Spray").GetComponent<ParticleSystem>();
	}
	
	protected override void Update() {
		base.Update();
	}

	public override void setWeapon(int fireToward) {
		base.setWeapon(fireToward);
		// The sign of the speed carries the direction: toward 1 gives 3, and -1 gives -3.
		flameParticle.startSpeed = fireToward * 3;
		flameParticle.Play();

		AdjustFlameAngle();
	}
	
	public override void Flip() {
		base.Flip();
		// Negating rather than recomputing keeps the spray in step with base.Flip's negation of
		// toward.
		flameParticle.startSpeed *= -1;

		AdjustFlameAngle();
	}

	private void AdjustFlameAngle() {
		if (toward == 1) {
			// Tilts ±12 degrees about x with the same 90-degree y turn, so the spray's pitch
			// mirrors with facing.
			flameParticle.transform.localRotation = Quaternion.Euler(new Vector3(-12, 90, 0));
		}
		else {
			flameParticle.transform.localRotation = Quaternion.Euler(new Vector3(12, 90, 0));
		}
	}
	
	protected override void weaponFire() {			
		if (isFire) {
			time = Time.time;
			isFire = false;
		}
		
		// Bursts work as in the automatic turret: fireInterval between shots and fireRate after
		// every bulletPerShot shots.
		if (Time.time - time >= localFireRate) {
			Vector3 bulletPoint = transform.position;
			bulletPoint.y += 0.15f;
			
			if (bulletCount == bulletPerShot) {
				bulletCount = 0;
				localFireRate = fireInterval;
			}
			
			bullet = (GameObject)Instantiate(weaponbullet, bulletPoint, Quaternion.identity);
			
			bulletCount++;
			if (bulletCount == bulletPerShot) {
				localFireRate = fireRate;
			}
			
			bullet.transform.rotation = Quaternion.Euler(0f, 0f, weaponAngel);
			
			bullet.GetComponent<S_Projectile>().setBullet(minAttackDamage, maxAttackDamage, toward, weaponAngel, bulletSpeed);
			audio.PlayOneShot(s_weaponFire);
			
			Destroy(bullet, bulletExistTime);
			isFire = true;
		}
	}
	
}
