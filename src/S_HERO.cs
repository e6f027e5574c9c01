/*
 * Base behaviour for a playable 2D hero: it handles ground detection, running, jumping with extra
 * upward force, automatically trailing another object, a carousel build menu, placing a
 * see-through item on a small grid next to the hero, knockback, and dialog. Each frame Update
 * works out grounded, feeds the animator, and when following, steers through CheckMovement and
 * CheckJump, while FixedUpdate adds jump force as long as isAccelJump is set. The build path is
 * OpenItemMenu, then ItemMenuMove, then SetItem (which either goes one menu layer deeper or
 * creates the ghost item), then ItemMove, BuildItem and BuildComplete. heroStatus,
 * isHeroMovementStop and m_movementOverride are shared by all these paths and decide which input
 * still has any effect. ExecuteAction, AssignItemMenu and GetBuildingNodeList do nothing here, and
 * derived classes can override them.
 */
using UnityEngine;
using System.Collections.Generic;

public class S_HERO : S_GameEntity 
{

	/// <summary>
	/// One-based slot of this hero, checked against m_gameM.player[currentPlayer - 1] when
	/// characters are switched.
	/// </summary>
	public int currentPlayer;

    // managers
    protected S_GameManager m_gameM;
    protected S_DialogManager m_dialogM;
    protected S_Camera m_camera;
    protected S_EnemyLevelManager m_enemyLevelM;

    protected GameMessage message;

    // text box position
    protected bool isActive = true;
    protected Transform dialogBox;
    /// <summary>
    /// Local offset the dialog box gets when MoveIntoDialog parents it to the hero.
    /// </summary>
    protected Vector3 dialogBoxLocalPosition;

    // following 
    public bool isFollowingOthers;
    public Transform followObject;
    /// <summary>
    /// Direction passed to CheckMovement while following: -1, 0 or 1. It keeps its value across
    /// frames, so the hero keeps walking until it comes within stopDistance.
    /// </summary>
    private float followingX;
    /// <summary>
    /// followDistance is always larger than stopDistance, so there is a band between them where the
    /// hero keeps its current direction instead of switching between walking and stopping every
    /// frame.
    /// </summary>
    public float followDistance;
    public float stopDistance;

    // hero response
    public e_playerStatus heroStatus = e_playerStatus.MOVING;
    /// <summary>
    /// Set by GetKnockBack and cleared by ResetVars. While it is set, CheckMovement, CheckJump and
    /// AddJumpForce all do nothing.
    /// </summary>
    protected bool m_movementOverride;
    public float responseTime = 0.2f;
    /// <summary>
    /// When this is true and the hero is grounded, CheckMovement forces the velocity to zero
    /// instead of applying input.
    /// </summary>
    protected bool isHeroMovementStop;

    // movement
    public float speedRun = 10f;
    public bool facingRight = true;

    // jump
    protected bool isJump;
    public float speedJump = 10f;
    public float jumpAccel = 40f;
    /// <summary>
    /// Set only by the follow logic when the target is higher than the hero. FixedUpdate keeps
    /// calling AddJumpForce while it holds.
    /// </summary>
    protected bool isAccelJump;

    // landing
    public GameObject landingDust;
    
    // grounding
    protected Transform[] groundCheck = new Transform[2];
    public bool grounded;
    public LayerMask whatIsGround;
    protected float groundRadius = 0.1f;
    public LayerMask BuildingObstacle;

    // action
    public bool actionControll = true;
    public bool autoActionControll = true;
    protected bool isAutoAction;
    protected bool performingAction;

    // built
    protected S_HerosBuildingData m_heroBuildingData;
    /// <summary>
    /// Unlocked nodes of the menu layer on screen now. An empty list tells OpenItemMenu to start
    /// again from the root list.
    /// </summary>
    protected List<s_buildingNode> m_menuNodeList = new List<s_buildingNode>();
    /// <summary>
    /// Copy of a small item GUI, used only when exactly two items exist so the same neighbour can
    /// show on both sides. ClearMenu destroys it.
    /// </summary>
    protected GameObject tmpItemSet;
    protected List<s_heroMenuSet> m_tmpSecondMenuList;
    protected List<s_heroMenuSet> m_secondMenuList = new List<s_heroMenuSet>();
    protected s_heroMenuSet buildItemSet;
    protected e_buildingType m_buildType;
    protected bool isAbletoBuild = true;
    public bool characterBuildControll = true;
    /// <summary>
    /// Latch that makes CheckCursorToward report one step per stick push instead of one step per
    /// frame.
    /// </summary>
    private bool m_isChoosing;
    protected GameObject m_item;
    protected SpriteRenderer[] m_itemRender;
    protected bool isItemFacingRight;
    /// <summary>
    /// Both area markers are hidden by putting them back at local zero under their parent.
    /// </summary>
    protected Transform m_buildArea;
    protected Transform m_cantBuildArea;
    /// <summary>
    /// Grid cell of the hero, snapped in SetItem. MoveSelectedItem measures its movement limits
    /// from it.
    /// </summary>
    private int m_characterX;
    private int m_characterY;

