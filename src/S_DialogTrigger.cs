/*
 * When a Player-tagged collider first enters while startDialog is true, asks DialogManager to play
 * its next entry, at once or after delayTime seconds. It then destroys its GameObject, and
 * isDialogTrigger blocks repeats before that.
 */
using UnityEngine;
using System.Collections;

public class S_DialogTrigger : MonoBehaviour {

	public int num=0;
	public float delayTime=0;

	protected bool isDialogTrigger=false;
	public bool startDialog=true;
	protected S_DialogManager dialog_M;


	protected virtual void Start () {
		dialog_M=GameObject.Find("DialogManager").GetComponent<S_DialogManager>();
	}

	protected virtual void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag.Equals("Player") && startDialog){
			if(!isDialogTrigger){		//for safety reason
				isDialogTrigger=true;
				if(delayTime!=0f){
					StartCoroutine(DelayDialog(delayTime));
				}else{
					dialog_M.PlayNextDialog();
					Destroy(this.gameObject);
				}
			}
		}
	}

	protected virtual IEnumerator DelayDialog(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		dialog_M.PlayNextDialog();
		Destroy(this.gameObject);
	}

}
