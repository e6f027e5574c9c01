/*
 * Runs the base camera's fixed update only while its Camera is enabled, and turns itself off once
 * it is back at its parent.
 */
using UnityEngine;

public class S_SubCamera : S_Camera {
	Vector3 originPosition;
	Transform cameraParent;

	/// <summary>
	/// Left empty so the base Awake does not run.
	/// </summary>
	protected override void Awake () {

	}

	protected override void Start () {
		m_isShaking = false;
		originPosition = transform.localPosition;
		cameraParent = transform.parent;
		
		
		m_gameM = S_GameManager.S;
		m_dialogM = S_DialogManager.S;
	}
	
	protected override void Update () {
		base.Update ();
	}
	
	protected override void FixedUpdate () {
		if (gameObject.GetComponent<Camera>().enabled) {
			base.FixedUpdate();

			if (isResetPoi) {
				CheckCameraPosition();
			}
		}
    }

	// 看鏡子是否回到原來位置
	void CheckCameraPosition() {
		// Vector2.Distance ignores z, so only the x and y gap to the parent stored at Start
		// counts; within 0.5 the camera is disabled and reattached at local zero.
		if (Vector2.Distance(cameraParent.transform.position, transform.position) < 0.5f) {
			Debug.Log("Reset Position");
			gameObject.GetComponent<Camera>().enabled = false;
			isResetPoi = false;
			camEasing = 1;
			transform.parent = cameraParent;
			transform.localPosition = Vector3.zero;
		}
	}

	public override void ResetPoi() {
		camEasing = 0.3f;
		transform.parent = cameraParent;
		transform.localPosition = Vector3.zero;
	}
}
