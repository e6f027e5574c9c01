/*
 * A singleton facade over the S_EnemyLevel component on the same GameObject, which can be a
 * subclass such as S_EnemyLevel1. Start enables that component, and the public methods forward
 * battle, wave and countdown calls to it.
 */
using UnityEngine;

public class S_EnemyLevelManager : MonoBehaviour {

	public static S_EnemyLevelManager S;
	
	private S_EnemyLevel m_enemyLevel;
	
	S_GameManager m_gameM;
	
	// Use this for initialization
	void Awake(){
		S = this;
	}
	void Start () {
		m_gameM = S_GameManager.S;
		m_enemyLevel = gameObject.GetComponent<S_EnemyLevel>();

		if (m_enemyLevel != null){
			m_enemyLevel.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public bool GetBattleStatus(){
		if (m_enemyLevel != null){
			return m_enemyLevel.isInBattle;
		} else {
			// With no level component, the manager reports being in battle.
			return true;
		}
	}
	
	public void SetEnemyWave(int wave){
		m_enemyLevel.SetEnemyWave(wave);
	}
	
	public void EnemyDetect(float enemyPosition, int amount){	// D_Left0 U_Right1 R_Up2 L_Down3
		if (m_enemyLevel){
			m_enemyLevel.EnemyDetect(enemyPosition, amount);
		}
	}
	
	public void StartCountDown(){
		m_enemyLevel.StartCountDown();
	}
	
	public void StopCountDown(){
		m_enemyLevel.StopCountDown();
	}
	
	public void ShowPhaseHint(int phaseType){
		m_enemyLevel.ShowPhaseHint(phaseType);
	}
	
	public bool CheckisinPlayerPhase(){
		// True only while both startCount and countDown are set on the enemy level.
		if (m_enemyLevel.startCount && m_enemyLevel.countDown){
			return true;
		} else {
			return false;
		}
	}
	
	public void SkipPlayerPhase(){
		m_enemyLevel.SkipPlayerPhase();
	}
}
