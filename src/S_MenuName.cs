/*
 * Drives the name-entry screen: 40 letter buttons plus a finish button at index 41, selected with
 * the axis messages and confirmed with A. A appends the chosen button's text to the name, and B
 * removes the last character. Choosing 41 sends the name, with the game manager's time count, to
 * S_Leadboard, then returns to the start menu with a restart.
 */
using UnityEngine;

public class S_MenuName : S_Menu {
	public static S_MenuName S;

	private S_Leadboard m_leadboard;

	private GameObject m_playerName;
	private string playerNameString = string.Empty;

	public S_MenuName(){}

	private void Awake(){
		S = this;
	}

	public override void Enter(){
		m_pauseChoose = 1;
		if(m_menu == null){
			//modify option here
			m_menuButtonAmount = 41;
			//end
			m_menu = GameObject.Find("NameMenu");
			m_playerName = m_menu.transform.Find("Name").gameObject;
			m_playerName.GetComponentInChildren<TextMesh>().text = string.Empty;
			m_leadboard = S_Leadboard.S;
		}		
		
		SetGUIMenuButtons();
		base.Enter();
		m_menu.transform.localPosition = new Vector3(0,0,-2);
	}

	protected override void CheckMenuConfirm(){
		//modify option here
		if(m_pauseChoose == 41){
			int timeScore = m_gameM.GetTimeCounting();
			m_leadboard.SendHighScore(playerNameString,timeScore);
			//back start menu
			m_gameM.GameStatusMove(e_gameStatus.MENU);
			m_gameM.RestartGame();
		}else{
			//record name
			if(playerNameString.Length < 10){
				playerNameString = playerNameString + m_buttons[m_pauseChoose-1].GetComponentInChildren<TextMesh>().text;
				m_playerName.GetComponentInChildren<TextMesh>().text = playerNameString;
			}
		}
	}
	
	protected void CancelLetter(){
		int playerNameStringLength = playerNameString.Length;
		if(playerNameStringLength > 0){
			playerNameString = playerNameString.Substring(0,playerNameStringLength-1);
			m_playerName.GetComponentInChildren<TextMesh>().text = playerNameString;
		}
	}
	
	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count>0){
			GameMessage AMessage = m_messageQueue.Dequeue();
			switch(AMessage.mType){
				case e_messageTypes.AXIS_UP:
					// Up moves ten buttons back. From 41 it lands on 40, and any result at or
					// below 0 wraps to 41, so 3 goes to -7 and then to 41.
					if(m_pauseChoose == 41){
						m_pauseChoose = 40;
					}else{m_pauseChoose = m_pauseChoose - 10;}
					if(m_pauseChoose <= 0){
						m_pauseChoose = 41;
					}
					ReRenderMenu();
					break;
				case e_messageTypes.AXIS_DOWN:
					// Down moves ten buttons forward and clamps at 41, so 35 becomes 41 instead of
					// 45.
					m_pauseChoose = m_pauseChoose + 10;
					if(m_pauseChoose >= 41){
						m_pauseChoose = 41;
					}
					ReRenderMenu();
					break;
				case e_messageTypes.AXIS_RIGHT:
					m_pauseChoose += 1;
					if(m_pauseChoose == m_menuButtonAmount +1){
						m_pauseChoose = 1;
					}
					ReRenderMenu();
					break;
				case e_messageTypes.AXIS_LEFT:
					m_pauseChoose -= 1;
					if(m_pauseChoose == 0 ){
						m_pauseChoose = m_menuButtonAmount;
					}
					ReRenderMenu();
					break;
				case e_messageTypes.INPUT_A_DOWN:
					CheckMenuConfirm();
					break;
				case e_messageTypes.INPUT_B_DOWN:
					CancelLetter();
					break;
				case e_messageTypes.INPUT_A_UP:
					break;
				default:
					break;
			}	
		}
	}
}
