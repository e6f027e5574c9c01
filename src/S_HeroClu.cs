/*
 * Drives a ranged hero that fires projectiles, builds items and switches weapons and animator
 * skins on top of S_HERO. Start parks the item menu and dialog box at m_outScreenPoint and loads
 * two projectile templates and two skins. Update advances a running build and, in battle with auto
 * action on, fires on a timer. HandleUpdateMessage drains queued input and game messages and
 * routes them by heroStatus into movement, jumping, the item menu, building, firing or the current
 * trigger object. isFire and isAim gate grounded shots: FinishAim sets isAim, and FinishFire,
 * often run through Invoke, clears isFire for the next shot.
 */
using UnityEngine;
using System.Collections.Generic;

public class S_HeroClu : S_HERO
{
	/// <summary>
	/// Set in Awake to the most recent instance, so other code can reach this hero through it.
	/// </summary>
	public static S_HeroClu S;

	public GameObject Projectile_Clu;

	/// <summary>
	/// 0 selects the normal gun (weaponSet[0]) and 1 the shotgun (weaponSet[1]); SwitchWeapon
	/// toggles it and sets the matching speed, rates and lifetime.
	/// </summary>
	public int weaponType;
	public bool isFire;
	public bool isAim;
	public int bulletSpeed;
	/// <summary>
	/// Seconds since the last automatic shot; Update sets it back to 0 after each auto shot.
	/// </summary>
	float fireRateCounter;
	public float normalFireRate=0.5f;
	public float autoFireRate=0.5f;
	/// <summary>
	/// Seconds a fired projectile lives before Destroy removes it.
	/// </summary>
	float bulletExistTIme=1f;

	/// <summary>
	/// Projectile templates found by name in Start; the index matches weaponType.
	/// </summary>
	GameObject[] weaponSet=new GameObject[2];
	void Awake()
	{
		S=this;
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		anim = GetComponent<Animator>();

		// The menu's scene position is stored before it is reparented and parked at the origin of
		// m_outScreenPoint; the dialog box below gets the same treatment.
		itemMenu = GameObject.Find("CluSelectingMenu");
		itemMenuLocalPosition = itemMenu.transform.localPosition;
		itemMenu.transform.parent = m_outScreenPoint;
		itemMenu.transform.localPosition = Vector3.zero;

		itemMenuLeft = itemMenu.transform.Find("Menu_Left");
		itemMenuMid = itemMenu.transform.Find("Menu_Mid");
		itemMenuRight = itemMenu.transform.Find("Menu_Right");

		banMenuLeft = itemMenuLeft.Find("GUI_NoResource");
		banMenuMid = itemMenuMid.Find("GUI_NoResource");
		banMenuRight = itemMenuRight.Find("GUI_NoResource");
		
		m_buildArea = m_outScreenPoint.Find("CluMenu").Find("GUI_BuildArea");
		m_cantBuildArea = m_outScreenPoint.Find("CluMenu").Find("GUI_CantBuildBackground");

		dialogBox = GameObject.Find("CluDialogBox").transform;
		dialogBoxLocalPosition = dialogBox.transform.localPosition;
		dialogBox.parent = m_outScreenPoint;
		dialogBox.localPosition = Vector2.zero;

		itemAmount = 3;

		weaponSet[0]=GameObject.Find("Projectile_Clu");
		weaponSet[1]=GameObject.Find("Projectile_Clu_Shotgun");

		// SwitchSkin cycles through these controllers in array order.
		heroSkins=new RuntimeAnimatorController[2];
		heroSkins[0] = Resources.Load("R_HeroSkins/CharacterController_Clu") as RuntimeAnimatorController;
		heroSkins[1] = Resources.Load("R_HeroSkins/CharacterController_Clu_Timespinner") as RuntimeAnimatorController;
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
		
		// A build runs for buildTime seconds; ResetBuild clears the counter and the build
		// animation before BuildComplete finishes the item.
		if(startBuild)
		{
			buildTimeCounter+=Time.deltaTime;
			if(buildTimeCounter>=buildTime)
			{
				ResetBuild();
				BuildComplete();
			}
		}

		// Auto fire works only in battle while MOVING or ACTION: every autoFireRate seconds
		// FinishFire clears the last shot so ExecuteAction can fire again. With autoFireRate 0.5
		// at 60 fps that is about 30 frames between shots.
		if(isAutoAction)
		{
			if(m_enemyLevelM.GetBattleStatus())
			{
				if(heroStatus==e_playerStatus.MOVING || heroStatus==e_playerStatus.ACTION)
				{
					fireRateCounter+=Time.deltaTime;
					if(fireRateCounter>=autoFireRate)
					{
						FinishFire();
						ExecuteAction();
						fireRateCounter=0;
					}
				}
			}
		}
	}

