using UnityEngine;

public class S_Level0 : S_Level {
	
	private GameObject dialogTriggers;
	
	public AudioClip a_SavePoint1Music;
	// Use this for initialization
	protected override void Start () {
		// Set before base.Start, which sends this array to the game manager.
		levelHeroInfo = new int[5]{1, 0, -1, -1, -1};
		
		base.Start();
		
		// Set after base.Start, so these amounts replace any set during LoadLevel.
		m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 20);
		m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 20);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
