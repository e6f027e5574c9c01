/*
 * Runs the five-item start menu and watches the same axis input for a cheat sequence that unlocks
 * a game mode through the game manager.
 */
using UnityEngine;

public class S_MenuStart : S_Menu {
	public static S_MenuStart S;

	/// <summary>
	/// The codes follow the CheckUnlock arguments in HandleUpdateMessage: 1 is up, 2 is down, 3 is
	/// left and 4 is right.
	/// </summary>
	private int[] cheatCode = {1,1,2,2,3,4,3,4};
	private int checkCheatcodeNum = 0;

	private void Awake(){
		S = this;
	}

	public override void Enter(){
		// The selection restarts at the first item on every Enter.
		m_pauseChoose = 1;
		if(m_menu == null){
			m_menuButtonAmount = 5;
			m_menu = GameObject.Find("StartMenu");
		}		

		SetGUIMenuButtons();
		// Re-entering the menu clears any partial sequence.
		checkCheatcodeNum = 0;
		base.Enter();
	}
	
	protected override void CheckMenuConfirm(){
		if(m_pauseChoose == 1){
			m_gameM.MenuStateTransation(S_MenuDificultySelect.S);
		}else if(m_pauseChoose == 2){
			// Continue only acts when a save point exists; otherwise the press is ignored.
			if(m_gameM.levelSavePoint != 0){
				m_gameM.currentGameStatus = e_gameStatus.IN_GAME;
				Application.LoadLevel(m_gameM.gameLevel);
				m_gameM.ResetData();
			}
		}else if(m_pauseChoose == 3){
			m_gameM.MenuStateTransation(S_MenuLeadBoard.S);
		}else if(m_pauseChoose == 4){
			m_gameM.MenuStateTransation(S_MenuCredit.S);
		}else if(m_pauseChoose == 5){
			m_gameM.MenuStateTransation(S_MenuConfirm.S);
		}
	}

	protected void CheckUnlock(int num){
		// A wrong input resets progress without being tested as a new first step, so up, up, up
		// ends at 0 rather than 1.
		if(num == cheatCode[checkCheatcodeNum]){
			checkCheatcodeNum ++;
		}else{
			checkCheatcodeNum = 0;
		}

		if(checkCheatcodeNum == cheatCode.Length){
			m_gameM.UnlockInsameMode();
			checkCheatcodeNum = 0;
		}
	}

	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count>0){
			GameMessage AMessage = m_messageQueue.Dequeue();
			switch(AMessage.mType){
				case e_messageTypes.AXIS_UP:
					m_pauseChoose -= 1;
					if(m_pauseChoose == 0){
						m_pauseChoose = m_menuButtonAmount;
					}
					ReRenderMenu();
					CheckUnlock(1);
					break;
				case e_messageTypes.AXIS_DOWN:
					m_pauseChoose += 1;
					if(m_pauseChoose == m_menuButtonAmount +1){
						m_pauseChoose = 1;
					}
					ReRenderMenu();
					CheckUnlock(2);
					break;
				case e_messageTypes.AXIS_LEFT:
					CheckUnlock(3);
					break;
				case e_messageTypes.AXIS_RIGHT:
					CheckUnlock(4);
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
