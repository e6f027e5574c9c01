/*
 * A one-time pickup: when something tagged Player collides with it, it plays its clip through
 * SoundEffectAudio, adds 1 of its resource and destroys itself.
 */
using UnityEngine;

public class S_Resource : MonoBehaviour {

	public e_resourceTypes resource;

	private bool resourceUsed = false;
	private S_GameManager m_gameM;
	public float spinSpeed = 100;
	
	 public AudioClip a_resourceObtained;
	 private AudioSource a_Player;
	
	// Use this for initialization
	void Start () {
		m_gameM = S_GameManager.S;
		a_Player = GameObject.Find("SoundEffectAudio").GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter2D(Collision2D collider){
		if(resourceUsed == false && collider.gameObject.tag.Equals("Player"))
		{
			a_Player.PlayOneShot(a_resourceObtained);
			m_gameM.SetResourceAmount(resource, 1);
			// Stops a second collision from counting in the 0.01 s before the destroy.
			resourceUsed = true;
			Destroy(gameObject,0.01f);
		}
	}
}
