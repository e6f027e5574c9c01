/*
 * Base trigger for buildings the hero can push, flip or use. It drains queued messages and starts
 * or stops the hero's push animation from horizontal input. X presses and use requests go to
 * DoTrigger, and flip requests go to the parent S_Turret. m_hero is captured from the first axis
 * message and cleared when the hero trigger leaves.
 */
using UnityEngine;

public class S_BuildingTrigger : S_TriggeredObject {

	public s_BuildingDetail buildingDetail;

	protected bool isUnderControl = false;

	protected override void Start() {
		base.Start();
	}

	public override void DoTrigger() {

	}

	protected void Flip() {

		S_Turret turret = transform.parent.GetComponent<S_Turret>();
		if (turret != null) {
			turret.Flip();
		}
	}

	public override s_BuildingDetail GetBuildingDetail() {
		return buildingDetail;
	}

	public void OnTriggerExit2D(Collider2D other) {
		if (other.tag.Equals("HeroTrigger")) {
			// Zeroes the parent's velocity as the hero's collider leaves, so the building stops
			// moving with the push.
			transform.parent.rigidbody2D.velocity = Vector3.zero;
			m_hero.StopPushAnim();
			m_hero = null;
		}
	}

	protected override void HandleUpdateMessage() {
		while (m_messageQueue.Count > 0) {
			GameMessage message = m_messageQueue.Dequeue();
			
			switch(message.mType) {
			case e_messageTypes.INPUT_AXIS:
				if (m_hero == null) {
					m_hero = (S_HERO)message.sender;
				}

				if(Mathf.Abs(((GameInputMessage)message).analog.x) > .5f){
					m_hero.StartPushAnim();
				}
				else{
					// Horizontal input of 0.5 or less counts as released: the parent stops and the
					// push animation ends.
					transform.parent.rigidbody2D.velocity = Vector3.zero;
					m_hero.StopPushAnim();
				}
				break;
			case e_messageTypes.INPUT_X_DOWN:
				DoTrigger();
				break;
			case e_messageTypes.BUILDING_FLIP:
				Flip();
				break;
			case e_messageTypes.BUILDING_USE:
				// Set before DoTrigger runs; S_AimTurretTrigger clears it again when control is
				// released.
				isUnderControl = true;
				DoTrigger();
				break;
			}
		}
	}

}
