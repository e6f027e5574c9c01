/*
 * Player-aimed turret that fires in bursts. weaponFire spawns bulletPerShot bullets fireInterval
 * apart, then waits fireRate before the next burst. It uses the angle that addWeaponAngel steps
 * and shows on aimmingPart.
 */
using UnityEngine;

public class S_TurretAim : S_Turret {
	
	public int bulletPerShot;
	public float fireInterval;
	private float localFireRate;
	
	public Transform aimmingPart;
	
	protected override void Start() {
		base.Start();

		localFireRate = fireInterval;
	}
	
	protected override void Update() {
		base.Update();
	}

	protected override void weaponFire() {
		if (isFire) {
			// isFire arms the timer: the first call after a shot records the time, and later calls
			// compare against it.
			time = Time.time;
			isFire = false;
		}

		if (Time.time - time >= localFireRate) {
			Vector3 bulletPoint = transform.position;
			bulletPoint.y += 0.15f;
			
			// Example with bulletPerShot 3: shots 1 and 2 are each followed by a fireInterval
			// wait. The third shot switches the wait to fireRate. The next shot resets the count
			// to 0 and the wait to fireInterval.
			if (bulletCount == bulletPerShot) {
				bulletCount = 0;
				localFireRate = fireInterval;
			}
			
			bullet = (GameObject)Instantiate(weaponbullet, bulletPoint, Quaternion.identity);
			
			bulletCount++;
			if (bulletCount == bulletPerShot) {
				localFireRate = fireRate;
			}
			
			bullet.transform.rotation = Quaternion.Euler(0f, 0f, weaponAngel * toward);
			
			bullet.GetComponent<S_Projectile>().setBullet(minAttackDamage, maxAttackDamage, toward, weaponAngel, bulletSpeed);
			audio.PlayOneShot(s_weaponFire);
			
			Destroy(bullet, 1.3f);
			isFire = true;

		}
	}
	
	/// <summary>
	/// This hides the base setWeaponAngel instead of overriding it, so calls through an S_Turret
	/// reference skip the aimmingPart update.
	/// </summary>
	public void setWeaponAngel(float angel) {
		weaponAngel = angel * toward;

		if (aimmingPart != null) {
			aimmingPart.localRotation = Quaternion.Euler(0, 0, weaponAngel);
		}
	}

	public void addWeaponAngel(int step) {
		// Limits the angle to about ±45 degrees in 2-degree steps. The check runs before adding,
		// so one step up from 44 reaches 46.
		if ((weaponAngel >= 45 && step >= 0) || (weaponAngel <= -45 && step <= 0)) {
			return;
		}

		weaponAngel += (step * 2);
		
		if (aimmingPart != null) {
			aimmingPart.localRotation = Quaternion.Euler(0, 0, weaponAngel);
		}
	}
	
}
