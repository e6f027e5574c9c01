/*
 * One-shot interaction point. When a collider tagged HeroTrigger enters, it registers itself with
 * the hero and shows the Instruct6 hint; leaving clears both. An INPUT_X_DOWN message in its queue
 * fires DoTrigger, which advances the dialog, starts the hero's build animation and deactivates
 * this object.
 */
using UnityEngine;

public class S_AegisTrigger : S_TriggeredObject {

	S_DialogManager m_dialogM;
	Transform instruction;
	
	bool isAegisTrigger;
	
	protected override void Start (){
		base.Start();
		m_dialogM = S_DialogManager.S;
		instruction = GameObject.Find("Instruct6").transform;
	}
	
	public override void DoTrigger(){
		// The flag makes repeat calls, such as two queued presses, do nothing.
		if (!isAegisTrigger){
			isAegisTrigger = true;
			m_dialogM.HideInstructImage();
			m_dialogM.PlayNextDialog();
			m_heroBart.StartBuildAnim();
			gameObject.SetActive(false);
		}
	}
	
	protected void OnTriggerEnter2D(Collider2D other) {
		if (other.tag.Equals("HeroTrigger")){
			m_heroBart.SetTriggerObject(gameObject.GetComponent <S_AegisTrigger>());
			m_dialogM.ShowInstructImage(instruction);
		}
	}
	
	protected void OnTriggerExit2D(Collider2D other) {
		if (other.tag.Equals("HeroTrigger")){
			m_heroBart.SetTriggerObject(null);
			m_dialogM.HideInstructImage();
		}
	}
	
	public override void heroTriggerExit(){
		m_dialogM.HideInstructImage();
	}
	
	protected override void HandleUpdateMessage(){
		while (m_messageQueue.Count > 0){
			GameMessage receivedMessage = m_messageQueue.Dequeue();
			switch (receivedMessage.mType){
			case e_messageTypes.INPUT_X_DOWN:
				DoTrigger();
				break;
			}
		}
	}
}