	/// <summary>
	/// On the ground a call while isFire is false plays the action animation and stops the hero in
	/// ACTION; a later call, once isAim is set, fires. In the air it fires at once regardless of
	/// isFire and clears isFire after 0.05 s.
	/// </summary>
	public override void ExecuteAction()
	{
		if(!isFire)
		{
			PlayAnimation("Action");
			if(heroStatus==e_playerStatus.ACTION && isAim)
			{
				Fire();
				// Manual shots free the trigger after normalFireRate; auto fire relies on Update's
				// timer instead.
				if(!isAutoAction)
					Invoke("FinishFire",normalFireRate);
			}
		}

		if(grounded)
		{
			StopHeroMovement();
			heroStatus=e_playerStatus.ACTION;
		}
		else
		{
			Fire();
			Invoke("FinishFire",0.05f);
		}
	}

	public void FinishAim()
	{
		isAim=true;
	}

	/// <summary>
	/// Spawns the current projectile 0.3 up and 1.2 ahead, pushed along the facing direction.
	/// Facing left at x=5 the bullet appears at x=3.8 with force (-bulletSpeed,0,0). Horizontal
	/// velocity is zeroed so the hero halts while shooting.
	/// </summary>
	public void Fire()
	{
		isFire=true;
		audio.PlayOneShot(a_action);
		rigidbody2D.velocity=new Vector2(0,rigidbody2D.velocity.y);
		Vector2 pos=transform.position;
		float pwr;
		if(facingRight)
			pwr=1;
		else
			pwr=-1;

		//make bullet
		pos.y+=0.3f;
		pos.x+=1.2f*pwr;
		GameObject clone=Instantiate(Projectile_Clu,pos,Quaternion.identity) as GameObject;             //projectile
		clone.rigidbody2D.AddForce(new Vector3(pwr,0,0) * bulletSpeed );    
		Destroy(clone,bulletExistTIme);

		// The shotgun also releases movement and the trigger after normalFireRate.
		if(weaponType==1)
		{
			Invoke("ResetMovement",normalFireRate);
			Invoke("FinishFire",normalFireRate);
		}
	}

	//AnimationEvent
	protected void FinishFire()
	{
		// Clears the Action trigger and isFire; input, damage handling and the auto-fire timer
		// call it before starting anything new.
		anim.ResetTrigger("Action");
		isFire=false;
	}

    public void ResetMovement()
    {
		// During dialog nothing changes; otherwise base state is reset and both aim and fire are
		// cleared, so the next ExecuteAction starts from the aiming step.
		if(heroStatus!=e_playerStatus.IN_DIALOG)
		{
			ResetVars();
			FinishFire();

			isAim=false;
			isFire=false;
		}
    }

	protected override List<s_buildingNode> GetBuildingNodeList()
	{
		return m_gameM.m_heroBuildingData.cluBuildingDataRoot.nextLayerBuilding;
	}

	protected override void BuildItem()
	{
		// Building needs a selected item and a valid spot; on success the hero stops and Update
		// times the build in ITEM_BUILDING.
		if(m_item==null)
			return;

		if(!isAbletoBuild)
			return;
		
		base.BuildItem();

		PlayAnimation("Build",true);
		StopHeroMovement();
		startBuild=true;
		heroStatus=e_playerStatus.ITEM_BUILDING;
	}
	
