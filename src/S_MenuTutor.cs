/*
 * Pages through the tutorial images in TutorialGroup, one at a time. The shown page moves to the
 * origin and the previous one is pushed to z -100. Left and right stop at the ends, and A or B
 * closes back to the game.
 */
using UnityEngine;

public class S_MenuTutor : S_Menu {
	public static S_MenuTutor S;

	private int previousTutorNum;
	public int totalTutor = 9;
	
	/// <summary>
	/// Index 0 stays empty and pages fill 1 to totalTutor, so totalTutor must not exceed 9.
	/// </summary>
	private Transform[] m_tutors = new Transform[10];
	
	public S_MenuTutor(){}

	private void Awake(){
		S = this;
	}
	
	public override void Enter(){
		if(m_menu == null){
			// Set only on the first Enter, so reopening shows the last viewed page.
			m_pauseChoose = 1;
			m_menuButtonAmount = totalTutor;
			m_menu = GameObject.Find("TutorialGroup");
			for(int i = 1; i <= totalTutor; i++){	
				m_tutors[i] = m_menu.transform.Find("Tutor"+i);
			}
		}	
		
		base.Enter();

		ShowTutorial(m_pauseChoose);
	}

	private void ShowTutorial(int tutorNum){
		// A previousTutorNum of 0 means no page is shown yet.
		if(previousTutorNum != 0){
			m_tutors[previousTutorNum].localPosition = new Vector3(0,0,-100);
		}
		previousTutorNum = tutorNum;
		m_tutors[tutorNum].localPosition = Vector3.zero;
	}

	private void HideTutorial(){
		m_tutors[previousTutorNum].localPosition = new Vector3(0,0,-100);
		previousTutorNum = 0;
	}

	protected override void CheckMenuConfirm(){
		m_gameM.GameStatusMove(e_gameStatus.IN_GAME);
		m_gameM.MenuStateTransation(null);
	}

	protected override void HandleUpdateMessage(){
		//handle message
		while(m_messageQueue.Count>0){
			GameMessage AMessage = m_messageQueue.Dequeue();
			switch(AMessage.mType){
				case e_messageTypes.AXIS_RIGHT:
					if(m_pauseChoose != m_menuButtonAmount){
						m_pauseChoose += 1;
						ShowTutorial(m_pauseChoose);
					}
					break;
				case e_messageTypes.AXIS_LEFT:
					if(m_pauseChoose != 1){
						m_pauseChoose -= 1;
						ShowTutorial(m_pauseChoose);
					}
					break;
				case e_messageTypes.INPUT_A_DOWN:
					CheckMenuConfirm();
					break;
				case e_messageTypes.INPUT_B_DOWN:
					CheckMenuConfirm();
					break;
				default:
					break;
			}	
		}
	}
}
