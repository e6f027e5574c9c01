/*
 * Pins a GUI object to one of nine screen positions by converting a viewport point through the
 * GUICamera camera, with z 9 as the distance in front of it. It runs in edit mode too, and
 * re-anchors whenever the screen width changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class S_CameraAnchor : MonoBehaviour {
	
	[SerializeField]
	e_cameraAnchorTypes m_anchorType = e_cameraAnchorTypes.UPPER_CENTER;
	
	float anchorX;
	float anchorY;
	float anchorZ;
	
	float lastScreenWidth;
	
	void Start () {
		lastScreenWidth = Screen.width;
		anchorZ = 9f;
		SetAnchor();
	}
	
	void Update () {
		// Only width is watched, so a height-only resize keeps the old position.
		if (lastScreenWidth != Screen.width){
			lastScreenWidth = Screen.width;
			SetAnchor ();
		}
	}
	
	void SetAnchor(){
		switch (m_anchorType){
		case e_cameraAnchorTypes.UPPER_LEFT:
			anchorX = 0.02f;
			anchorY = 0.95f;
			break;
		case e_cameraAnchorTypes.UPPER_CENTER:
			anchorX = 0.5f;
			anchorY = 0.95f;
			break;
		case e_cameraAnchorTypes.UPPER_RIGHT:
			anchorX =0.93f;
			anchorY = 0.95f;
			break;
		case e_cameraAnchorTypes.MIDDLE_LEFT:
			anchorX = 0.02f;
			anchorY = 0.5f;
			break;
		case e_cameraAnchorTypes.MIDDLE_CENTER:
			anchorX = 0.5f;
			anchorY = 0.5f;
			break;
		case e_cameraAnchorTypes.MIDDLE_RIGHT:
			anchorX = 0.93f;
			anchorY = 0.5f;
			break;
		case e_cameraAnchorTypes.LOWER_LEFT:
			anchorX = 0.02f;
			anchorY = 0.1f;
			break;
		case e_cameraAnchorTypes.LOWER_CENTER:
			anchorX = 0.5f;
			anchorY = 0.1f;
			break;
		case e_cameraAnchorTypes.LOWER_RIGHT:
			anchorX = 0.93f;
			anchorY = 0.1f;
			break;
		}
		// Viewport coordinates run from 0 to 1, so UPPER_LEFT's 0.02, 0.95 sits just inside the
		// top-left corner.
		Vector3 pos = new Vector3(anchorX,anchorY,anchorZ);
		transform.position = GameObject.Find("GUICamera").camera.ViewportToWorldPoint(pos);
	}
}
