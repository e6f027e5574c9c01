/*
 * Drives a structure that rises in stages, with aegisStatus counting from 1 to 6. Each Rise hides
 * the eye markers and the screen GUI, plays the emerge animation, points the camera at a view
 * point and emits dust. AfterRise then either advances the dialog or sends HERO_CAMERAFOCUS to the
 * first player and restores the eyes and GUI at the height for the current stage. Other scripts
 * reach it through the static S, set in Start.
 */
using UnityEngine;

public class S_Aegis : S_GameEntity {
	public static S_Aegis S;
	
	/// <summary>
	/// Current stage; starts at 1 and selects the eye height in ShowEye.
	/// </summary>
	int aegisStatus = 1;
	S_GameManager m_gameM;
	S_DialogManager m_dialogM;
	S_Camera m_camera;
	GameMessage m_message;
	
	public AudioClip a_aegisFound;
	public AudioClip a_aegisRising;
	ParticleEmitter[] aegisFinalEyes = new ParticleEmitter[5];
	GameObject aegisRightEye;
	GameObject aegisLeftEye;
	bool isShowFinalEyes;
	float eyesEnergy;
	/// <summary>
	/// Original x of the right and left eye, cached in Start so hiding and showing keep each eye's
	/// column.
	/// </summary>
	float[] aegisEye = new float[2];
	ParticleEmitter aegisDust;
	GameObject[] ScreenGUI = new GameObject[2];
	GameObject aegisPoint;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		S = this;
		m_gameM = S_GameManager.S;
		m_dialogM = S_DialogManager.S;
		m_camera = S_Camera.S;
		anim = GetComponent<Animator>();
		aegisRightEye = GameObject.Find("AegisRightEye");
		aegisLeftEye = GameObject.Find("AegisLeftEye");
		aegisDust = GameObject.Find("Raising_Dust").particleEmitter;
		ScreenGUI[0] = GameObject.Find("Anchor(UpperLeft)");
		ScreenGUI[1] = GameObject.Find("Anchor(UpperCenter)");
		aegisEye[0] = aegisRightEye.transform.position.x;
		aegisEye[1] = aegisLeftEye.transform.position.x;
		aegisPoint = GameObject.Find("AegisViewPoint");
		
		Transform FinalEyes = GameObject.Find("FinalAegisEyes").transform;
		for (int i=0; i<5; i++){
			aegisFinalEyes[i] = FinalEyes.Find("AegisEye"+i).particleEmitter;
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		// Once enabled, energy grows by 0.01 per frame and is written to all five emitters until
		// it passes 0.8, about 80 frames, after which they keep their last value.
		if (isShowFinalEyes){
			eyesEnergy += 0.01f;
			if (eyesEnergy <= 0.8f){
				for (int i=0; i<5; i++){
					aegisFinalEyes[i].maxEnergy = eyesEnergy;
					aegisFinalEyes[i].minEnergy = eyesEnergy;
				}
			}
		}
	}
	
	public void Rise(){
		audio.PlayOneShot(a_aegisRising);
		HideEye();
		HideGUI();
		aegisStatus++;
		// Reaching stage 6 lifts the camera view point by 3 units, so a point at y 40 moves to y
		// 43.
		if (aegisStatus == 6) aegisPoint.transform.position = new Vector2(aegisPoint.transform.position.x, aegisPoint.transform.position.y+3);
		PlayAnimation("Emerge");
		m_camera.SetPoi(aegisPoint);
		aegisDust.Emit();
	}
	
	/// <summary>
	/// Jumps straight to stage num instead of counting up; here the stage-6 lift happens before the
	/// status changes, and the animation receives num.
	/// </summary>
	public void Rise(int num){
		if (num == 6) aegisPoint.transform.position = new Vector2(aegisPoint.transform.position.x, aegisPoint.transform.position.y+3);
		audio.PlayOneShot(a_aegisRising);
		HideEye();
		HideGUI();
		aegisStatus = num;
		PlayAnimation("Emergeto", num);
		m_camera.SetPoi(aegisPoint);
		aegisDust.Emit();
	}
	
