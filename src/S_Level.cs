/*
 * A base class for level scripts. Start caches the manager singletons, sends the subclass's
 * levelHeroInfo to the game manager as a LEVEL_HEROINFO message, and then calls LoadLevel with the
 * stored save point.
 */
using UnityEngine;

public class S_Level : MonoBehaviour {
	protected S_GameManager m_gameM;
	protected S_DialogManager m_dialogM;
	protected S_EnemyLevelManager m_enemyLevelM;
	protected S_HerosBuildingData m_buildingData;
	private GameMessage m_message = null;
	
	//audio
	public AudioClip a_LevelMusic;
	
	/// <summary>
	/// Subclasses assign this before calling base.Start, because SendHeroInfo reads it there.
	/// </summary>
	protected int[] levelHeroInfo;
	
	// Use this for initialization
	protected virtual void Start () {
		m_gameM = S_GameManager.S;
		m_dialogM = S_DialogManager.S;
		m_enemyLevelM = S_EnemyLevelManager.S;
		m_buildingData = S_HerosBuildingData.S;
		
		SendHeroInfo();
		LoadLevel(m_gameM.levelSavePoint);
	}
	
	private void SendHeroInfo(){
		m_message = new GameMessage();
		m_message.mType = e_messageTypes.LEVEL_HEROINFO;
		m_message.data = levelHeroInfo;
		m_gameM.TranslateMessage(m_message);
	}
	
	public virtual void LoadLevel(int savePoint){
	}
	
}
