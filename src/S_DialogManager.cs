/*
 * A singleton facade that forwards dialog and instruction calls to the S_Dialog component on the
 * same GameObject. Awake publishes S so other scripts can reach it from their Start. Start
 * registers with the game manager and enables the S_Dialog.
 */
using UnityEngine;

public class S_DialogManager : MonoBehaviour {
	public static S_DialogManager S;
	
	private S_Dialog m_dialog;
	
	S_GameManager m_gameM;
	
	[HideInInspector]
	public bool isInDialog;
	
	[HideInInspector]
	public bool isDialogFinish;
	
	[HideInInspector]
	public bool isChangeDialog;
	
	public float dialogSpeed = 0.05f;
	
	// Use this for initialization
	void Awake(){
		S = this;
	}
	
	void Start () {
		m_gameM = S_GameManager.S;
		m_gameM.AssignDialogManager();
		// Every forwarding method below dereferences m_dialog, so without an S_Dialog on this
		// GameObject they throw NullReferenceException.
		m_dialog = gameObject.GetComponent<S_Dialog>();
		if (m_dialog != null){
			m_dialog.enabled = true;
		}
	}
	
	// Update is called once per frame
	
	void Update () {
	
	}
	
	public void DialogContinue(){
		m_dialog.CheckDialog();
	}
	
	public void PlayNextDialog(){
		m_dialog.PlayNextDialog();
	}
	
	public void PlayDialog(s_dialogSet dialog){
		m_dialog.PlayDialog(dialog);
	}
	
	public void FinishDialog(){
		m_dialog.FinishDialog();
	}
	
	public void ClearDialog(){
		
	}
	
	public void SetDialogNum(int num){
		// Writes straight into S_Dialog's counter. S_Level1 calls it before PlayNextDialog when
		// resuming a save point.
		m_dialog.m_currentDialogNum = num;
	}
	
	public int GetDialogNum(){
		return m_dialog.m_currentDialogNum;
	}
	
	//Instruction
	public void ShowInstructDialog(string sentence){
		m_dialog.ShowInstructDialog(sentence);
	}
	
	public void HideInstructDialog(){
		m_dialog.HideInstructDialog();
	}
	
	public void ShowInstructImage(Transform instruct){
		m_dialog.ShowInstructImage(instruct);
	}
	
	public void HideInstructImage(){
		m_dialog.HideInstructImage();
	}
}
