using UnityEngine;

/// <summary>
/// Ground enemy that switches to spinSpeed while it has targets, combining that with any slow that
/// is active.
/// </summary>
public class S_Enemy1_Attack : S_GroundEnemy {
	
	public float spinSpeed = 2f;//1-number:  Speed.
	private bool isBeenSlow =false;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
	}
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	protected override void Update () {
		base.Update ();
	}

	/// <summary>
	/// With no targets the slow scales the walking speed. With targets it applies to spinSpeed,
	/// e.g. spinSpeed 2 and rate 0.5 give 1.
	/// </summary>
	public override void SetSpeedByRate(float rate){
		isBeenSlow = true;
		if(targets.Count == 0)
			this.speedH *= rate;
		else
			this.speedH = spinSpeed * rate;
	}

	public override void ResetSpeed(){
		this.isBeenSlow = false;
		if(targets.Count == 0)
			this.speedH = originSpeed;
		else
			this.speedH = spinSpeed;
	}

	/// <summary>
	/// Converts a slowed spin speed back to the same ratio of walk speed, e.g. speedH 1, spinSpeed
	/// 2, originSpeed 4 gives 2.
	/// </summary>
	public void ExitSpinspeed(){
		if(isBeenSlow)
			this.speedH = this.speedH / spinSpeed * originSpeed;
		else
			this.speedH = originSpeed;
	}
	#region Get Message Target Action
	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count > 0){
			GameMessage message = m_messageQueue.Dequeue();
			switch(message.mType){
			case e_messageTypes.ENEMY_TARGETIN: //Enemy Target In Or Out.
				if(!targets.Contains((Collider2D)message.data)){
					targets.Add((Collider2D)message.data);
				}
				// When slowed, the first target carries the slowed walk ratio over to spin, e.g.
				// speedH 1, originSpeed 2, spinSpeed 4 gives 2.
				if(!isBeenSlow)	this.speedH = spinSpeed;
				else if(targets.Count == 1) this.speedH = this.speedH / originSpeed * spinSpeed;
				Attack();
				break;
			case e_messageTypes.ENEMY_TARGETOUT:
				targets.Remove((Collider2D)message.data);
				if(targets.Count == 0){
					StopAttack();
					this.ExitSpinspeed();
				}
				break;
			}
			
		}
	}
	#endregion
}
