/*
 * Drives a melee hero on top of S_HERO: ExecuteAction plays the Action animation, Attack spawns a
 * short-lived hit object on the hero, and FinishAttack returns it to MOVING. In the air, holding
 * down spawns a down-attack weapon below the hero, and AttackBounce launches it upward on the
 * Penetrate layer. HandleUpdateMessage drains queued input and game messages and routes them by
 * heroStatus, passing some presses to the current trigger object.
 */
using UnityEngine;

public class S_HeroSK : S_HERO {
	public static S_HeroSK S;

	public GameObject Projectile_SK;

	public GameObject SK_DownAttackWeapon;
	/// <summary>
	/// While this is non-null no new down attack starts; a destroyed Unity object compares equal to
	/// null.
	/// </summary>
	GameObject initdownAttackWeapon;

	public bool isAttack;
	void Awake()
	{
		S=this;
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();

		// In battle with auto action, ExecuteAction runs each frame the hero is MOVING; a grounded
		// attack switches to ACTION, which stops repeats until FinishAttack sets MOVING again.
		if(isAutoAction)
		{
			if(m_enemyLevelM.GetBattleStatus())
			{	
				if(heroStatus==e_playerStatus.MOVING)
				{
					ExecuteAction();
				}
			}
		}
	}

	public override void ExecuteAction()
	{
		// A grounded attack while not attacking stops the hero and enters ACTION; otherwise only
		// the animation replays.
		if(!isAttack && grounded==true)
		{
			heroStatus=e_playerStatus.ACTION;
			StopHeroMovement();
			PlayAnimation("Action");
			isAttack=true;
		}
		else
		{
			PlayAnimation("Action");
			isAttack=true;
		}
	}

	//AnimationEvent
	public void Attack()
	{
		// Both directions play the same clip; facing left mirrors the clone by negating its x
		// scale. Parenting makes it follow the hero until it is destroyed after 0.4 s, when
		// FinishAttack also runs.
		GameObject clone;
		if(facingRight==true)
		{
			clone=Instantiate(Projectile_SK,transform.position,Quaternion.identity) as GameObject;
			clone.GetComponent<Animation>().Play("SK_MeleeRight");
		}
		else
		{
			clone=Instantiate(Projectile_SK,transform.position,Quaternion.identity) as GameObject;
			clone.GetComponent<Animation>().Play("SK_MeleeRight");
			//scale xAxis to -1 reverse attack trigger
			clone.transform.localScale=new Vector3(-clone.transform.localScale.x,clone.transform.localScale.y,clone.transform.localScale.z);
		}
		clone.transform.parent=transform;

		Invoke("FinishAttack",0.4f);

		Destroy(clone,0.4f);

	}

	//AnimationEvent
	protected void FinishAttack()
	{
		// During dialog only the trigger and attack flag are cleared, so the dialog state is kept.
		if(heroStatus!=e_playerStatus.IN_DIALOG)
		{
			anim.ResetTrigger("Action");
	
			heroStatus=e_playerStatus.MOVING;
			isAttack=false;
			isHeroMovementStop=false;
		}
		else
		{
			anim.ResetTrigger("Action");
			isAttack=false;
		}
	}

	public void AttackBounce()
	{
		audio.PlayOneShot(a_jump);

		// Sets upward velocity to speedJump; the switch to the Penetrate layer and the foot script
		// call happen only if the hero isn't already on that layer.
		Vector2 velocity=rigidbody2D.velocity;
		anim.SetBool("Ground", false);	
		isJump=true;
		velocity.y=speedJump;

		//jump
		if( this.gameObject.layer!=LayerMask.NameToLayer("Penetrate"))
		{
			this.gameObject.layer=LayerMask.NameToLayer("Penetrate");
			heroFootScript.TriggerFoot();
		}

		rigidbody2D.velocity=velocity;
	}

	public void FinishDownAttack()
	{
		PlayAnimation("DownAttack",false);
	}

