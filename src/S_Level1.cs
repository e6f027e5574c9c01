/*
 * Sets up level one and resumes it from the save point held by the game manager. Start fills
 * levelHeroInfo before the base Start, which calls LoadLevel. Save point 0 is a fresh start that
 * locks character controls and resets building data. Every other save point removes the opening
 * triggers, places both heroes and enables resource flowers. It then sets that point's resources,
 * dialog number, enemy wave and Aegis height.
 */
using UnityEngine;

public class S_Level1 : S_Level {
	
	private GameObject dialogTriggers;
	
	public AudioClip a_SavePoint1Music;
	
	/// <summary>
	/// LoadLevel fills this only when savePoint is not 0; on a fresh start it stays all null.
	/// </summary>
	S_ResourceBaseFlower[] resourceFlower = new S_ResourceBaseFlower[7];
	// Use this for initialization
	protected override void Start () {
		levelHeroInfo = new int[5]{0, 1, -1, -1, -1};
		
		base.Start();
		
		// Runs after base.Start has already called LoadLevel; SetResourceAmount adds, so each save
		// point starts with 1 more than the amounts set there.
		m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 1);
		m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void LoadLevel(int savePoint){	//0-start 1-first_enemy 2-first_enemy stay 3-second 4-second stay 5-third 6-third stay
		if (savePoint == 0){
			
			//Audio
			m_gameM.PlayMusic(a_LevelMusic, 0.5f);
			
			m_gameM.characterJumpControll = false;
			m_gameM.characterChangeControll = false;
			// Building data is reset only on a fresh start; other save points do not reset it.
			m_gameM.ResetBUildingData();
			m_buildingData.ResetBuildingNode();
			
			S_HeroClu.S.autoActionControll = false;
			S_HeroClu.S.actionControll = false;
			S_HeroClu.S.characterBuildControll = false;
			
			S_HeroBart.S.autoActionControll = false;
			S_HeroBart.S.actionControll = false;
			S_HeroBart.S.isFollowingOthers = true;
			S_HeroBart.S.characterBuildControll = false;
			
			S_HeroBart.S.SetItemAmount(1, 2);
			S_HeroBart.S.SetRecycleControll(0);
		}
		
		// GameObject.Find returns only active objects, so AegisTrigger and the seven flower
		// objects must exist and be active when resuming, or the calls on the results throw.
		if (savePoint != 0){
			//Deactivate First Triggers
			GameObject.Find("AegisTrigger").gameObject.SetActive(false);
			
			//Hero Sit There
			S_HeroBart.S.transform.position = new Vector2(106, 38);
			S_HeroBart.S.heroStatus = e_playerStatus.MOVING;
			
			S_HeroClu.S.transform.position = new Vector2(101, 38);
			S_HeroClu.S.heroStatus = e_playerStatus.MOVING;
			
			//Destroy First Trigger
			Destroy(GameObject.Find("DialogTriggers"));
			
			// The three FirstEnemy objects are kept only when resuming at save point 1.
			if (savePoint != 1){
				Destroy(GameObject.Find("FirstEnemy0"));
				Destroy(GameObject.Find("FirstEnemy1"));
				Destroy(GameObject.Find("FirstEnemy2"));
			}
			
			//Resource
			resourceFlower[0] = GameObject.Find("Resource_ManaFlower0").GetComponent<S_ResourceBaseFlower>();
			resourceFlower[1] = GameObject.Find("Resource_ManaFlower1").GetComponent<S_ResourceBaseFlower>();
			resourceFlower[2] = GameObject.Find("Resource_ManaFlower2").GetComponent<S_ResourceBaseFlower>();
			resourceFlower[3] = GameObject.Find("Resource_BloomFlower1").GetComponent<S_ResourceBaseFlower>();
			resourceFlower[4] = GameObject.Find("Resource_BloomFlower2").GetComponent<S_ResourceBaseFlower>();
			resourceFlower[5] = GameObject.Find("Resource_BloomFlower3").GetComponent<S_ResourceBaseFlower>();
			resourceFlower[6] = GameObject.Find("Resource_ManaFlower3").GetComponent<S_ResourceBaseFlower>();
			
			for (int i = 1; i <= 6; i++){
				resourceFlower[i].enabled = true;
			}
		}
		
		if (savePoint == 1){
			int[] nodeToUnlock = new int[2] {1, 0};
			S_HerosBuildingData.S.UnlockNode(e_heroTypes.BART, nodeToUnlock);
			
			m_gameM.characterJumpControll = true;
			m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 3);
	    	m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 3);
			
			//Start Dialog
			m_dialogM.SetDialogNum(39);
			
			//Change to Clu
			m_gameM.PlayerChangeCharacter(1, 1);
			// The dialog number is set to 39 and the switch to Clu is made before this call.
			m_dialogM.PlayNextDialog();
			
			//Audio
			m_gameM.PlayMusic(a_SavePoint1Music, 0.5f);

			
			//Character Set
			m_gameM.characterChangeControll = false;
			S_HeroClu.S.characterBuildControll = false;
		
		} else if (savePoint == 2){
		
			//Resource
			m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 6);
	    	m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 6);
			
			//Start Wave1
			m_dialogM.SetDialogNum(58);
			// Save points 2 to 5 follow one pattern: resources of three times the save point,
			// dialog number 58, enemy wave 2 × savePoint − 3, and Aegis.Rise(savePoint). For
			// example, save point 4 gives 12 each, wave 5 and Rise(4), which inverts the wave/2+2
			// rule in S_EnemyLevel1.
			m_enemyLevelM.SetEnemyWave(1);
			m_enemyLevelM.StartCountDown();
			S_Aegis.S.Rise(2);
		} else if (savePoint == 3){
		
			//Resource
			m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 9);
	    	m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 9);
			
			//Start Wave2
			m_dialogM.SetDialogNum(58);
			m_enemyLevelM.SetEnemyWave(3);
			m_enemyLevelM.StartCountDown();
			S_Aegis.S.Rise(3);
		} else if (savePoint == 4){
		
			//Resource
			m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 12);
	    	m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 12);
			
			//Start Wave3
			m_dialogM.SetDialogNum(58);
			m_enemyLevelM.SetEnemyWave(5);
			m_enemyLevelM.StartCountDown();
			S_Aegis.S.Rise(4);
		} else if (savePoint == 5){
		
			//Resource
			m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 15);
	    	m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 15);
			
			//Start Wave3
			m_dialogM.SetDialogNum(58);
			m_enemyLevelM.SetEnemyWave(7);
			m_enemyLevelM.StartCountDown();
			S_Aegis.S.Rise(5);
		} else if (savePoint == 6){
		
			//Resource
			m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 15);
	    	m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 15);
			
			// Save point 6 repeats the save point 5 resources but sets no wave and starts no
			// countdown. Instead it raises the Aegis to 6 and moves the dialog on.
			m_dialogM.SetDialogNum(58);
			S_Aegis.S.Rise(6);
			m_dialogM.PlayNextDialog();
		}
		
		
	}
}
