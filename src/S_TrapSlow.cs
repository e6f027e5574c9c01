using UnityEngine;

/// <summary>
/// Arming also starts the animator, so the animation stays idle until the trap is set.
/// </summary>
public class S_TrapSlow : S_Trap {

	private Animator trapAnimator;

	// Use this for initialization
	protected override void Start () {
		base.Start();
		trapAnimator = gameObject.GetComponentInChildren<Animator>();

	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	public override void SetTrap(){
		if(isSetWhenBuild){
			trapCollider.enabled = true;
			trapAnimator.enabled = true;
		}
	}
}
