/*
 * Base for regrowing resource spots. spawnCounter counts up while spawning is not stopped, and
 * subclasses set finishSpawn when the spot is ready. A Player entering the trigger then collects 1
 * and restarts the cycle.
 */
using UnityEngine;

public class S_ResourceBase : S_GameEntity {

	public e_resourceTypes resource;
	public float spawnTime;
	public bool isDialogTrigger;
	public bool spawnWhenNoResource;

	protected float spawnCounter;
	protected S_GameManager m_gameM;
	protected S_DialogManager m_dialogM;
	protected bool stopSpawn = false; 
	protected bool finishSpawn = false;	

	public AudioClip a_resourceObtained;

	protected override void Start () {
		base.Start();
		m_gameM = S_GameManager.S;
		m_dialogM = S_DialogManager.S;
	}
	
	protected override void Update () {
		base.Update();
		if(!stopSpawn){
			spawnCounter += Time.deltaTime;
		}
	}

	protected virtual void OnTriggerEnter2D(Collider2D collider){
		if(finishSpawn && collider.gameObject.tag.Equals("Player"))
		{
			ResetVars();
			audio.PlayOneShot(a_resourceObtained);
			m_gameM.SetResourceAmount(resource, 1);
			// The dialog step fires only on the first collection, since the flag is cleared
			// afterward.
			if(isDialogTrigger){
				m_dialogM.PlayNextDialog();
				isDialogTrigger = false;
			}
		}
	}

	protected virtual void ResetVars(){
		finishSpawn = false;
		stopSpawn = false;
		spawnCounter = 0;
	}

	/// <summary>
	/// Passing true stops the counter.
	/// </summary>
	protected virtual void SetSpawn(bool isSpawn){
		stopSpawn = isSpawn;
	}
}
