/*
 * Base trap that finds its TrapTrigger child collider in Start. SetTrap enables the collider only
 * when isSetWhenBuild is set, while EnableTrigger enables it regardless.
 */
using UnityEngine;

public class S_Trap : MonoBehaviour {

	public bool isSetWhenBuild = true;
	protected Transform trapTrigger;
	protected Collider2D trapCollider;

	protected virtual void Start () {
		trapTrigger = transform.Find("TrapTrigger");
		trapCollider = trapTrigger.GetComponentInChildren<Collider2D>();
		
	}
	
	protected virtual void Update () {

	}

	public virtual void SetTrap(){
		if(isSetWhenBuild){
			trapCollider.enabled = true;
		}
	}

	public void EnableTrigger(){
		trapCollider.enabled = true;
	}
}
