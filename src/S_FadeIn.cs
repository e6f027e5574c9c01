/*
 * Holds the material at startColor for startTime seconds after Awake, then blends to endColor over
 * fadeDuration and stops updating.
 */
using UnityEngine;

public class S_FadeIn : MonoBehaviour {
	public Color startColor;
	public Color endColor;
	public float fadeDuration = 5f;
	public float startTime = 1f;
	private float awakeTime;

	void Awake ()
	{
		awakeTime = Time.time;
		renderer.material.color= startColor;
	}
	void Update () {
		if (Time.time > awakeTime + fadeDuration + startTime)
		{
			return;
		}
		
		if (Time.time > awakeTime + startTime)
		{
			// E.g. startTime 1 and fadeDuration 5: 3.5 seconds after Awake the blend is 0.5.
			renderer.material.color = Color.Lerp (startColor, endColor, (Time.time - awakeTime - startTime) / fadeDuration);
		} else {
			renderer.material.color = startColor;
		}
	}
}
