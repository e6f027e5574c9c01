/*
 * Game camera with three FixedUpdate modes: easing toward the point of interest, a timed move
 * toward a zoom target, and a move back to the starting point. Update separately runs a decaying
 * screen shake around m_originalPos, which both shake and zoom overwrite when they start. The end
 * of a shake or of a zoom return can call PlayNextDialog once. S is set in Awake so other scripts'
 * Start can read it.
 */
using UnityEngine;

public class S_Camera : MonoBehaviour {

	public static S_Camera S;
	
	protected S_GameManager m_gameM;
	protected S_DialogManager m_dialogM;
	public GameObject poi;
	public Vector3 camOffset;
	public float camEasing = 0.1f;
	public float maxCameraHeight;
	public float minCameraHeight;

	protected Vector3 m_originalPos;
	protected Vector3 m_targetPos;
	protected float m_journeyLength;
	protected float m_zoomInTime;
	protected bool m_isShaking;
	protected bool m_reverse;
	protected float m_shakeIntensity;
	protected float m_shakeDecay;
	protected float m_startTime;
	public float speed = 15;
	protected bool m_followPlayer = true;
	protected bool isZoominRevert = true;
	protected bool isResetPoi;
	protected int m_zoonInNum;
	protected bool isTriggerAfterAction;
	public bool isPoiLocked;

	protected virtual void Awake() {
		S = this;
	}
	
	protected virtual void Start () {
		m_isShaking = false;
		m_gameM = S_GameManager.S;
		m_gameM.AssignCamera();
		m_dialogM = S_DialogManager.S;
	}
	
	protected virtual void Update () {
		// Each frame the shake offsets the camera by a random point in the unit sphere scaled by
		// intensity; starting at 1.0 and losing 0.02 per frame, it lasts 50 frames.
		if (m_shakeIntensity > 0){
			Vector3 shakedistance = Random.insideUnitSphere * m_shakeIntensity;
			transform.position = new Vector3(m_originalPos.x + shakedistance.x, m_originalPos.y + shakedistance.y, m_originalPos.z);
			m_shakeIntensity -= m_shakeDecay;
		}
		else if(m_isShaking){
			if(isTriggerAfterAction){
				m_dialogM.PlayNextDialog();
				isTriggerAfterAction = false;
			}
			m_isShaking = false;
		}
	}
	
	protected virtual void FixedUpdate () {
		// Step 1: Follow player
		if (m_followPlayer){
			Vector3 playerPos = poi.transform.position;
			playerPos += camOffset;
			Vector3 camPos = transform.position;
			// Exponential easing: with camEasing 0.1, camera x 0 and target x 10, one step moves
			// to 1 and the next to 1.9.
			camPos.x = (1 - camEasing) * camPos.x + camEasing * playerPos.x;
			camPos.y = (1 - camEasing) * camPos.y + camEasing * playerPos.y;
			if (camPos.y > maxCameraHeight) camPos.y = maxCameraHeight;
			if (camPos.y < minCameraHeight) camPos.y = minCameraHeight;
			transform.position = camPos;
		}
		// Step 2: Base to building tween
		else if (!m_reverse){
			// The fraction grows by speed over journey length each second, and Lerp clamps it at
			// 1, so the camera holds on the target until the fraction reaches m_zoomInTime.
			// Example: length 30, speed 15 and zoomInTime 1.5 give 2 s of travel, a 1 s hold, then
			// the return.
			float distCovered = (Time.time - m_startTime) * speed;
			float fracJourney = distCovered / m_journeyLength;
			transform.position = Vector3.Lerp (m_originalPos, m_targetPos, fracJourney);
			if (fracJourney >= m_zoomInTime){
				m_startTime = Time.time;
				m_reverse = true;
			}
			// A zoom started without revert goes back to following once the fraction reaches 1.
			if (!isZoominRevert){
				if (fracJourney >= 1){
					m_followPlayer = true;
					isZoominRevert = true;
				}
			}
		}
		// Step 3: Building to base tween
		else if (m_reverse){
			float distCovered = (Time.time - m_startTime) * speed;
			float fracJourney = distCovered / m_journeyLength;
			transform.position = Vector3.Lerp (m_targetPos, m_originalPos, fracJourney);
			// The return also takes journey length over speed seconds, then following resumes.
			if (fracJourney >= 1){
				m_followPlayer = true;
				if(isTriggerAfterAction){
					m_dialogM.PlayNextDialog();
					isTriggerAfterAction = false;
				}
			}
		}
	}
	
	public void DoShake(){
		m_originalPos = transform.position;
		m_shakeIntensity = 1.0f;
		m_shakeDecay = 0.02f;
		m_isShaking = true;
	}
	
	public void DoShake(bool DialogTrigger){
		isTriggerAfterAction = DialogTrigger;
		m_originalPos = transform.position;
		m_shakeIntensity = 1.0f;
		m_shakeDecay = 0.02f;
		m_isShaking = true;
	}
	
	public void ZoomInTarget(Transform target, float zoomInTime){
		m_reverse = false;
		m_followPlayer = false;
		m_startTime = Time.time;
		m_originalPos = transform.position;
		// Keeps the main camera's z so only x and y move.
		m_targetPos = new Vector3(target.position.x, target.position.y, Camera.main.transform.position.z);
		m_zoomInTime = zoomInTime;
		m_journeyLength = Vector3.Distance(m_originalPos, m_targetPos);
	}
	
	public void ZoomInTarget(Transform target, float zoomInTime, bool DialogTrigger){
		ZoomInTarget(target, zoomInTime);
		if (DialogTrigger){
			isTriggerAfterAction = true;
		}
	}
	
	public void ZoomInTargetWithoutRevert(Transform target, float zoomInTime){
		ZoomInTarget(target, zoomInTime);
		isZoominRevert = false;
	}
	
	public void SetPoi(GameObject focusPoint){
		// While isPoiLocked is set, focus requests are ignored.
		if (!isPoiLocked) {
			poi = focusPoint;
		}
	}
	
	public GameObject GetPoi(){
		return poi;
	}
	
	public virtual void ResetPoi(){
		
	}
	
	public bool CheckisFollowingPlayer(){
		return m_followPlayer;
	}
}
