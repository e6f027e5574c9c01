/*
 * Runs a scripted dialog sequence in a Unity scene. Entries are read in order from dialogList, and
 * each one appears as an instruction text or image, a fading tutorial sprite, or a hero speech box
 * typed out one letter at a time. Boxes are hidden by moving them to z = -1000 and shown again by
 * moving them back to z = 0. The shared flag m_dialogM.isDialogFinish is set by TypeText,
 * ShowTutor and CheckDialog and read by CheckDialog, which then closes the dialog, plays the next
 * entry, or hands the entry's action number to CheckAction. Start must run before any play call,
 * because it finds the managers and scene objects.
 */
using UnityEngine;
using System.Collections;

public class S_Dialog : MonoBehaviour {

	protected S_GameManager m_gameM;
	protected S_DialogManager m_dialogM;
	protected S_EnemyLevelManager m_enemyLevelM;
	protected S_Camera m_camera;

	private GameMessage m_message;

	protected ArrayList dialogList = new ArrayList();
	protected int[] savepointDialg;
	protected int m_currentActionNum;
	protected string m_dialogString;
	protected float m_typeSpeed;
	public int m_currentDialogNum;

	protected GameObject m_lastDialog;
	protected GameObject m_instructDialog;
	protected GameObject m_instructImage;
	protected GameObject m_tutorDialog;
	protected Transform tutorPosition;
	protected GameObject m_heroBartDialog;
	protected GameObject m_heroCluDialog;
	protected Transform m_outScreenPoint;

	protected s_dialogSet dialog = new s_dialogSet();

	protected bool 	startCheckAction;
	protected float dialogTimer;
	protected bool 	isTimerOn;
	protected bool  isHodorModeUnlock;

	// Use this for initialization
	protected virtual void Start () {

		m_gameM = S_GameManager.S;
		m_dialogM = S_DialogManager.S;
		m_camera = S_Camera.S;
		m_enemyLevelM = S_EnemyLevelManager.S;

		m_instructDialog = GameObject.Find("InstructDialog");
		m_instructImage = GameObject.Find("InstructImage");
		m_tutorDialog = GameObject.Find("TutorDialog");
		m_heroBartDialog = GameObject.Find("BartDialogBox");        
		m_heroCluDialog = GameObject.Find("CluDialogBox");
		m_outScreenPoint = GameObject.Find("OutScreenPoint").transform;
		tutorPosition = GameObject.Find("Anchor(MiddleCenter)").transform;

		// Index of the entry being shown. Starting at -1 means the first PlayNextDialog call reads
		// dialogList[0].
		m_currentDialogNum = -1;

	}

	// Update is called once per frame
	protected virtual void Update () {

	}

	/// <summary>
	/// If the entry has finished, the flag is cleared and the action number picks the next step: 0
	/// closes, 1 advances, and any other value goes to CheckAction. If a hero box is still typing,
	/// the full text is shown and the entry is marked finished, so the next call advances.
	/// </summary>
	public void CheckDialog () {

		if (m_dialogM.isDialogFinish == true) {

			m_dialogM.isDialogFinish = false;

			if (m_currentActionNum == 0)
				FinishDialog ();
			else if (m_currentActionNum == 1)
				PlayNextDialog ();
			else
				CheckAction (m_currentActionNum);

		} else if (m_dialogM.isDialogFinish == false && (m_lastDialog == m_heroBartDialog || m_lastDialog == m_heroCluDialog)) {

			// A mismatch between the shown text and the full string means TypeText is still
			// partway through.
			if (m_lastDialog.GetComponentInChildren<TextMesh> ().text != m_dialogString) {

				// Stopping by name matches the string-based StartCoroutine calls in PlayDialog.
				StopCoroutine ("TypeText");
				m_lastDialog.GetComponentInChildren<TextMesh> ().text = m_dialogString;
				m_dialogM.isDialogFinish = true;

			}

		}

	}

	public void PlayNextDialog () {

		m_currentDialogNum++;

		dialog = (s_dialogSet)dialogList[m_currentDialogNum];

		PlayDialog (dialog);

	}

