/*
 * Control point for a hovercraft. X toggles the shared hero between controlling it and moving.
 * Stick input is forwarded to the connected body at once when horizontal and on a later frame when
 * not.
 */
using UnityEngine;
using System.Collections;

public class S_HovercraftTrigger : S_TriggeredObject {
	public S_HovercraftBody connectedPart;

	private Animator m_hovercraftAnim;
	private bool isUnderControl = false;

	public override void DoTrigger() {
		if (!isUnderControl) {
			m_heroBart.StartControlAnim();
			m_heroBart.heroStatus = e_playerStatus.ITEM_CONTROL;
			isUnderControl = true;
		}
		else{
			m_heroBart.StopControlAnim();
			m_heroBart.heroStatus = e_playerStatus.MOVING;
			isUnderControl = false;
		}
	}

	public void HoverCraftMove(Vector2 axis) {
		
	}

	private IEnumerator DelayTranslateMessage(GameMessage message) {
		// A zero-second wait still resumes on a later frame.
		yield return new WaitForSeconds(0f);
		connectedPart.TranslateMessage(message);
	}

	protected override void HandleUpdateMessage() {
		while (m_messageQueue.Count > 0) {
			GameMessage message = m_messageQueue.Dequeue();

			switch(message.mType) {
			case e_messageTypes.INPUT_AXIS:
				if (connectedPart != null) {
					Vector2 analog = ((GameInputMessage)message).analog;

					// Only an x of exactly zero counts as no horizontal input; any nonzero value,
					// however small, is forwarded at once.
					if (analog.x != 0f) {
						connectedPart.TranslateMessage(message);
					}
					else {
						StartCoroutine("DelayTranslateMessage", message);
					}
				}
				break;
			case e_messageTypes.INPUT_X_DOWN:
				DoTrigger();
				break;
			}
		}

	}
}