	protected override void HandleUpdateMessage()
	{
		while(m_messageQueue.Count>0)
		{
			GameMessage message=m_messageQueue.Dequeue();

			if(!isActive)
				continue;

			switch(message.mType)
			{

			case e_messageTypes.INPUT_AXIS:
			
				if(isAutoAction==true)
					isAutoAction=false;
			
				if(heroStatus==e_playerStatus.MOVING)
				{
					// After horizontal movement, a down attack starts when stick y is at most
					// -0.3, the hero is airborne, no down weapon exists and vertical velocity is
					// below 0.5; the weapon spawns 0.6 below and follows the hero.
					CheckMovement(((GameInputMessage)message).analog.x);

					//attack bounce
					if(((GameInputMessage)message).analog.y<=-0.3f && initdownAttackWeapon==null && grounded==false)
					{
						if(rigidbody2D.velocity.y<0.5f)
						{
							PlayAnimation("DownAttack",true);
							//only atk when hero in sky
							initdownAttackWeapon=Instantiate(SK_DownAttackWeapon,transform.position-new Vector3(0f,0.6f,0f),Quaternion.identity) as GameObject;
							initdownAttackWeapon.transform.parent=transform;
						}

					}
				}
				else if(heroStatus==e_playerStatus.ITEM_MENU)
					ItemMenuMove(((GameInputMessage)message).analog);
				else if(heroStatus==e_playerStatus.ITEM_MOVE)
					ItemMove(((GameInputMessage)message).analog);
				else if(heroStatus==e_playerStatus.ITEM_CONTROL)
				{
					// In ITEM_CONTROL stick input goes straight to the trigger object, with no
					// null check and no sender set.
					m_triggerObject.TranslateMessage(message);
				}
				
				break;
			///////////////////////////////////////////
			

			case e_messageTypes.INPUT_X_DOWN:
			//action "attack"

				if(m_triggerObject!=null && (heroStatus==e_playerStatus.MOVING || heroStatus==e_playerStatus.ITEM_CONTROL))
				{
					message.sender=this;
					m_triggerObject.TranslateMessage(message);
				}
				else if(actionControll)
				{
					// Without a trigger object, or outside MOVING and ITEM_CONTROL, X attacks only
					// while MOVING and actionControll is set.
					if (heroStatus == e_playerStatus.MOVING)
					{
						ExecuteAction();
					}
				}

				break;
			//////////////////////////////////////////
			case e_messageTypes.INPUT_X_PRESS:
				//trigger
				
				if(m_triggerObject!=null)
				{
					if(heroStatus!=e_playerStatus.ITEM_MENU)
					{
						message.sender=this;
						m_triggerObject.TranslateMessage(message);
					}
				}
				
				break;
				//////////////////////////////////////////
			case e_messageTypes.INPUT_X_UP:
				//trigger
				
				if(m_triggerObject!=null)
				{
					if(heroStatus!=e_playerStatus.ITEM_MENU)
					{
						message.sender=this;
						m_triggerObject.TranslateMessage(message);
					}
				}
				
				break;
			///////////////////////////////////////////
			case e_messageTypes.INPUT_A_DOWN:
			//jump

				if (heroStatus == e_playerStatus.MOVING)
				{
					if(m_gameM.characterJumpControll)
						CheckJump();
				}
				else if(heroStatus==e_playerStatus.IN_DIALOG)
				{
					DialogContinue();
				}
				else if(heroStatus==e_playerStatus.ITEM_MENU)
					SetItem();
				else if(heroStatus==e_playerStatus.ITEM_MOVE)
					BuildItem();

				break;
			///////////////////////////////////////////
			case e_messageTypes.INPUT_A_PRESS:
			//accel jump
				
				if (heroStatus == e_playerStatus.MOVING)
				{
					if(m_gameM.characterJumpControll)
					{
						isAccelJump=true;
					}
				}
				
				break;

			case e_messageTypes.INPUT_A_UP:

				isAccelJump=false;

				break;
			///////////////////////////////////////////
			case e_messageTypes.INPUT_B_DOWN:
			//throw down trigger
				if(m_triggerObject!=null)
				{
					if(heroStatus!=e_playerStatus.ITEM_MENU)
					{
						message.sender=this;
						m_triggerObject.TranslateMessage(message);
					}
				}
				
				if(heroStatus==e_playerStatus.MOVING)
				{
					Debug.Log("B in moving");
				}
				else if(heroStatus==e_playerStatus.IN_DIALOG)
				{
					DialogContinue();
					
				}
				else if(heroStatus==e_playerStatus.ITEM_MENU)
				{
					heroStatus=e_playerStatus.MOVING;
					CloseItemMenu();
				}
				else if(heroStatus==e_playerStatus.ITEM_MOVE)
				{
					heroStatus=e_playerStatus.MOVING;
					ClearItem();
				}
				
				break;
			///////////////////////////////////////////
			case e_messageTypes.INPUT_Y_DOWN:
			//item menu

				if(characterBuildControll)
				{
					if(heroStatus==e_playerStatus.MOVING)
					{
						if(grounded==true)
						{
							heroStatus=e_playerStatus.ITEM_MENU;
							OpenItemMenu();
						}
					}
					else if(heroStatus==e_playerStatus.ITEM_MENU)
						SetItem();
					else if(heroStatus==e_playerStatus.ITEM_MOVE)
						BuildItem();
				}


				break;
			///////////////////////////////////////////

			case e_messageTypes.INPUT_RB_DOWN:
			//switch character
				StopHeroMovement();
				// Both shoulder buttons stop the hero, clear the stop flag and make the same
				// AssignCharacter(1,0) request.
				isHeroMovementStop=false;
				m_gameM.AssignCharacter(1,0);
				
				break;
			///////////////////////////////////////////
			case e_messageTypes.INPUT_LB_DOWN:
			//switch character
				StopHeroMovement();
				isHeroMovementStop=false;
				m_gameM.AssignCharacter(1,0);
				
				break;
			/////////////////////////////////////////
			case e_messageTypes.HERO_GETDAMAGE:
		
				// Knockback and direct damage push the hero back and drop isAttack.
				if(((s_Impact)message.data).damageType==e_damageEffectTypes.DAMAGE_KNOCKBACK  || ((s_Impact)message.data).damageType==e_damageEffectTypes.DAMAGE_DIRECT)
				{
					GetKnockBack(((s_Impact)message.data).force);
					isAttack=false;
				}
				
				break;
			/////////////////////////////////////////////
			case e_messageTypes.HERO_CAMERAFOCUS:
				
				GetCameraFocus();
				
				break;
				
			default:
			
				// Unhandled message types are logged.
				Debug.Log(message.mType);

				break;

			}




		}
	}

}
