using UnityEngine;

// Effects that can be applied to characters in-game
[System.Serializable]
public class s_AttackType {
	// The type of attack
	public e_attackTypes attacktype;
	// The amount of time the effect lasts
	public float effectDuration;
	// The color to show around the victim while the effect is in play
	public Color effectColor;
	// The chance that an attack will trigger this effect
	[Range(0f, 1f)]	public float effectRate;
	// How often the effect does damage
	public float effectFrequency;
	/// <summary>
	/// The 0 to 1 range is enforced only by the Inspector slider, not when set from code.
	/// </summary>
	[Range(0f, 1f)]	public float subeffectRate;
}
