/*
 * Laser turret that fires one bullet every fireRate seconds while armed. Each bullet spawns 3.5
 * units ahead on the facing side and 0.27 up, with no burst logic.
 */
using UnityEngine;

public class S_TurretLaser : S_Turret {
	
	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}

	protected override void weaponFire() {			
		if (isFire) {
			time = Time.time;
			isFire = false;
		}
		
		if (Time.time - time >= fireRate) {
			Vector3 bulletPoint = transform.position;
			bulletPoint.y += 0.27f;

			// Only a toward of exactly 1 offsets to the right; any other value offsets to the
			// left.
			if (toward == 1) {
				bulletPoint.x += 3.5f;
			}
			else {
				bulletPoint.x -= 3.5f;
			}

			bullet = (GameObject)Instantiate(weaponbullet, bulletPoint, Quaternion.identity);

			bullet.GetComponent<S_Projectile>().setBullet(minAttackDamage, maxAttackDamage, toward, weaponAngel, bulletSpeed);
			audio.PlayOneShot(s_weaponFire);

			Destroy(bullet, bulletExistTime);
			isFire = true;
		}
	}
	
}
