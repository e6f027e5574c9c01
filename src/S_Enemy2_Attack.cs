using UnityEngine;

/// <summary>
/// Enemy that attacks whatever its view field reports and only records that it is attacking.
/// </summary>
public class S_Enemy2_Attack : S_Enemy {
	
	public AudioClip	s_playerDamaged;
	public AudioClip	s_baseDamaged;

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

	protected override void Attack(){
		base.Attack ();
		isAttacking = true;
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
				Attack();
				break;
			case e_messageTypes.ENEMY_TARGETOUT:
				targets.Remove((Collider2D)message.data);
				// The attack animation stops only when the last target has left, not when any
				// single one leaves.
				if(targets.Count == 0){
					StopAttack();
				}
				break;
			}
			
		}
	}
	#endregion
}