	public void PlayDialog (s_dialogSet dialog) {

		if (m_lastDialog != null)
			HideDialog (m_lastDialog);

		// Each entry gets a new message, so fields set for an earlier entry do not carry over.
		m_message = new GameMessage ();

		m_dialogString = dialog.dialogText;
		m_currentActionNum = dialog.actionNum;

		switch (dialog.hero) {

		case e_heroTypes.NONE:                

			switch (dialog.dialogType) {

			case e_dialogTypes.INSTRUCT_TEXT:

				// Hides the previous box and sends HERO_OUTDIALOG, so heroes leave the dialog
				// state while instructions are shown.
				FinishDialog ();

				m_lastDialog = m_instructDialog;

				m_dialogM.isDialogFinish = true;

				// This runs the entry's action at once, so instruction text never waits for input.
				// The text is written after CheckDialog returns, unless the action already played
				// another entry.
				int dialogNum = m_currentDialogNum;
				CheckDialog ();                

				if (m_currentDialogNum == dialogNum) {
					m_instructDialog.GetComponentInChildren<TextMesh> ().text = m_dialogString;
					ShowDialog (m_instructDialog);
				}

				break;

			case e_dialogTypes.INSTRUCT_IMAGE:

				FinishDialog ();

				m_lastDialog = m_instructImage;

				m_dialogM.isDialogFinish = true;

				CheckDialog ();

				// dialog.data must hold a GameObject. Its transform is parented under the
				// instruction image so it moves with that box until HideDialog sends it to
				// m_outScreenPoint.
				Transform instrucionImage = ((GameObject)dialog.data).transform;
				instrucionImage.parent = m_instructImage.transform;
				instrucionImage.localPosition = Vector3.zero;

				ShowDialog (m_instructImage);
				break;

			case e_dialogTypes.TUTOR_IMAGE:
				
				// Instantiates a copy of the prefab in dialog.data, replacing the scene's
				// TutorDialog reference. HideDialog later destroys this copy and looks up
				// TutorDialog again.
				m_tutorDialog = Instantiate((GameObject)dialog.data) as GameObject;
				m_tutorDialog.transform.parent = tutorPosition;
				m_tutorDialog.transform.localPosition = Vector3.zero;
				StartCoroutine (ShowTutor (m_tutorDialog.GetComponent<SpriteRenderer>()));

				m_lastDialog = m_tutorDialog;
				
				m_message.mType = e_messageTypes.HERO_INDIALOG;
				m_message.destination = null;
				// The entry's facing direction goes to the game manager with the in-dialog
				// message.
				m_message.data = dialog.facingDirection;
				m_gameM.TranslateMessage (m_message);


				ShowDialog (m_tutorDialog);
				break;

			}

			break;

		case e_heroTypes.BART:

			// Random.Range(0, 3) on ints returns 0, 1 or 2, which picks one of three replacement
			// lines for Bart.
			if (isHodorModeUnlock) {
				var rndHodorNum = Random.Range (0, 3);
				if (rndHodorNum == 0) 
					m_dialogString = "Hodor!!";
				else if (rndHodorNum == 1)
					m_dialogString = "Hodor? Hodor~ Hodor.";
				else
					m_dialogString = "Hodor, Hodor. Hodor\nHodor~~";

			}

			m_lastDialog = m_heroBartDialog;

			// The text is cleared first because TypeText appends to it.
			m_heroBartDialog.GetComponentInChildren<TextMesh> ().text = string.Empty;

			StartCoroutine ("TypeText", m_heroBartDialog);

			m_message.mType = e_messageTypes.HERO_INDIALOG;
			m_message.destination = S_HeroBart.S;
			m_message.data = dialog.facingDirection;
			m_gameM.TranslateMessage (m_message);

			// The box is mirrored to match the direction the hero faces.
			ShowDialog (m_heroBartDialog, S_HeroBart.S.facingRight);
			break;

		case e_heroTypes.CLU:

			m_lastDialog = m_heroCluDialog;

			m_heroCluDialog.GetComponentInChildren<TextMesh> ().text = string.Empty;

			StartCoroutine ("TypeText", m_heroCluDialog);

			m_message.mType = e_messageTypes.HERO_INDIALOG;
			m_message.destination = S_HeroClu.S;
			m_message.data = dialog.facingDirection;
			m_gameM.TranslateMessage (m_message);

			ShowDialog (m_heroCluDialog, S_HeroClu.S.facingRight);
			break;

		default:
			break;


		}

	}

	public void ShowInstructDialog (string sentence) {

		m_instructDialog.GetComponentInChildren<TextMesh> ().text = sentence;
		ShowDialog (m_instructDialog);

	}

	public void HideInstructDialog () {

		HideDialog (m_instructDialog);

	}

	public void ShowInstructImage (Transform instruct) {

		instruct.parent = m_instructImage.transform;
		instruct.localPosition = Vector3.zero;
		ShowDialog (m_instructImage);

	}