    // menu
    protected bool recycleControl = true;
    /// <summary>
    /// Number of unlocked items on the current layer. selectedItemNum wraps within 0..itemAmount-1.
    /// </summary>
    protected int itemAmount;

    protected GameObject itemMenu;
    protected Vector3 itemMenuLocalPosition;
    protected Transform itemMenuLeft;
    protected Transform itemMenuMid;
    protected Transform itemMenuRight;
    protected Transform banMenuLeft;
    protected Transform banMenuMid;
    protected Transform banMenuRight;
    protected int selectedItemNum;
    /// <summary>
    /// Set only to -1, 0 or 1 by CheckCursorToward, and at most one of the two is non-zero per
    /// call.
    /// </summary>
    protected int m_xCursor;
    protected int m_yCursor;

	// animation
    protected Transform m_outScreenPoint;
    protected GameObject m_getHitRight;
    protected GameObject m_getHitLeft;

    // resource
    protected bool checkEnoughResource;
    protected bool isResourceEnough;

    protected GameObject heroFoot;
    protected S_Hero_Foot heroFootScript;

    protected bool startBuild;

    protected float buildTimeCounter;
    public float buildTime = 2f;

    protected int currentSkin;
    protected RuntimeAnimatorController[] heroSkins;

    // sound effect
    public AudioClip a_guiMenu;
    public AudioClip a_guiSelect;
    public AudioClip a_cantBuild;
    public AudioClip a_build;
    public AudioClip a_jump;
    public AudioClip a_itemSet;
    public AudioClip a_noResource;
    public AudioClip a_action;
    public AudioClip a_landing;

    // Triggered Object
    protected S_TriggeredObject m_triggerObject;
    // passive Object
    protected GameObject m_passiveObject;

    /// <summary>
    /// Needs child objects named GroundCheck1, GroundCheck2 and Foot, and scene objects named
    /// OutScreenPoint, RightDanger and LeftDanger. A missing OutScreenPoint makes the .transform
    /// access throw.
    /// </summary>
    protected override void Start()
    {
		base.Start ();
        // initialize grounding position
        groundCheck[0] = gameObject.transform.Find("GroundCheck1");
        groundCheck[1] = gameObject.transform.Find("GroundCheck2");

        // initialize managers
        m_gameM = S_GameManager.S;

        // dialog box
        m_dialogM = S_DialogManager.S;

        m_camera = S_Camera.S;

        m_enemyLevelM = S_EnemyLevelManager.S;

		// initialize animation state vars
		m_outScreenPoint = GameObject.Find("OutScreenPoint").transform ;
        m_getHitRight = GameObject.Find("RightDanger");
        m_getHitLeft = GameObject.Find("LeftDanger");

        heroFoot = transform.Find("Foot").gameObject;
        heroFootScript = heroFoot.GetComponent<S_Hero_Foot>();

        // Assign the distance between hero and follow object
        followDistance = Random.Range(3f, 3.3f);
        stopDistance = Random.Range(2f, 2.9f);
    }


    protected virtual void FixedUpdate()
    {
        // if is performing jump accelate, add withforce
        if (isAccelJump)
        {
            // Force is applied in FixedUpdate so it is added at the physics step rate, not once
            // per rendered frame.
            AddJumpForce();
        }
    }

