/*
 * Base for objects that take GameMessages through a queue and drive an Animator; Update calls
 * HandleUpdateMessage every frame, which is empty here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class S_GameEntity : MonoBehaviour {
	protected Queue<GameMessage> m_messageQueue;
	protected Animator anim;

	public virtual void TranslateMessage(GameMessage message) {
		// The queue exists only after Start, so messages sent earlier are dropped with a log line.
		if (m_messageQueue != null) {
			m_messageQueue.Enqueue(message);
		} else {
			Debug.Log("m_messageQueue Not ready yet");
		}
	}
	
	protected virtual void HandleUpdateMessage() {
		
	}
		
	protected virtual void Start() {
		m_messageQueue = new Queue<GameMessage>();
	}
	
	protected virtual void Update() {
		HandleUpdateMessage();
	}
	
	protected virtual void PlayAnimation(string animName, bool isPlay) {
		// anim is never assigned in this class, so a subclass must set it before any PlayAnimation
		// overload runs.
		anim.SetBool(animName, isPlay);
	}
	
	protected virtual void PlayAnimation(string animName, int num) {
		anim.SetInteger(animName, num);
	}
	
	// 直接播放動畫
	protected virtual void PlayAnimation(string animName) {
		anim.SetTrigger(animName);
	}
}