	protected override void BuildComplete()
	{
		// A built trap is armed with SetTrap; isAim is cleared so the next action aims first.
		if(m_item==null)
			return;
		
		base.BuildComplete();

		//set trap to enemy
		if(m_item.GetComponent<S_Trap>()!=null)
			m_item.GetComponent<S_Trap>().SetTrap();


		isAim=false;
	}

	public void ResetBuild()
	{
		base.ResetVars();
		PlayAnimation("Build",false);
		startBuild=false;
		buildTimeCounter=0;
	}

	protected override void ItemMove(Vector2 axis)
	{	
		// Only a horizontal cursor step moves the selected item; the vertical cursor is forced to
		// 0.
		CheckCursorToward(axis);
		if(m_xCursor==1 ||m_xCursor==-1)
		{
			m_yCursor=0;
			
			MoveSelectedItem ();
		}


	}

	//------------------------------------------------------------

	private void SwitchWeapon()
	{
		// Toggles between the two weapon setups; a weaponType other than 0 or 1 is left unchanged.
		if(weaponType==0)
		{
			weaponType=1;
			PlayAnimation("WeaponType",weaponType);
			Debug.Log("Switch to shotGun");
			Projectile_Clu=weaponSet[1];
			bulletSpeed=10;
			normalFireRate=0.5f;
			autoFireRate=1f;
			bulletExistTIme=0.1f;

		}
		else if(weaponType==1)
		{
			weaponType=0;
			PlayAnimation("WeaponType",weaponType);
			Debug.Log("Switch to normalGun");
			Projectile_Clu=weaponSet[0];
			bulletSpeed=10;
			normalFireRate=0.1f;
			autoFireRate=0.5f;
			bulletExistTIme=1f;

		}
	}

	public void SwitchSkin()
	{
		// Wraps to 0 after the last skin, so with two skins the index goes 0, 1, 0.
		currentSkin++;

		if(currentSkin==heroSkins.Length)
			currentSkin=0;


		GetComponent<Animator>().runtimeAnimatorController=heroSkins[currentSkin];
	}

