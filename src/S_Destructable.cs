using UnityEngine;

/// <summary>
/// Base for anything that takes hits. Start needs S_GameManager.S and an object named
/// SoundEffectAudio with an AudioSource.
/// </summary>
public class S_Destructable : MonoBehaviour {
	protected S_GameManager m_gameM;
	protected S_DialogManager m_dialogM;
	protected S_Camera m_camera;
	protected GameMessage message; // Message to intercom with player
	public int unitMinATK;
	public int unitMaxATK;
	
	public s_AttackType entityType;
	public e_attackTypes preventAttackType;
	public e_damageEffectTypes damageEffect;
	public e_damageEffectTypes vulnerableEffect;
	
	public GameObject hitParticle; // Instance to play: take damage
	public GameObject dieParticle; // Instance to play: die effect
	
	public AudioClip a_hitSound;
	public AudioClip a_dieSound;
	protected AudioSource a_Player;
	
	// Game difficulty of current play
	protected int gameDifficulty;
	
	protected virtual void Start () {
		m_gameM = S_GameManager.S;
		m_dialogM = S_DialogManager.S;
		m_camera = S_Camera.S;
		a_Player = GameObject.Find ("SoundEffectAudio").GetComponent<AudioSource>();
		// Difficulty is read once at start. Later changes on the manager are not seen.
		gameDifficulty = m_gameM.gameDifficulty;
	}
	
	protected virtual void Update () {
		
	}
	
	// Method: Set minimum and maximum attack damage
	// Args: minimum attack damage, maximum attack damage
	// Return: N/A
	public virtual void SetDamage(int minDamage, int maxDamage) {
		unitMinATK = minDamage;
		unitMaxATK = maxDamage;
	}
	
	// Method: Get attack type of the attack/player/entity
	// Args: N/A
	// Return: attacktype
	public e_attackTypes getAttackType()
	{
		return entityType.attacktype;
	}
	
	// Method: Get damage special effect
	// Args: N/A
	// Return: damage effect type
	public e_damageEffectTypes getDamageEffect(){
		return damageEffect;
	}
	
	// Method: Play hit effect for the destructable entity
	// Args: time: time the effect lasts
	// Return: N/A
	protected void PlayHitEffect(float time){
		// The particle copy is spawned at this object's position and destroyed after time seconds.
		// A missing prefab or sound just skips that part.
		if (hitParticle != null) {
			GameObject particleObject = Instantiate(hitParticle, gameObject.transform.position, Quaternion.identity) as GameObject;
			Destroy (particleObject, time);
		}
		if (a_hitSound != null) {
			a_Player.PlayOneShot(a_hitSound);
		}
	}
	
	// Method: Play die effect for the destructable entity
	// Args: time: time the effect lasts.
	// Return: N/A
	protected void PlayDieEffect(float time){
		if (dieParticle != null) {
			GameObject particleObject = Instantiate(dieParticle, gameObject.transform.position, Quaternion.identity) as GameObject;
			Destroy (particleObject, time);
		}
		a_Player.PlayOneShot(a_dieSound);
	}
}