    protected override void Update()
    {
		base.Update ();
        // if the hero is jumping, to prevent two group ground check at the same frame
        // force raise up to another layer
        if(isJump)
        {
            // Right after CheckJump sets vel.y to speedJump (10 by default), 10 > 5, so grounded
            // stays false even if the check circles still touch the ground you took off from.
            // Ground is only counted again once the rise slows to 5 or less.
            if(rigidbody2D.velocity.y <= 5f)
            {
                grounded = Physics2D.OverlapCircle(groundCheck[0].position, groundRadius, whatIsGround) ||
                           Physics2D.OverlapCircle(groundCheck[1].position, groundRadius, whatIsGround);
            }
            else
            {
                grounded = false;
            }
        }
        else
        {
            grounded = Physics2D.OverlapCircle(groundCheck[0].position, groundRadius, whatIsGround) ||
                       Physics2D.OverlapCircle(groundCheck[1].position, groundRadius, whatIsGround);
        }

        // grounding rules
        anim.SetBool("Ground", grounded);
        // jumping rules
        anim.SetFloat("vSpeed", rigidbody2D.velocity.y);

        // check triggered
        if (rigidbody2D.velocity.y <= 0)
        {
            heroFootScript.CheckFoot();
            if (grounded)
            {
                if (gameObject.layer != LayerMask.NameToLayer("Player"))
                {
                    gameObject.layer = LayerMask.NameToLayer("Player");
                }
            }
        }


        if (isFollowingOthers)
        {
            isAutoAction = false;
            // Vector3 difference converted to Vector2, dropping z.
            Vector2 pos = followObject.transform.position - transform.position; 
            // Example: target 3.5 to the right and 1 up with followDistance 3.2 gives followingX =
            // 1, a jump, and accelerated rise. A target exactly 0.7 higher leaves isAccelJump as
            // it was.
            if(Mathf.Abs(pos.x) >= followDistance)
            {
                if(pos.x > 0)
                {
                    followingX = 1;
                }
                else
                {
                    followingX = -1;
                }
                stopDistance = Random.Range(2f, 2.9f);
                if (pos.y > 0.7)
                {
                    CheckJump();
                    isAccelJump = true;
                }
                else if (pos.y < 0.7)
                {
                    isAccelJump = false;
                }
            }

            // Inside stopDistance the hero halts and picks a new followDistance between 3 and 4,
            // so it does not start off again at the same distance each time.
            if(Mathf.Abs(pos.x) <= stopDistance)
            {
                followingX = 0;
                followDistance = Random.Range(3f, 4f);
            }
            CheckMovement(followingX);
        }
    }

    public virtual void ExecuteAction()
    {
        
    }

    protected virtual void AssignItemMenu()
    {
       
    }


	// switch facing direction 
	public virtual void Flip()
	{
        // Negating the x scale mirrors the hero together with all of its children, including the
        // menu and dialog box while they are parented to it.
        facingRight = !facingRight;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;

        // Turning around leaves any trigger object: it is told through heroTriggerExit and then
        // forgotten. A passive object is only forgotten.
        if (m_triggerObject != null)
        {
            m_triggerObject.heroTriggerExit();
            m_triggerObject = null;
        }
        else if (m_passiveObject != null)
        {
            m_passiveObject = null;
        }
	}

    public e_playerStatus getStatus()
    {
        return heroStatus;
    }

    // move horizontically
    public virtual void CheckMovement(float xMove)
    {
        if (!m_movementOverride)
        {
            // While a stop is requested, velocity is only zeroed on the ground, so a stop in
            // mid-air still lets the hero fall under the normal path.
            if (isHeroMovementStop && grounded)
            {
                anim.SetFloat("Speed", 0);
                rigidbody2D.velocity = Vector2.zero;
            }
            else
            {
                anim.SetFloat("Speed", Mathf.Abs(xMove));
                // Only the x velocity is set, so gravity and jumps keep control of y. Example:
                // xMove -0.5 gives x velocity -5 and Speed 0.5, and flips the hero if it faced
                // right. xMove 0 never flips.
                rigidbody2D.velocity = new Vector2(xMove * speedRun, rigidbody2D.velocity.y);

                if (xMove > 0 && !facingRight)
                    Flip();
                else if (xMove < 0 && facingRight)
                    Flip();
            }
        }
    }

    // jump
    public void CheckJump()
    {
        if (!m_movementOverride)
        {
            // Jumps only start from the ground, so there is no double jump.
            if (grounded)
            {
                audio.PlayOneShot(a_jump);
                Vector2 vel = rigidbody2D.velocity;
                anim.SetBool("Ground", false);
                isJump = true;
                vel.y = speedJump;
                // The hero switches to the Penetrate layer and fires the foot trigger once per
                // jump. Update restores the Player layer once the hero is falling and grounded.
                if (gameObject.layer != LayerMask.NameToLayer("Penetrate"))
                {
                    gameObject.layer = LayerMask.NameToLayer("Penetrate");
                    heroFootScript.TriggerFoot();
                }
                rigidbody2D.velocity = vel;
            }
        }
    }
    public void AddJumpForce()
    {
        if (!m_movementOverride)
        {
            if (!grounded)
            {
                // Scaled by Time.timeScale, so no force is added while time is paused at scale 0.
                rigidbody2D.AddForce(Vector2.up * jumpAccel * Time.timeScale);
            } 
        }
        
    }

    public void DialogContinue()
    {
        // Asks the game manager to move the current dialog forward.
        message = new GameMessage();
        message.mType = e_messageTypes.DIALOG_CONTINUE;
        m_gameM.TranslateMessage(message);
    }