	protected override void HandleUpdateMessage()
	{
		// Drains the whole queue each call; while the hero is inactive messages are still dequeued
		// and dropped.
		while(m_messageQueue.Count>0)
		{
			GameMessage message=m_messageQueue.Dequeue();

			if(!isActive)
				continue;

			switch(message.mType)
			{

			case e_messageTypes.INPUT_AXIS:
			
				// Any stick input cancels auto fire and clears the current shot.
				if(isAutoAction==true)
				{
					isAutoAction=false;
					FinishFire();
				}
		
				if(heroStatus==e_playerStatus.MOVING)
				{
					CheckMovement(((GameInputMessage)message).analog.x);
				}
				else if(heroStatus==e_playerStatus.ITEM_MENU)
					ItemMenuMove(((GameInputMessage)message).analog);
				else if(heroStatus==e_playerStatus.ITEM_MOVE)
					ItemMove(((GameInputMessage)message).analog);
				else if(heroStatus==e_playerStatus.ACTION && m_movementOverride==false)
				{
					// In ACTION a nonzero stick leaves the firing pose unless movement is
					// overridden.
					if(((GameInputMessage)message).analog!=Vector2.zero)
						ResetMovement();
				}
				
				break;
			///////////////////////////////////////////
			case e_messageTypes.INPUT_A_DOWN:
			//jump

				if (heroStatus == e_playerStatus.MOVING)
				{
					if(m_gameM.characterJumpControll)
					{
						FinishFire();
						CheckJump();
					}
				}
				else if(heroStatus==e_playerStatus.IN_DIALOG)
				{
					DialogContinue();
				}
				else if(heroStatus==e_playerStatus.ITEM_MENU)
					SetItem();
				else if(heroStatus==e_playerStatus.ITEM_MOVE)
					BuildItem();
				else if(heroStatus==e_playerStatus.ACTION)
				{
					//if hold on ground,get up from holding
					if(m_movementOverride==false)
						ResetMovement();
					// From ACTION, A first leaves the firing pose when movement isn't overridden,
					// then jumps if jumping is enabled.
					if(m_gameM.characterJumpControll)
					{
						FinishFire();
						CheckJump();
					}
				}
			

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
			///////////////////////////////////////////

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
						// The trigger object gets the message with this hero as sender, except
						// while the item menu is open.
						message.sender=this;
						m_triggerObject.TranslateMessage(message);
					}
				}

				if(heroStatus==e_playerStatus.MOVING)
				{

				}
				else if(heroStatus==e_playerStatus.IN_DIALOG)
				{
					DialogContinue();
				}
				else if(heroStatus==e_playerStatus.ITEM_MENU)
				{
					// B backs out: it closes the item menu or drops the item being placed,
					// returning to MOVING.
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
					else if(heroStatus==e_playerStatus.ACTION)
					{
						// Opening the item menu needs the hero grounded, and from ACTION also no
						// movement override.
						if(grounded==true && m_movementOverride==false)
						{
							heroStatus=e_playerStatus.ITEM_MENU;
							OpenItemMenu();
						}
					}
				}


				break;
			///////////////////////////////////////////
			case e_messageTypes.INPUT_X_DOWN:
			//action
				if(m_triggerObject!=null && heroStatus!=e_playerStatus.ITEM_MENU)
				{
					message.sender=this;
					m_triggerObject.TranslateMessage(message);
				}
				else if (actionControll)
				{
					if (heroStatus == e_playerStatus.MOVING || heroStatus == e_playerStatus.ACTION)
					{
						ExecuteAction();
					}
					else if(heroStatus==e_playerStatus.IN_DIALOG)
					{
						DialogContinue();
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
				//////////////////////////////////////////
			case e_messageTypes.INPUT_RB_DOWN:
			//switch character
				if(heroStatus!=e_playerStatus.IN_DIALOG)
				{
					// Both branches switch the same way, with 1 and -1 in the LB case below
					// picking the direction; auto action is turned back on when autoActionControll
					// allows.
					if(heroStatus==e_playerStatus.ITEM_MENU)
					{
						SwtichCharacter(1);
						if(autoActionControll)
						isAutoAction=true;
					}
					else
					{
						SwtichCharacter(1);
						if(autoActionControll)
						isAutoAction=true;
					}
				}
			
				break;
			///////////////////////////////////////////
			case e_messageTypes.INPUT_LB_DOWN:
			//switch character
				if(heroStatus!=e_playerStatus.IN_DIALOG)
				{
					if(heroStatus==e_playerStatus.ITEM_MENU)
					{
						SwtichCharacter(-1);
						if(autoActionControll)
						isAutoAction=true;
					}
					else
					{
						SwtichCharacter(-1);
						if(autoActionControll)
						isAutoAction=true;
					}
				}
			
				break;
				//////////////////////////////////////////
			case e_messageTypes.INPUT_RT_DOWN:
			//change weapon

				SwitchWeapon();
			
				break;

			case e_messageTypes.INPUT_LT_DOWN:
			
				SwitchWeapon();
			
				break;
			/////////////////////////////////////////
			case e_messageTypes.HERO_GETDAMAGE:

				// Only knockback and direct damage push the hero back and cancel the shot and
				// build animation; other damage types do nothing here.
				if(((s_Impact)message.data).damageType==e_damageEffectTypes.DAMAGE_KNOCKBACK || ((s_Impact)message.data).damageType==e_damageEffectTypes.DAMAGE_DIRECT)
				{
					GetKnockBack(((s_Impact)message.data).force);

					FinishFire();
					PlayAnimation("Build",false);
				}
					




				break;
			/////////////////////////////////////////////
			case e_messageTypes.HERO_CAMERAFOCUS:
				
				GetCameraFocus();
			
				break;
				
			default:

				break;


			}

		}
	}

}
