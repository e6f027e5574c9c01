/*
 * Makes a spotlight's cone angle wander between startAngle and endAngle, one 0.03-second coroutine
 * step at a time, with isLightChange keeping more than one step from running.
 */
using UnityEngine;
using System.Collections;

public class S_DynamicLight : MonoBehaviour {
	public float startAngle;
	public float endAngle;
	private float lerpCount;
	private bool isLightChange;
	private bool lightIncrease = true;
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		if (!isLightChange) {
			StartCoroutine("LightChange");
		}
	}

	private IEnumerator LightChange() {
		isLightChange = true;
		yield return new WaitForSeconds(0.03f);

		if (lightIncrease) {
			// Each step is random in [-0.04, 0.1], mostly moving one way with jitter; Lerp clamps
			// the factor, so overshoot past 0 or 1 stays within the two angles.
			lerpCount += Random.Range(-0.04f, 0.1f);
			
			if (lerpCount >= 1) {
				lightIncrease = false;
			}
			
			light.spotAngle = Mathf.Lerp(startAngle, endAngle, lerpCount);
		} else {
			lerpCount -= Random.Range(-0.04f, 0.1f);
			
			if (lerpCount <= 0) {
				lightIncrease = true;
			}
			
			light.spotAngle = Mathf.Lerp(startAngle, endAngle, lerpCount);
		}
		isLightChange = false;
	}
}