    // hero can not control 
    public void StopHeroMovement()
    {
        rigidbody2D.velocity = Vector2.zero;
        anim.SetFloat("vSpeed", 0);
        anim.SetFloat("Speed", 0);
        isHeroMovementStop = true;
    }

    // Acrivate the hero to control
    public void ActiveHero()
    {
        isActive = true;
    }

    protected void SwtichCharacter(int direction)
    {
        // The hero is frozen before the manager switches characters. Any open menu or ghost item
        // is dropped so no build state is left behind. The hero is unfrozen only if the manager's
        // slot still holds this hero afterwards.
        if (m_gameM.characterChangeControll)
        {
            StopHeroMovement();
            m_gameM.PlayerChangeCharacter(currentPlayer, direction);
            if(heroStatus == e_playerStatus.ITEM_MENU)
            {
                heroStatus = e_playerStatus.MOVING;
                CloseItemMenu();
            }
            else if (heroStatus == e_playerStatus.ITEM_MOVE)
            {
                heroStatus = e_playerStatus.MOVING;
                ClearItem();
            }
            if (m_gameM.player[currentPlayer - 1] == this)
                isHeroMovementStop = false;
        }
    }

    /// <summary>
    /// Vertical input wins over horizontal. Example: holding the stick right at 0.9 gives m_xCursor
    /// = 1 on the first call and 0 after that, until both axes fall below 0.5 and reset the latch.
    /// </summary>
    protected void CheckCursorToward(Vector2 axis)
    {
        m_xCursor = 0;
        m_yCursor = 0;
        if (!m_isChoosing && Mathf.Abs(axis.y) >= 0.5f)
        {
            if(axis.y >= 0.5)
            {
                m_yCursor = 1;
            } 
            else if (axis.y <= -0.5)
            {
                m_yCursor = -1;
            }
            m_isChoosing = true;
        }
        else if (!m_isChoosing && Mathf.Abs(axis.x) >= 0.5f)
        {
            if (axis.x >= 0.5)
            {
                m_xCursor = 1;
            }
            else if (axis.x <= -0.5)
            {
                m_xCursor = -1;
            }
            m_isChoosing = true;
        }

        if (Mathf.Abs(axis.y) < 0.5f && Mathf.Abs(axis.x) < 0.5f)
        {
            m_isChoosing = false;
        }

    }

    protected void OpenItemMenu()
    {
        // The menu is attached to the hero at a fixed local offset, so it moves and mirrors with
        // the hero.
        audio.PlayOneShot(a_guiMenu);
        
		StopHeroMovement ();
        itemMenu.transform.parent = transform;
        itemMenu.transform.localPosition = itemMenuLocalPosition;

        // An empty list means the root layer. A non-empty one means SetItem picked a category, and
        // its nextLayerBuilding becomes the new layer. The root needs an override of
        // GetBuildingNodeList that returns a list, because the List constructor throws on null.
        if (m_menuNodeList.Count == 0)
        {
            // putting new node list into a new list
            m_menuNodeList = new List<s_buildingNode>(GetBuildingNodeList());
        }
        else
        {
            m_menuNodeList = new List<s_buildingNode>(m_menuNodeList[selectedItemNum].nextLayerBuilding);
        }

        
        // clear not unlock building
        for (int i = m_menuNodeList.Count - 1; i >= 0; i--)
        {
            if(!m_menuNodeList[i].isUnlocked)
            {
                m_menuNodeList.RemoveAt(i);
            }
        }

        // If every node is locked there is nothing to show, and the menu closes again.
        itemAmount = m_menuNodeList.Count;
        if (itemAmount == 0)
        {
            heroStatus = e_playerStatus.MOVING;
            CloseItemMenu();
            return;
        }

        // start for the left most
        selectedItemNum = 0;
        RerenderMenu();
    }
    protected virtual List<s_buildingNode> GetBuildingNodeList()
    {
        return null;
    }

