/*
 * Moves one section of a hovercraft from stick input and drives its animator's Speed from the
 * vertical axis. It passes the same input on to a connected section: immediately when there is
 * horizontal input, and on a later frame otherwise. Objects that collide with it are reparented
 * under it, so they move along with it.
 */
using UnityEngine;
using System.Collections;

public class S_HovercraftBody : S_GameEntity {

	public S_HovercraftBody connectedPart;     //紀錄載具個部分的關連，次要部分跟隨主要部分
	private Animator m_hovercraftAnim;

	// Use this for initialization
	protected override void Start() {
		base.Start();

		m_hovercraftAnim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	protected override void Update() {
		base.Update();
	
	}

	public void HoverCraftMove(Vector2 axis) {
		// Moves 0.2 units per unit of input on each message, not scaled by frame time. An axis of
		// (1,0) shifts the body 0.2 along its local x.
		transform.Translate(axis * 0.2f);

		if (m_hovercraftAnim != null) {
			m_hovercraftAnim.SetFloat("Speed", axis.y);
		}
	}

	private void OnCollisionEnter2D(Collision2D collision) {
		Transform collideObj = collision.gameObject.transform;

		if (collideObj.parent != transform) {
			// Reparenting under the body makes the colliding object follow its later moves.
			collideObj.transform.parent = transform;
		}
	}

	private IEnumerator DelayTranslateMessage(GameMessage message) {
		// Waiting zero seconds still resumes on a later frame, so the forward is deferred.
		yield return new WaitForSeconds(0f);
		connectedPart.TranslateMessage(message);
	}

	protected override void HandleUpdateMessage() {
		while (m_messageQueue.Count > 0) {
			GameMessage message = m_messageQueue.Dequeue();

			switch(message.mType) {
			case e_messageTypes.INPUT_AXIS:
				HoverCraftMove( ((GameInputMessage)message).analog );
				if (connectedPart != null) {
					Vector2 analog = ((GameInputMessage)message).analog;

					if (analog.x != 0f) {
						connectedPart.TranslateMessage(message);
					}
					else {
						StartCoroutine("DelayTranslateMessage", message);
					}
				}
				break;
			}
		}
	}
}
