/*
 * Handles the five-item pause menu, wrapping the selection with up and down and acting on A. The
 * items are resume, restart, tutorial pages, a skip action and the confirm menu. Restart loads the
 * saved gameLevel, or scene 1 before the first save point.
 */
using UnityEngine;

public class S_MenuPause : S_Menu {
	public static S_MenuPause S;

	private S_EnemyLevelManager m_enemylevelM;

	private bool isAfterTutor = false;

	public S_MenuPause(){}

	private void Awake(){
		S = this;
	}

	public override void Enter(){
		// Setup and the starting choice happen only on the first Enter, so the menu reopens on the
		// last selected item.
		if(m_menu == null){
			m_pauseChoose = 1;
			m_menuButtonAmount = 5;
			m_menu = GameObject.Find("PauseMenu");
			m_enemylevelM = S_EnemyLevelManager.S;
		}		

		SetGUIMenuButtons();
		base.Enter();	
		if(!isAfterTutor){
			CheckSkiptutorButton();
		}
	}

	/// <summary>
	/// m_buttons[3] is the fourth item; once a save point exists it is relabelled a single time,
	/// tracked by isAfterTutor.
	/// </summary>
	private void CheckSkiptutorButton(){
		if(m_gameM.levelSavePoint != 0){
			m_buttons[3].GetComponentInChildren<TextMesh>().text = "Skip Player Phase";
			isAfterTutor = true;
		}
	}
	
	protected override void CheckMenuConfirm(){
		if(m_pauseChoose == 1){
			m_gameM.GameStatusMove(e_gameStatus.IN_GAME);
			m_gameM.MenuStateTransation(null);
		}else if(m_pauseChoose == 2){
			if(m_gameM.levelSavePoint != 0){
				m_gameM.GameStatusMove(e_gameStatus.IN_GAME);
				Application.LoadLevel(m_gameM.gameLevel);
				m_gameM.ResetData();
			}else{
				m_gameM.GameStatusMove(e_gameStatus.IN_GAME);
				Application.LoadLevel(1);
				m_gameM.ResetData();
			}
		}else if(m_pauseChoose == 3){
			m_gameM.MenuStateTransation(S_MenuTutor.S);
		}else if(m_pauseChoose == 4){
			// Before the first save point, item 4 skips the tutorial by setting the save point to
			// 1 and loading gameLevel. Afterward it skips the player phase, and it does nothing
			// when S_EnemyLevelManager reports that no player phase is running.
			if(m_gameM.levelSavePoint == 0){//tutorial
				m_gameM.levelSavePoint = 1;
				m_gameM.currentGameStatus = e_gameStatus.IN_GAME;
				Application.LoadLevel(m_gameM.gameLevel);
				m_gameM.ResetData();
				m_gameM.GameStatusMove(e_gameStatus.IN_GAME);
				m_gameM.MenuStateTransation(null);
			}else if(m_enemylevelM.CheckisinPlayerPhase()){
				m_gameM.GameStatusMove(e_gameStatus.IN_GAME);
				m_gameM.MenuStateTransation(null);
				m_enemylevelM.SkipPlayerPhase();
			}
		}else if(m_pauseChoose == 5){
			m_gameM.MenuStateTransation(S_MenuConfirm.S);
		}
	}
	
	protected override void HandleUpdateMessage(){
		//handle message
		while(m_messageQueue.Count>0){
			GameMessage AMessage = m_messageQueue.Dequeue();
			switch(AMessage.mType){
				case e_messageTypes.AXIS_UP:
					m_pauseChoose -= 1;
					if(m_pauseChoose == 0){
						m_pauseChoose = m_menuButtonAmount;
					}
					ReRenderMenu();
					break;
				case e_messageTypes.AXIS_DOWN:
					m_pauseChoose += 1;
					if(m_pauseChoose == m_menuButtonAmount +1){
						m_pauseChoose = 1;
					}
					ReRenderMenu();
					break;
				case e_messageTypes.INPUT_A_DOWN:
					CheckMenuConfirm();
					break;
				default:
					break;
			}	
		}
	}
}