	public void AfterRise(){
		m_message = new GameMessage();
		// Stage 4 while GetisInsameModeUnlock is false, and stage 6, only advance the dialog and
		// return, leaving the eyes and GUI hidden.
		if (aegisStatus == 4 && !m_gameM.GetisInsameModeUnlock()){
			m_dialogM.PlayNextDialog();
			return;
		}
		else if (aegisStatus == 6){
			m_dialogM.PlayNextDialog();
			return;
		}
		else m_message.mType = e_messageTypes.HERO_CAMERAFOCUS;
		m_gameM.player[0].TranslateMessage(m_message);
		ShowEye();
		ShowGUI();
	}
	
	/// <summary>
	/// Places both eyes at the stage's height, rising from 37.9 at stage 1 to 51 at stage 6, on z
	/// 0; any other stage leaves them where they are.
	/// </summary>
	public void ShowEye(){
		switch (aegisStatus){
			case 1:
				aegisRightEye.transform.position = new Vector3(aegisEye[0], 37.9f, 0);
				aegisLeftEye.transform.position = new Vector3(aegisEye[1], 37.9f, 0);
				break;
			case 2:
				aegisRightEye.transform.position = new Vector3(aegisEye[0], 40.5f, 0);
				aegisLeftEye.transform.position = new Vector3(aegisEye[1], 40.5f, 0);
				break;
			case 3:
				aegisRightEye.transform.position = new Vector3(aegisEye[0], 43.7f, 0);
				aegisLeftEye.transform.position = new Vector3(aegisEye[1], 43.7f, 0);
				break;
			case 4:
				aegisRightEye.transform.position = new Vector3(aegisEye[0], 46.3f, 0);
				aegisLeftEye.transform.position = new Vector3(aegisEye[1], 46.3f, 0);
				break;
			case 5:
				aegisRightEye.transform.position = new Vector3(aegisEye[0], 48.7f, 0);
				aegisLeftEye.transform.position = new Vector3(aegisEye[1], 48.7f, 0);
				break;
			case 6:
				aegisRightEye.transform.position = new Vector3(aegisEye[0], 51, 0);
				aegisLeftEye.transform.position = new Vector3(aegisEye[1], 51, 0);
				break;
			default:
				break;
		}
	}
	
	void ShowFirstFinalEyes(){
		
	}
	
	void ShowLastFinalEyes(){
		for (int i=0; i<4 ; i++){
		}
	}
	
	public void HideEye(){
		// Hiding keeps x and y and only pushes z to -500; ShowEye brings z back to 0.
		aegisRightEye.transform.position = new Vector3(aegisEye[0], aegisRightEye.transform.position.y, -500);
		aegisLeftEye.transform.position = new Vector3(aegisEye[1], aegisLeftEye.transform.position.y, -500);
	}
	
	public void ShowGUI(){
		for (int i=0; i<ScreenGUI.Length; i++){
			// GUI anchors are shown at local z 9 and hidden by HideGUI at local z -500, with x and
			// y unchanged.
			ScreenGUI[i].transform.localPosition = new Vector3(ScreenGUI[i].transform.localPosition.x, ScreenGUI[i].transform.localPosition.y, 9);
		}
	}
	
	public void HideGUI(){
		for (int i=0; i<ScreenGUI.Length; i++){
			ScreenGUI[i].transform.localPosition = new Vector3(ScreenGUI[i].transform.localPosition.x, ScreenGUI[i].transform.localPosition.y, -500);
		}
	}
	
	public void FoundAegis(){
		m_gameM.PlayMusic(a_aegisFound, 1f);
	}
	
	public void StartAegis(){
		aegisLeftEye.gameObject.GetComponent<ParticleRenderer>().enabled = true;
	}
	public void StopAegis(){
		aegisLeftEye.gameObject.GetComponent<ParticleRenderer>().enabled = false;
	}
}
