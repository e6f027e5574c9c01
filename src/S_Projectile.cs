/*
 * Base projectile. setBullet gives the shot its damage range, direction and velocity. If
 * fadeoutTime is positive, Update scales every child particle emitter's emission down linearly
 * from the rates captured in Start. The collision hooks do nothing here and exist for subclasses
 * to override.
 */
using UnityEngine;

public class S_Projectile : MonoBehaviour {
	public int toward;
	public Vector2 speed;
	public float bulletAngel;
	public bool infinity;

	public float fadeoutTime = 0;
	private float fadeoutTimer = 0;

	private ParticleEmitter[] projectileParticles;
	private int particleAmount;
	private float[] startEmission;


	protected virtual void Start () {
		projectileParticles = transform.GetComponentsInChildren<ParticleEmitter>();
		
		particleAmount = projectileParticles.Length;
		startEmission = new float[particleAmount];
		
		for (int i = 0; i < particleAmount; i++) {
			startEmission[i] = projectileParticles[i].maxEmission;
		}
	}
	
	protected virtual void Update () {
		// A fadeoutTime of 0 disables fading; otherwise fading runs until the timer passes
		// fadeoutTime.
		if((fadeoutTime > 0) && (fadeoutTimer <= fadeoutTime)){
			fadeoutTimer += Time.deltaTime;
			
			// Example: a timer of 0.5 with fadeoutTime 2 gives a rate of 0.75, so emission is
			// three quarters of its starting value.
			float fadeRate = (fadeoutTime - fadeoutTimer) / fadeoutTime;
			for (int i = 0; i < particleAmount; i++) {
				projectileParticles[i].maxEmission = startEmission[i] * fadeRate;
				projectileParticles[i].minEmission = startEmission[i] * fadeRate;
			}
		}
	}

	public void setBullet(int minDamage, int maxDamage, int fireToward, float fireAngel, float projectileSpeed) {
		gameObject.GetComponent<S_Destructable>().SetDamage(minDamage, maxDamage);
		toward = fireToward;

		bulletAngel = fireAngel;
		// The angle is in degrees; x is mirrored by toward (±1) and y is not. Example: speed 10,
		// toward -1 and angle 30 give a velocity of about (−8.66, 5).
		speed = new Vector2( projectileSpeed * toward * Mathf.Cos(bulletAngel * (Mathf.PI/180)), projectileSpeed * Mathf.Sin(bulletAngel * (Mathf.PI/180)));
		rigidbody2D.velocity = speed;
	}

	protected virtual void OnCollisionEnter2D(Collision2D collision) {

	}

	protected virtual void OnTriggerEnter2D(Collider2D other) {

	}

	

}
