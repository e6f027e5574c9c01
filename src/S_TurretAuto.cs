/*
 * Automatic turret that fires bursts at a fixed weaponAngel. Each burst is bulletPerShot shots
 * spaced by fireInterval, followed by a fireRate pause. Each bullet lives for bulletExistTime.
 */
using UnityEngine;

public class S_TurretAuto : S_Turret {

	public int bulletPerShot;
	public float fireInterval;
	private float localFireRate;
	
	protected override void Start() {
		base.Start();
		localFireRate = fireInterval;
	}
	
	protected override void Update() {
		base.Update();
	}
	
	protected override void weaponFire() {			
		if (isFire) {
			// The first call after a shot records the start time; later calls wait until
			// localFireRate has passed.
			time = Time.time;
			isFire = false;
		}
		
		if (Time.time - time >= localFireRate) {
			Vector3 bulletPoint = transform.position;
			bulletPoint.y += 0.15f;

			// Because the count is reset at the start of the next shot rather than right after the
			// last one, the pause before that shot is fireRate long.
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
