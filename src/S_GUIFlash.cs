/*
 * Pulses a sprite's alpha between 0.1 and 1 after StartFlash; StopFlash freezes it at whatever
 * alpha it has reached.
 */
using UnityEngine;

public class S_GUIFlash : MonoBehaviour {
	private SpriteRenderer guiSprite;
	private bool fadeOut;
	private bool doFlash;

	void Start () {
		guiSprite = GetComponent<SpriteRenderer>();
	}

	void Update () {
		if (doFlash) {
			if (fadeOut) {
				if (guiSprite.color.a <= 0.1f) {
					fadeOut = false;
					
					return;
				}
				
				// Alpha changes by 0.05 per frame, so the pulse speed depends on frame rate; a
				// frame that reaches a bound only flips direction.
				guiSprite.color = new Color(guiSprite.color.r, guiSprite.color.g, guiSprite.color.b, guiSprite.color.a - 0.05f);
			} else {
				if (guiSprite.color.a >= 1f) {
					fadeOut = true;
					
					return;
				}
				
				guiSprite.color = new Color(guiSprite.color.r, guiSprite.color.g, guiSprite.color.b, guiSprite.color.a + 0.05f);
			}
		}
	}

	public void StartFlash() {
		doFlash = true;
	}
	
	public void StopFlash () {
		doFlash = false;
	}
}
