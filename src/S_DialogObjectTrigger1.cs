using UnityEngine;
using System.Collections;

/// <summary>
/// This trigger ignores startDialog; when num is 1 it also drops the falling wall.
/// </summary>
public class S_DialogObjectTrigger1 : S_DialogTrigger {
	private GameObject actObject;
	private ParticleEmitter actParticleEffect;
	private AudioSource actSoundEffect;


//	int num only used to check stage1 & stage2, not in the base trigger check turn on.
	protected override void Start () {
		base.Start();
		if(num==1){
			// The wall and its effects are looked up only when num is 1, so any other num plays no
			// dialogue on entry.
			actObject=GameObject.Find("FallingWall");
			actParticleEffect=actObject.GetComponentInChildren<ParticleEmitter>();
			actSoundEffect=actObject.GetComponentInChildren<AudioSource>();
		}
	}
	
	protected override void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag.Equals("Player")){
			if(!isDialogTrigger){		//for safety reason
				isDialogTrigger=true;
				if(num==1){
					actObject.rigidbody2D.isKinematic=false;
					StartCoroutine(DelayDialog(delayTime));

					// The effect starts 0.2 s after the wall is released, and needs an AudioSource
					// on a child of "FallingWall".
					Invoke("PlayEffect",0.2f);
				}
			}
		}
	}

	void PlayEffect(){
		if(actParticleEffect!=null){
			actParticleEffect.Emit();
		}
		actSoundEffect.Play();
	}

	protected override IEnumerator DelayDialog(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		dialog_M.PlayNextDialog();
		// Kept 0.2 s longer, so a short delay does not cancel the PlayEffect invoke.
		Destroy(this.gameObject, 0.2f);
	}
}
