/*
 * A state that runs HandleUpdateMessage and then Excute every frame, but only between Enter and
 * Exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class S_GameState : MonoBehaviour {
	protected Queue<GameMessage> m_messageQueue;
	protected S_GameManager m_gameM;
	
	private bool isInState = false;
	
	public virtual void TranslateMessage(GameMessage message) {
		if (m_messageQueue != null) {
			// Messages sent before Start are silently dropped; ones sent while the state is
			// inactive wait in the queue until Enter.
			m_messageQueue.Enqueue(message);
		}
	}
	
	protected virtual void HandleUpdateMessage() {
		
	}
		
	protected virtual void Start() {
		m_messageQueue = new Queue<GameMessage>();
		m_gameM = S_GameManager.S;
	}
	
	protected virtual void Update() {
		if (isInState) {
			HandleUpdateMessage();
			Excute();
		}
		
	}
	
	public virtual void Enter() {
		isInState = true;
	}
	
	protected virtual void Excute() {
		
	}
	
	public virtual void Exit() {
		isInState = false;
	}
}