    /// <summary>
    /// ClearMenu must run before the list is cleared, because it indexes m_menuNodeList with
    /// selectedItemNum.
    /// </summary>
    protected void CloseItemMenu()
    {
       
        audio.PlayOneShot(a_guiMenu);
        isHeroMovementStop = false;
        ClearMenu();
        // Emptying the list makes the next OpenItemMenu start at the root layer.
        m_menuNodeList.Clear();
        itemMenu.transform.parent = m_outScreenPoint;
        itemMenu.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Example with itemAmount 3: selected 2 plus right wraps to 0, and selected 0 plus left wraps
    /// to 2.
    /// </summary>
    protected void ItemMenuMove(Vector2 axis)
    {

        CheckCursorToward(axis);

        if( m_xCursor == 1f )
        {
            ClearMenu();

            selectedItemNum++;
            if (selectedItemNum == itemAmount)
            {
                selectedItemNum = 0;
            }

            RerenderMenu();
        }
        else if ( m_xCursor == -1f )
        {
            ClearMenu();

            selectedItemNum--;
            if( selectedItemNum == -1)
            {
                selectedItemNum = itemAmount - 1;
            }

            RerenderMenu();
        }
    }

    /// <summary>
    /// The selected item's detail goes in the middle, and the previous and next items (wrapping at
    /// the ends) go left and right as small icons. Each icon's x scale is set to match the hero's
    /// facing, and a ban marker is shown over any item costing more than the current resource
    /// amount.
    /// </summary>
    private void RerenderMenu()
    {
        audio.PlayOneShot(a_guiSelect);
        s_heroMenuSet item;

        item = m_menuNodeList[selectedItemNum].buildingMenu;
        item.itemDetail.position = itemMenuMid.position;

        if ( (!facingRight && item.itemNormalGUI.localScale.x > 0) || ( facingRight && item.itemNormalGUI.localScale.x < 0))
        {
            item.itemNormalGUI.localScale = Vector3.Scale(
                item.itemNormalGUI.localScale, new Vector3(-1f, 1f, 1f));
        }

        if (item.itemCostAmount > m_gameM.GetResourceAmount(item.itemCostType) )
        {
            ShowBan(banMenuMid);
        }
        else
        {
            HideBan(banMenuMid);
        }

        //  if there is only one item, just do not take the right and left item into
        if (itemAmount == 1)
        {
            return;
        }

        // item on the left
        if (selectedItemNum == 0)
        {
            item = m_menuNodeList[itemAmount - 1].buildingMenu;
        }
        else
        {
            item = m_menuNodeList[selectedItemNum - 1].buildingMenu; 
        }

        if (item.itemSmallGUI != null)
        {
            item.itemSmallGUI.position = itemMenuLeft.position;

            if ((!facingRight && item.itemSmallGUI.localScale.x > 0) || (facingRight && item.itemSmallGUI.localScale.x < 0))
            {
                item.itemSmallGUI.localScale = Vector3.Scale(
                    item.itemSmallGUI.localScale, new Vector3(-1f, 1f, 1f));
            }

            if (item.itemCostAmount > m_gameM.GetResourceAmount(item.itemCostType))
            {
                ShowBan(banMenuLeft);
                // With two items the left neighbour is also the right neighbour, so its ban state
                // is copied to the right slot.
                if (itemAmount == 2)
                {
                    ShowBan(banMenuRight);
                }
            }
            else
            {
                HideBan(banMenuLeft);
                if (itemAmount == 2)
                {
                    HideBan(banMenuRight);
                }
            }
        }

        // same item on the right if two itesm left
        if (selectedItemNum == itemAmount - 1)
        {
            // Two items, selected 1: item 0 is already on the left, and a clone of its small GUI
            // is placed on the right, because one transform cannot be in two places.
            if (itemAmount == 2)
            {
                tmpItemSet = (GameObject)Instantiate(item.itemSmallGUI.gameObject, itemMenuRight.position, Quaternion.identity);
                return;
            }
            item = m_menuNodeList[0].buildingMenu;
        }
        else
        {
            // same item on the right if two itesm left
            if (itemAmount == 2)
            {
                tmpItemSet = (GameObject)Instantiate(item.itemSmallGUI.gameObject, itemMenuRight.position, Quaternion.identity);
                return;
            }
            item = m_menuNodeList[selectedItemNum + 1].buildingMenu;
        }

        item.itemSmallGUI.position = itemMenuRight.position;
        if ((!facingRight && item.itemSmallGUI.localScale.x > 0) || (facingRight && item.itemSmallGUI.localScale.x < 0))
        {
            item.itemSmallGUI.localScale = Vector3.Scale(
            item.itemSmallGUI.localScale, new Vector3(-1f, 1f, 1f));
        }

        if (item.itemCostAmount > m_gameM.GetResourceAmount(item.itemCostType))
        {
            ShowBan(banMenuRight);
        }
        else
        {
            HideBan(banMenuRight);
        }

    }

    /// <summary>
    /// Ban markers are shown or hidden only through their SpriteRenderer, without moving them.
    /// </summary>
    private void ShowBan(Transform ban)
    {
        ban.GetComponent<SpriteRenderer>().enabled = true;
    }

    private void HideBan(Transform ban)
    {
        ban.GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// Undoes RerenderMenu for the current selection: the clone is destroyed and the three shown
    /// GUIs are put back at local zero under their own parents. It must run before selectedItemNum
    /// changes, or the wrong items would be reset.
    /// </summary>
    private void ClearMenu()
    {
        // I need to clear the others outside the screen while item < 3;
        // different between the tmp and others
        if (tmpItemSet != null)
        {
            Destroy(tmpItemSet);
        }
        // With no items there is nothing to index, so it stops after destroying the clone.
        if (itemAmount == 0)
        {
            return;
        }
        
        // clear itemNum
        m_menuNodeList[selectedItemNum].buildingMenu.itemDetail.localPosition = Vector3.zero;
        HideBan(banMenuLeft);
        HideBan(banMenuMid);
        HideBan(banMenuRight);

        if (selectedItemNum == 0)
        {
            m_menuNodeList[itemAmount - 1].buildingMenu.itemSmallGUI.localPosition = Vector3.zero;
        }
        else
        {
            m_menuNodeList[selectedItemNum - 1].buildingMenu.itemSmallGUI.localPosition = Vector3.zero;
        }

        if (selectedItemNum == itemAmount - 1)
        {   
            m_menuNodeList[0].buildingMenu.itemSmallGUI.localPosition = Vector3.zero;
        }
        else
        {
            m_menuNodeList[selectedItemNum + 1].buildingMenu.itemSmallGUI.localPosition = Vector3.zero;
        }
    }


    /// <summary>
    /// A node without an item works as a category and opens its sub-layer. ClearMenu runs first
    /// because OpenItemMenu replaces the list.
    /// </summary>
    protected void SetItem() 
    {
        buildItemSet = m_menuNodeList[selectedItemNum].buildingMenu;

        if (buildItemSet.item == null)
        {
            ClearMenu();
            OpenItemMenu();
        }
        else if (buildItemSet.item != null) 
        {
            m_buildType = m_menuNodeList[selectedItemNum].buildType;
            
            // If the hero cannot pay, an alert shows and the menu stays open in ITEM_MENU, unless
            // a resource check is running, in which case the menu closes and the result is
            // flagged.
            if (buildItemSet.itemCostAmount > m_gameM.GetResourceAmount(buildItemSet.itemCostType))
            {
                audio.PlayOneShot(a_noResource);
                // if the resource not enough, warning resource amount
                m_gameM.ShowNoResourceAlert(buildItemSet.itemCostType);
                
                // goes back to the state changing menu
                heroStatus = e_playerStatus.ITEM_MENU;
                    
                if (checkEnoughResource)
                {
                    isResourceEnough = true;
                    heroStatus = e_playerStatus.MOVING;
                    CloseItemMenu();
                }

                return;
            }

            audio.PlayOneShot(a_guiSelect);
            // Paying is checked here but the cost is only taken in BuildComplete.
            heroStatus = e_playerStatus.ITEM_MOVE;
            CloseItemMenu(); 

            // initialize item

            m_item = (GameObject)Instantiate(buildItemSet.item);
            // Renderers on the root are used if there are any, otherwise those of the children.
            m_itemRender = m_item.GetComponents<SpriteRenderer>();

            if (m_itemRender.Length == 0)
            {
                m_itemRender = m_item.GetComponentsInChildren<SpriteRenderer>();
            }

            // set trasciting layer and transparent
            for (int i = 0; i < m_itemRender.Length; i++)
            {
                // The ghost is drawn at 75% opacity on the ForeGround layer, order 5. BuildItem
                // sets opacity back to full.
                m_itemRender[i].color = new Color(m_itemRender[i].color.r, m_itemRender[i].color.g,
                                                  m_itemRender[i].color.b, 0.75f);
                m_itemRender[i].sortingLayerName = "ForeGround";
                m_itemRender[i].sortingOrder = 5;
            }

            // set it facing same direction
            isItemFacingRight = facingRight;

            if (!isItemFacingRight)
            {
                m_item.transform.localScale = new Vector2(
                    m_item.transform.localScale.x * -1, 
                    m_item.transform.localScale.y);
            }
            
            
            // The cast cuts toward zero. A fraction beyond ±0.75 moves one cell further out.
            // Example: x 3.8 becomes 3, and the 0.8 fraction bumps it to 4. x -2.9 becomes -2,
            // then -3. x 3.5 stays 3.
            m_characterX = (int)transform.position.x;
            m_characterY = 0;

            if (transform.position.x - m_characterX >= 0.75 || transform.position.x - m_characterX <= -0.75)
            {
                if(transform.position.x >= 0)
                {
                    m_characterX += 1;
                }
                else
                {
                    m_characterX -= 1;
                }
            }

            // Example: y -0.3 gives (int)(-1.3) = -1, and y 2.7 gives 2.
            if (transform.position.y <= 0)
            {
                m_characterY = (int)(transform.position.y - 1);
            }
            else
            {
                m_characterY = (int)(transform.position.y);
            }

            // The ghost starts at the centre of the hero's cell, and the area marker sits one row
            // above, at the centre of the 3×3 region MoveSelectedItem allows.
            m_buildArea.position = new Vector2(m_characterX + 0.5f, m_characterY + 1.5f);
            m_item.transform.position = new Vector2(m_characterX + 0.5f, m_characterY + 0.5f);

            CheckBuildArea();
            
        }

    }

    protected virtual void ItemMove(Vector2 axis)
    {

        CheckCursorToward(axis);

        if(m_xCursor == 1 || m_xCursor == -1 || m_yCursor == 1 || m_yCursor == -1)
        {
            MoveSelectedItem();
        }


    }

    /// <summary>
    /// Allowed centres are X-0.5, X+0.5 and X+1.5 across, and Y+0.5, Y+1.5 and Y+2.5 up: the hero's
    /// cell, one cell on each side and two rows above. A move that would leave this range is
    /// ignored.
    /// </summary>
    protected void MoveSelectedItem()
    {
        audio.PlayOneShot(a_guiSelect);
        float upperLimitX;
        float upperLimitY;
        float bottomLimitX;
        float bottomLimitY;

        // calculating the movement region
        upperLimitX = m_characterX + 1.5f;
        upperLimitY = m_characterY + 2.5f;
        bottomLimitX = m_characterX - 0.5f;
        bottomLimitY = m_characterY + 0.5f;

        // The select sound plays even when there is no ghost to move.
        if (m_item == null)
        {
            return;
        }

        if(m_xCursor == 1)
        {
            if( m_item.transform.position.x + 1f <= upperLimitX)
            {
                m_item.transform.position = new Vector2(m_item.transform.position.x + 1f, m_item.transform.position.y);
            }
        }
        if (m_xCursor == -1)
        {
            if (m_item.transform.position.x - 1f >= bottomLimitX)
            {
                m_item.transform.position = new Vector2(m_item.transform.position.x - 1f, m_item.transform.position.y);
            }
        }
        if (m_yCursor == 1)
        {
            if (m_item.transform.position.y + 1f <= upperLimitY)
            {
                m_item.transform.position = new Vector2(m_item.transform.position.x, m_item.transform.position.y + 1f);
            }
        }
        if (m_yCursor == -1)
        {
            if (m_item.transform.position.y - 1f >= bottomLimitY)
            {
                m_item.transform.position = new Vector2(m_item.transform.position.x, m_item.transform.position.y - 1f);
            }
        }

        CheckBuildArea();

    }

    protected virtual void CheckBuildArea()
    {

        // The ghost blocks a build when its centre point overlaps any collider on the
        // BuildingObstacle layers.
        if (Physics2D.OverlapPoint(m_item.transform.position, BuildingObstacle))
        {
            Debug.Log("Something in fornt");
            isAbletoBuild = false;
        }
        else
        {
            isAbletoBuild = true;
        }

        // if there are some thinng could not be built, show the red build_area
        if (!isAbletoBuild)
        {
            m_cantBuildArea.position = m_item.transform.position;
        }
        else
        {
            m_cantBuildArea.localPosition = Vector3.zero;
        }

    }

    protected virtual void BuildItem()
    {
        m_buildArea.localPosition = Vector3.zero;
        m_cantBuildArea.localPosition = Vector3.zero;

        if (m_item == null)
        {
            return;
        }

        // make sure it is faced right
        if (facingRight)
        {
            if (m_item.transform.position.x < transform.position.x)
            {
                Flip();
            }
        }
        else
        {
            if (m_item.transform.position.x > transform.position.x)
            {
                Flip();
            }
        }

        for (int i = 0; i < m_itemRender.Length; i++)
        {
            m_itemRender[i].color = new Color(m_itemRender[i].color.r, m_itemRender[i].color.g,
                                             m_itemRender[i].color.b, 1f);
            // Items of type MAP are moved to the Default layer, order 9. Other types keep the
            // ForeGround layer set in SetItem.
            if (m_buildType == e_buildingType.MAP)
            {
                m_itemRender[i].sortingLayerName = "Default";
                m_itemRender[i].sortingOrder = 9;
            }
        }
    }

    /// <summary>
    /// The ghost becomes a real object: its slider joint and physics are switched on, the cost is
    /// taken by passing a negative amount, and its collider is enabled. The sound plays even when
    /// m_item is null.
    /// </summary>
    protected virtual void BuildComplete()
    {
        audio.PlayOneShot(a_itemSet);
        if (m_item == null)
        {
            return;
        }
        SliderJoint2D s = m_item.GetComponent<SliderJoint2D>();
        if (s != null)
        {
            s.enabled = true;
        }
        // let physics take over the built item
        if (m_item.rigidbody2D != null)
        {
            m_item.rigidbody2D.isKinematic = false;
        }

        m_gameM.SetResourceAmount(buildItemSet.itemCostType, -1 * buildItemSet.itemCostAmount);
        m_item.collider2D.enabled = true;
    }

    protected void ClearItem()
    {
        // Drops the ghost and hides both area markers, with no resources spent.
        Destroy(m_item);
        m_buildArea.localPosition = Vector3.zero;
        m_cantBuildArea.localPosition = Vector3.zero;
    }

    public void SetTriggerObject(S_TriggeredObject tObject)
    {
        m_triggerObject = tObject;
    }

    public void SetPassiveObject(GameObject pObject)
    {
        m_passiveObject = pObject;
    }

    /// <summary>
    /// Control animation freezes the hero. StopControlAnim releases it.
    /// </summary>
    public void StartControlAnim()
    {
        PlayAnimation("Control", true);
        StopHeroMovement();
    }

    public void StopControlAnim()
    {
        PlayAnimation("Control", false);
        isHeroMovementStop = false;
    }

    public void StartPushAnim()
    {
        PlayAnimation("Push", true);
    }
    public void StopPushAnim()
    {
        PlayAnimation("Push", false);
    }


    /// <summary>
    /// An open menu or pending ghost is cancelled first. After that, input is locked by
    /// m_movementOverride.
    /// </summary>
    protected void GetKnockBack(Vector2 force)
    {
        if (heroStatus == e_playerStatus.ITEM_MENU)
        {
            CloseItemMenu();
        }
        else if (heroStatus == e_playerStatus.ITEM_MOVE || heroStatus == e_playerStatus.ITEM_BUILDING)
        {
            ClearItem();
        }

		heroStatus = e_playerStatus.GET_HIT;

		PlayAnimation ("Gethit");

		m_movementOverride = true ;
		// The hero turns against the push: pushed left (force.x < 0) it ends up facing right.
		if (force.x < 0f && !facingRight)
			Flip ();
		else if (force.x > 0f && facingRight)
			Flip ();
        rigidbody2D.velocity = force;

		// Invoke calls ResetVars by name after responseTime, which is 0.2 s by default.
		Invoke("ResetVars", responseTime);
	}

	protected virtual void ResetVars()
	{
		rigidbody2D.velocity = Vector2.zero ;
		heroStatus = e_playerStatus.MOVING ;
		m_movementOverride = false ;
        isHeroMovementStop = false;
	}

	public virtual void ResumeMovement()
	{
        // Only a hero in MOVING is unfrozen, so one in dialog or being hit stays still.
        if(heroStatus == e_playerStatus.MOVING)
        {
            isHeroMovementStop = false;
        }
	}

    /// <summary>
    /// A resource check runs in three steps: StartCheckEnoughResource, then SetItem sets the flag
    /// on a failed pay, then GetEnoughResourceMessage reads it and FinishResourceCheck resets both
    /// flags.
    /// </summary>
    public virtual void StartCheckEnoughResource()
    {
        checkEnoughResource = true;
    }

    public virtual bool GetEnoughResourceMessage()
    {
        return isResourceEnough;
    }

    public virtual void FinishResourceCheck()
    {
        checkEnoughResource = false;
        isResourceEnough = false;
    }

    protected void GetCameraFocus()
    {
        m_camera.SetPoi(gameObject);
    }

    public void MoveIntoDialog()
    {
        if (heroStatus == e_playerStatus.ITEM_MENU)
        {
            CloseItemMenu();
        }
        else if (heroStatus == e_playerStatus.ITEM_MOVE || heroStatus == e_playerStatus.ITEM_BUILDING)
        {
            ClearItem();
        }

        // Any build state is cancelled first. The dialog box then becomes a child of the hero at
        // its offset, and the hero is frozen in IN_DIALOG.
        dialogBox.parent = transform;
        dialogBox.localPosition = dialogBoxLocalPosition;
        heroStatus = e_playerStatus.IN_DIALOG;

        StopHeroMovement();

    }

    public void MoveOutDialog()
    {
        // Only hides the box. heroStatus and the movement stop are left for other calls to change.
        dialogBox.parent = m_outScreenPoint;
        dialogBox.localPosition = Vector3.zero;
    }

    public virtual void SetItemAmount(int layer, int number)
    {
        // layer is ignored here and only the count is stored.
        itemAmount = number;
    }

    public void Land()
    {
        Vector3 pos = transform.position;
        // Dust spawns 0.65 units below the hero's origin, and the landing sound plays at half
        // volume.
        pos.y -= 0.65f;
        Instantiate(landingDust, pos, transform.rotation);
        audio.PlayOneShot(a_landing, .5f);
    }
}
