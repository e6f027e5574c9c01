/*
 * Lets the player operate an aiming turret. X toggles the shared hero between item control and
 * moving. Vertical stick input past half deflection steps the turret's angle through S_TurretAim.
 * Queued messages are drained each time HandleUpdateMessage runs.
 */
using UnityEngine;

public class S_AimTurretTrigger : S_BuildingTrigger {

	public S_TurretAim aimTurret;

	private bool isUsing = false;

	public override void DoTrigger() {
		if (!isUsing) {
			m_heroBart.StartControlAnim();
			m_heroBart.heroStatus = e_playerStatus.ITEM_CONTROL;
			isUsing = true;
		}
		else{
			m_heroBart.StopControlAnim();
			m_heroBart.heroStatus = e_playerStatus.MOVING;
			isUsing = false;
			isUnderControl = false;
		}
	}

	public void TurretMove(int toward) {
		aimTurret.addWeaponAngel(toward);
	}

	protected override void HandleUpdateMessage() {
		while (m_messageQueue.Count > 0) {
			GameMessage message = m_messageQueue.Dequeue();

			switch(message.mType) {
			case e_messageTypes.INPUT_AXIS:
				if (aimTurret != null) {
					float toward = ((GameInputMessage)message).analog.y;

					// Dead zone: y of 0.3 does nothing, while 0.7 calls TurretMove(1), which is
					// one 2-degree step in addWeaponAngel.
					if (toward >= .5f) {
						TurretMove(1);
					}
					else if (toward <= -.5f) {
						TurretMove(-1);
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
