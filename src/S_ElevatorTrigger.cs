/*
 * Starts every listed S_Elevator when the hero presses X. The hero's action runs at once, and the
 * elevators move bartTriggerTime seconds later through Invoke.
 */
using UnityEngine;

public class S_ElevatorTrigger : S_TriggeredObject {
	
	public GameObject[] m_elevator = new GameObject[1];
	private int elevatorAmount;
	private bool isElevatorTriggered = false;
	public float bartTriggerTime = 0.6f;

	protected override void Start () {
		base.Start();
		elevatorAmount = m_elevator.Length;
	}
	
	public override void DoTrigger(){
			for(int i = 0; i < elevatorAmount; i ++){
				m_elevator[i].GetComponent<S_Elevator>().MoveElevator();
				isElevatorTriggered = false;
			}
	}
	
	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count>0){
			GameMessage AMessage = m_messageQueue.Dequeue();
			switch(AMessage.mType){
				case e_messageTypes.INPUT_X_DOWN:
				{m_hero = (S_HERO)AMessage.sender;m_hero.ExecuteAction();
					// The flag blocks queuing another delayed DoTrigger until the pending one runs
					// and clears it.
					if(!isElevatorTriggered){
						Invoke("DoTrigger",bartTriggerTime);
						isElevatorTriggered = true;	
					}
				}
				break;
				default:
				break;
			}	
		}
	}
}
