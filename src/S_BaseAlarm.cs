/*
 * Shows a danger sign while enemies are inside this trigger and the camera is on the far side of
 * the base. A right-side alarm shows RightDanger while camera x is left of the base; a left-side
 * alarm works the other way. Update hides the sign once the camera crosses the base or the enemy
 * list empties, and shows it again while enemies remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class S_BaseAlarm : MonoBehaviour {
	S_Camera m_camera;
	float m_baseX;
	public List<Collider2D> enemies = new List<Collider2D>();
	public bool RightSide;
	public bool isAlarmStart;
	Transform rightDangerSign;
	Transform leftDangerSign;
	
	void Start () {
		m_camera = S_Camera.S;
		m_baseX = GameObject.Find("Base").transform.position.x;
		rightDangerSign = GameObject.Find("RightDanger").transform;
		leftDangerSign = GameObject.Find("LeftDanger").transform;
	}
	
	void Update () {
		// Example, right side with the base at x 0: an enemy enters with the camera at -5 and the
		// sign shows; moving the camera to 2 hides it, and returning to -1 shows it again.
		if (isAlarmStart){
			if (RightSide){
				if (m_camera.transform.position.x >= m_baseX) HideAlert(rightDangerSign);
				else if (enemies.Count == 0) HideAlert(rightDangerSign);
			}
			else {
				if (m_camera.transform.position.x <= m_baseX) HideAlert(leftDangerSign);
				else if (enemies.Count == 0) HideAlert(leftDangerSign);
			}
		}
		else {
			if (enemies.Count != 0){
				if (RightSide){
					if (m_camera.transform.position.x < m_baseX) ShowAlert(rightDangerSign);
				}
				if (!RightSide){
					if (m_camera.transform.position.x > m_baseX) ShowAlert(leftDangerSign);
				}
			}
		}
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag.Equals("Enemy")){
			enemies.Add (other);
			if (!isAlarmStart){
				if (RightSide){
					if (m_camera.transform.position.x < m_baseX) ShowAlert(rightDangerSign);
				}
				if (!RightSide){
					if (m_camera.transform.position.x > m_baseX) ShowAlert(leftDangerSign);
				}
			}
		}
	}
	
	private void OnTriggerExit2D(Collider2D other) {
		enemies.Remove (other);
		if (enemies.Count == 0) {
			if (RightSide) HideAlert(rightDangerSign);
			else HideAlert(leftDangerSign);
		}
	}
	
	void ShowAlert(Transform alert){
		alert.localPosition = Vector3.zero;
		isAlarmStart = true;
	}
	
	void HideAlert(Transform alert){
		alert.localPosition = new Vector3(0, 0, -10);
		isAlarmStart = false;
	}
}