	public void HideInstructImage () {

		HideDialog (m_instructImage);

	}

	public void FinishDialog () {

		if (m_lastDialog != null)
			HideDialog (m_lastDialog);

		m_message = new GameMessage ();
		m_message.mType = e_messageTypes.HERO_OUTDIALOG;
		m_gameM.TranslateMessage (m_message);

	}

	/// <summary>
	/// Moves the box to z = 0 and flips the sign of localScale.x to match the facing. For example,
	/// facing left with scale.x = 1 gives -1, while a scale that is already negative is left as it
	/// is.
	/// </summary>
	void ShowDialog (GameObject selectedDialog, bool isFactingRight) {

		selectedDialog.transform.localPosition = new Vector3 (selectedDialog.transform.localPosition.x, selectedDialog.transform.localPosition.y, 0);

		if (!isFactingRight) {
			if (selectedDialog.transform.localScale.x > 0) {

				Vector3 theScale = selectedDialog.transform.localScale;
				theScale.x *= -1;
				selectedDialog.transform.localScale = theScale;
			}
		} else if (isFactingRight) {
			if (selectedDialog.transform.localScale.x < 0) {

				Vector3 theScale = selectedDialog.transform.localScale;
				theScale.x *= -1;
				selectedDialog.transform.localScale = theScale;
			}
		}

	}

	void ShowDialog (GameObject selectedDialog) {

		if (selectedDialog == m_tutorDialog) {
			// The tutor sprite starts transparent so the ShowTutor fade begins from clear.
			m_tutorDialog.GetComponent<SpriteRenderer>().color = Color.clear;
			selectedDialog.transform.localPosition = new Vector3 (selectedDialog.transform.localPosition.x, selectedDialog.transform.localPosition.y, 0);
		} else {
			selectedDialog.transform.localPosition = new Vector3 (selectedDialog.transform.localPosition.x, selectedDialog.transform.localPosition.y, 0);  
		}

	}

	void HideDialog (GameObject selectedDialog) {

		// The tutor copy is destroyed, instruction images are moved off-screen, and any other box
		// is pushed to z = -1000.
		if (selectedDialog == m_tutorDialog) {
			Destroy (selectedDialog);
			m_tutorDialog = GameObject.Find ("TutorDialog");
			// Restores the time scale that ShowTutor set to 0.
			Time.timeScale = 1;
		} else if (selectedDialog == m_instructImage) {
			foreach (Transform child in m_instructImage.transform) {
				// Children are moved under m_outScreenPoint rather than destroyed.
				child.parent = m_outScreenPoint;
				child.localPosition = Vector3.zero;
			}
		} else {
			selectedDialog.transform.localPosition = new Vector3 (selectedDialog.transform.localPosition.x, selectedDialog.transform.localPosition.y, -1000);
		}

	}

	protected void CloseDialgTimer () {

		isTimerOn = false;
		dialogTimer = 0;

	}

	/// <summary>
	/// Subclasses handle action numbers other than 0 and 1 here. The base version does nothing.
	/// </summary>
	protected virtual void CheckAction (int n) {
		
	}

	/// <summary>
	/// Appends one character every dialogSpeed seconds. Once isDialogFinish is set, for example by
	/// CheckDialog, the remaining letters are skipped without waiting and the flag is set to true
	/// at the end.
	/// </summary>
	IEnumerator TypeText (GameObject dialogObj) {		

		// The speed is read once, when typing starts.
		m_typeSpeed = m_dialogM.dialogSpeed;
		foreach (char letter in m_dialogString.ToCharArray()) {

			if (m_dialogM.isDialogFinish == false) {
				dialogObj.GetComponentInChildren<TextMesh> ().text += letter;
				yield return new WaitForSeconds (m_typeSpeed);
			}
		}
		m_dialogM.isDialogFinish = true;

	}

	IEnumerator ShowTutor (SpriteRenderer tutorRender) {

		// Alpha rises in steps of 0.1 every 0.1 seconds, for about one second in total.
		for (float i = 0; i < 1.0f; i += 0.1f) {
			tutorRender.color = Color.Lerp(Color.clear, Color.white, i);
			yield return new WaitForSeconds (0.1f);
		}

		m_dialogM.isDialogFinish = true;

		// WaitForSeconds uses scaled time, so the pause comes only after the fade. The game stays
		// paused until HideDialog sets the time scale back to 1.
		Time.timeScale = 0f;

	}


}
