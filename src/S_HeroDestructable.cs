/*
 * Handles damage for a hero: touching an Enemy-tagged object deals damage, shows a side alert and
 * sends HERO_GETDAMAGE with a knockback force to the hero through m_gameM.
 */
using UnityEngine;

public class S_HeroDestructable : S_DestructableEntity
{
	protected S_HERO thisHero;
	/// <summary>
	/// Blocks further hits until ResetVars runs, 0.2 s after a hit or after beInvincible's time.
	/// </summary>
	bool isGetHit;
	Transform rightDanger;
	Transform leftDanger;

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		thisHero=GetComponent<S_HERO>();

		rightDanger=GameObject.Find("RightDanger").transform;
		leftDanger=GameObject.Find("LeftDanger").transform;
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(!enabled)
			return;
		
		GameObject obj = coll.gameObject;
		// Sound, alert and reset timer run even when the enemy has no S_Destructable; damage
		// follows only when it has one.
		if(obj.tag.Equals("Enemy") && !isGetHit)
		{
			isGetHit=true;
			//play sound
			audio.PlayOneShot(a_hitSound);
			ShowHurtAlert();
			Invoke("ResetVars",0.2f);

			S_Destructable attacker = obj.GetComponent<S_Destructable>();
			if(attacker==null)
				return;

			dmgTaken=CalculateDMG(attacker);
			
			TakeDamage(dmgTaken);
			
			//send message to hero
			impactDate.damage=dmgTaken;
			impactDate.damageType=attacker.getDamageEffect();

			// Knockback points away from the enemy: an enemy at or right of the hero gives
			// (-10,0).
			if(coll.transform.position.x>=transform.position.x)
			{
				impactDate.force = new Vector2(-10,0);
			}
			else
			{
				impactDate.force = new Vector2(10,0);
			}

			GameMessage message = new GameMessage();
			message.mType=e_messageTypes.HERO_GETDAMAGE;
			message.destination=thisHero;
			message.data=impactDate;
			
			m_gameM.TranslateMessage(message);
		}
	}

	public void beInvincible(float time)
	{
		isGetHit=true;
		Invoke("ResetVars",time);
	}

	void ResetVars()
	{
		isGetHit=false;
		HideHurtAlert();
	}

	void ShowHurtAlert()
	{
		// The alert on the hero's side of the camera's point of interest is shown; none appears
		// when both share the same x.
		if(transform.position.x<m_camera.GetPoi().transform.position.x)
		{
			leftDanger.localPosition=Vector3.zero;
		}
		else if(transform.position.x>m_camera.GetPoi().transform.position.x)
		{
			rightDanger.localPosition=Vector3.zero;
		}


	}

	void HideHurtAlert()
	{
		leftDanger.localPosition=new Vector3(0,0,-10);
		rightDanger.localPosition=new Vector3(0,0,-10);
	}

}
