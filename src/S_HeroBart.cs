/*
 * Controls the builder hero: it reads queued controller messages and moves between moving, menu,
 * item placement, building and dialog states. Update runs a build timer, and during battle with
 * auto-action on it either attacks or repairs the nearby passive object by 2 health about once a
 * second. A build starts in BuildItem, CustomizeBuilding or the submenu's destruct case. When the
 * timer expires, ResetBuild and then BuildComplete run, and BuildComplete picks destroy, flip or
 * normal placement from the build type. The destruct or flip target is kept in destructItme
 * between the area check and completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class S_HeroBart : S_HERO
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance.
    /// </summary>
    public static S_HeroBart S;

    /// <summary>
    /// Spawned by Attack; Start replaces it with a loaded resource when the game manager reports
    /// the unlock.
    /// </summary>
    public GameObject Projectile_Bart;

    /// <summary>
    /// Mask that CheckBuildArea searches for the object a destruct or flip acts on.
    /// </summary>
    public LayerMask itemDestructable;
    /// <summary>
    /// Target of a pending destruct or flip. CheckBuildArea or the submenu's destruct case sets it,
    /// and a completed destruct clears it.
    /// </summary>
    private GameObject destructItme;

    /// <summary>
    /// Blocks ExecuteAction from starting a second attack until FinishAttack or a knockback clears
    /// it.
    /// </summary>
    public bool        isAttack;
    /// <summary>
    /// True only during an auto-action repair, so Update and the axis handler end the repair once
    /// and leave player builds alone.
    /// </summary>
    private bool       isReapir;
    /// <summary>
    /// Seconds toward the next repair tick. It is reset to 0 after each tick, so time past the
    /// threshold is dropped.
    /// </summary>
    protected float repairTimeCounter;
    private int repairTime = 1;

    /// <summary>
    /// Runs before this object's Start, so S is set by then.
    /// </summary>
    private void Awake()
    {
        S = this;

    }

    protected override void Start()
    {
        base.Start();
        anim = GetComponent<Animator>();

        // Initialzie Menus
        itemMenu            = GameObject.Find("BartSelectingMenu");
        // Saves the menu's local position before parking it at the origin of m_outScreenPoint.
        itemMenuLocalPosition = itemMenu.transform.localPosition;
        itemMenu.transform.parent = m_outScreenPoint;
        itemMenu.transform.localPosition = Vector3.zero;

        // These child names must exist, because the lookups below call Find on the results.
        itemMenuLeft        = itemMenu.transform.Find("Menu_Left");
        itemMenuMid         = itemMenu.transform.Find("Menu_Mid");
        itemMenuRight       = itemMenu.transform.Find("Menu_Right");

        banMenuLeft         = itemMenuLeft.Find("GUI_NoResource");
        banMenuMid          = itemMenuMid.Find("GUI_NoResource");
        banMenuRight        = itemMenuRight.Find("GUI_NoResource");

        // CheckBuildArea moves the can't-build marker onto the cursor item when a spot is invalid.
        m_buildArea         = m_outScreenPoint.Find("BartMenu").Find("GUI_BuildArea");
        m_cantBuildArea     = m_outScreenPoint.Find("BartMenu").Find("GUI_CantBuildBackground");

        // Handled like the item menu: the position is saved, then the box is parked at the
        // off-screen anchor.
        dialogBox           = GameObject.Find("BartDialogBox").transform;
        dialogBoxLocalPosition = dialogBox.transform.localPosition;
        dialogBox.parent        = m_outScreenPoint;
        dialogBox.localPosition = Vector2.zero;

        // Five entries with index 1 selected. The repair case of SubMenuAction later rebuilds both
        // values from a filtered list.
        itemAmount          = 5;
        selectedItemNum     = 1;

        // Resources.Load returns null for a missing path, which would leave Attack with no prefab.
        if (m_gameM.GetisHodorModeUnlock()) {

            Projectile_Bart  = (GameObject)Resources.Load("R_HerosItem/BartMelee_Hordo");
        }
    }

    protected override void Update()
    {
        base.Update();

        // Build timer. For example, with buildTime 2 at 60 fps it completes after about 120
        // frames.
        if (startBuild) {

            buildTimeCounter += Time.deltaTime;

            if (buildTimeCounter >= buildTime) {

                // ResetBuild runs first so startBuild is false before BuildComplete, and the
                // completion cannot repeat next frame.
                ResetBuild();
                BuildComplete();
            }
        }

        // Auto-action only works while the enemy level manager reports a battle.
        if (isAutoAction && m_enemyLevelM.GetBattleStatus()) {

            if (heroStatus == e_playerStatus.MOVING) {

                // With no passive object nearby, each frame tries to attack; isAttack turns away
                // repeats until FinishAttack.
                if (m_passiveObject == null) {

                    ExecuteAction();
                }
                else {
                    // A passive object is nearby, so a repair starts: movement stops, the state
                    // becomes ITEM_BUILDING, and the tick counter restarts.
                    StartBuildAnim();
                    heroStatus      = e_playerStatus.ITEM_BUILDING;
                    isReapir        = true;
                    repairTimeCounter   = 0f;
                }
            }
            else {
                if (heroStatus == e_playerStatus.ITEM_BUILDING) {

                    if (m_passiveObject != null) {

                        // Strict comparison with repairTime 1: a heal of 2 comes on the first
                        // frame past one second, then the counter restarts at 0.
                        repairTimeCounter += Time.deltaTime;
                        if (repairTimeCounter > repairTime) {

                            // The passive object must carry S_DestructableEntity, or GetComponent
                            // returns null and this call throws.
                            m_passiveObject.GetComponent<S_DestructableEntity>().IncreaseHealth(2);
                            repairTimeCounter = 0;
                        }
                    }
                    else {

                        // A timed build also uses ITEM_BUILDING but leaves isReapir false, so only
                        // an auto repair is ended here when the object is gone.
                        if (isReapir) {
                            PlayAnimation("Build", false);
                            heroStatus = e_playerStatus.MOVING;
                            StopBuildAnim();
                            isReapir = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only starts the attack state and animation. The projectile comes from Attack, and isAttack
    /// stays true until FinishAttack.
    /// </summary>
    public override void ExecuteAction()
    {
        if (!isAttack) {
            if (grounded) {

                heroStatus = e_playerStatus.ACTION;

                StopHeroMovement();
                PlayAnimation("Action");

                isAttack = true;
            }
        }
    }

    /// <summary>
    /// Spawns the melee projectile at the hero and plays the clip for the facing side. Both the
    /// projectile's destruction and FinishAttack are timed at 0.4 s, so the hit and the attack
    /// state end together.
    /// </summary>
    public void Attack()
    {
        GameObject clone;

        if (facingRight) {

            clone = (GameObject)Instantiate(Projectile_Bart, transform.position, Quaternion.identity);
            
            clone.GetComponent<Animation>().Play("Bart_MeleeRight");
        }
        else {

            clone = (GameObject)Instantiate(Projectile_Bart, transform.position, Quaternion.identity);
            clone.GetComponent<Animation>().Play("Bart_MeleeLeft");
        }

        // Invoke finds the method by its name string, so renaming FinishAttack would silently stop
        // this call.
        Invoke("FinishAttack", 0.4f);
        Destroy(clone, 0.4f);
    }

    public void PlayeHammerSound()
    {
        audio.PlayOneShot(a_action);
    }

    /// <summary>
    /// Ends an attack. In dialog, heroStatus and the movement stop are left alone, so the dialog
    /// keeps control; only the trigger and flag are cleared.
    /// </summary>
    protected void FinishAttack()
    {
        if (heroStatus != e_playerStatus.IN_DIALOG) {

            anim.ResetTrigger("Action");

            heroStatus          = e_playerStatus.MOVING;
            isAttack            = false;

            isHeroMovementStop  = false;
        }
        else {
            anim.ResetTrigger("Action");

            isAttack            = false;
        }
    }

    /// <summary>
    /// Top layer of this hero's building tree, used as the source for the build menu.
    /// </summary>
    protected override List<s_buildingNode> GetBuildingNodeList()
    {
        return m_gameM.m_heroBuildingData.bartBuildingDataRoot.nextLayerBuilding;
    }

    /// <summary>
    /// Needs a cursor item and a spot that the last CheckBuildArea accepted. Then the timer that
    /// Update watches starts.
    /// </summary>
    protected override void BuildItem()
    {
        if (m_item == null) {
            return;
        }
        
        if (!isAbletoBuild) {
            return;
        }

        base.BuildItem();

        PlayAnimation("Build", true);

        startBuild      = true;
        heroStatus      = e_playerStatus.ITEM_BUILDING;
    }

    /// <summary>
    /// DESTRUCT and FLIP need a collider on itemDestructable under the cursor and remember it.
    /// Other types need no BuildingObstacle collider there. OverlapPoint is called twice, and the
    /// second result fills destructItme.
    /// </summary>
    protected override void CheckBuildArea()
    {
        if (m_buildType == e_buildingType.DESTRUCT) {
            
            if (Physics2D.OverlapPoint(m_item.transform.position, itemDestructable)) {

                destructItme  = Physics2D.OverlapPoint(m_item.transform.position, itemDestructable).gameObject;
                isAbletoBuild = true;
            }
            else {
                isAbletoBuild = false;
            }
        }
        else if (m_buildType == e_buildingType.FLIP) {

            if(Physics2D.OverlapPoint(m_item.transform.position, itemDestructable)) {

                destructItme  = Physics2D.OverlapPoint(m_item.transform.position, itemDestructable).gameObject;
                isAbletoBuild = true;
            }
            else {
                isAbletoBuild = false;
            }
        }
        else {
            if (Physics2D.OverlapPoint(m_item.transform.position, BuildingObstacle)) {

                isAbletoBuild = false;
            }
            else {
                isAbletoBuild = true;
            }
        }

        // An invalid spot shows the red marker on the cursor; a valid one returns the marker to
        // its anchor origin.
        if (!isAbletoBuild) {
            m_cantBuildArea.position = m_item.transform.position;
        }
        else {
            m_cantBuildArea.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Runs when the build timer expires and acts on the current build type and cursor item.
    /// </summary>
    protected override void BuildComplete()
    {
        if (m_item == null) {

            // The sub-menu's destruct has no cursor item.
            DestructComplete();
            return;
        }

        if (m_buildType == e_buildingType.DESTRUCT) {

            // For a destruct, the cursor item is only a marker, so it is removed.
            Destroy(m_item);

            // Set Destructable Obj to Ignore.
            if (destructItme != null) {

                // Retrun Resource
                S_DestructableEntity entity = destructItme.GetComponent<S_DestructableEntity>();

                // Refunds one unit: defense if its defense percentage is positive, otherwise
                // offense if that is positive, otherwise nothing. Example: defense 0 and offense
                // 30 gives one offense unit.
                if (entity.r_defensePercentage > 0) {
                    m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 1);
                }
                else if (entity.r_offensePercentage > 0) {
                    m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 1);
                }

                // Relayered, retagged and moved 200 units down, then destroyed 0.2 s later, so it
                // is out of position for the frames it still exists.
                destructItme.gameObject.layer   = LayerMask.NameToLayer("IgnoreTrigger");
                destructItme.gameObject.tag     = "Ignore";

                destructItme.gameObject.transform.Translate(Vector3.down * 200f);
                Destroy(destructItme.gameObject, 0.2f);
                destructItme = null;
            }

        }
        else if (m_buildType == e_buildingType.FLIP) {

            Destroy(m_item);

            if (destructItme != null) {
                // Only a target carrying S_Turret is flipped; any other target is left unchanged.
                if (destructItme.GetComponent<S_Turret>()) {

                    destructItme.GetComponent<S_Turret>().Flip();
                }
            }
        }
        else {
            // Normal placement: the turret weapon is set to 1 for right and -1 for left, then the
            // child building trigger's collider is turned on.
            base.BuildComplete();

            // Turret facing setup
            if (m_item.GetComponent<S_Turret>() != null) {

                if (isItemFacingRight) {

                    m_item.GetComponent<S_Turret>().setWeapon(1);
                }
                else {

                    m_item.GetComponent<S_Turret>().setWeapon(-1);
                }
            }

            if (m_item.GetComponentInChildren<S_BuildingTrigger>() != null) {

                m_item.GetComponentInChildren<S_BuildingTrigger>().gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Clears the build timer. Outside dialog, base.ResetVars runs. In dialog that call is skipped
    /// and only m_movementOverride is cleared.
    /// </summary>
    public void ResetBuild()
    {
        if (heroStatus != e_playerStatus.IN_DIALOG) {
            base.ResetVars();
        }
        else {

            m_movementOverride = false;
        }

        PlayAnimation("Build", false);

        startBuild          = false;
        buildTimeCounter    = 0f;
    }

    /// <summary>
    /// Finishes a destruct started from the submenu with the same refund and removal steps as the
    /// DESTRUCT branch, but there is no cursor item to destroy.
    /// </summary>
    private void DestructComplete()
    {
        if (destructItme != null) {

            // Retrun Resource
            S_DestructableEntity entity = destructItme.GetComponent<S_DestructableEntity>();

            if (entity.r_defensePercentage > 0) {
                m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, 1);
            }
            else if (entity.r_offensePercentage > 0) {
                m_gameM.SetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE, 1);
            }

            destructItme.gameObject.layer   = LayerMask.NameToLayer("IgnoreTrigger");
            destructItme.gameObject.tag     = "Ignore";
            
            destructItme.gameObject.transform.Translate(Vector3.down * 200f);
            Destroy(destructItme.gameObject, 0.2f);
            destructItme = null;
        }
    }

    public void OpenSecondMenu(s_BuildingDetail buildingDetail)
    {
        UnityEngine.Debug.Log("Disable Function");
    }

    /// <summary>
    /// Acts on the itemNum of the selected submenu entry, so selectedItemNum must index
    /// m_tmpSecondMenuList.
    /// </summary>
    private void SubMenuAction()
    {
        GameMessage message = new GameMessage();

        switch (m_tmpSecondMenuList[selectedItemNum].itemNum) {

            // Flip is delegated to the trigger object as a message, then the menu closes and
            // movement resumes.
            case 1: // Flip
                message.mType = e_messageTypes.BUILDING_FLIP;
                m_triggerObject.TranslateMessage(message);

                CloseItemMenu();
                heroStatus = e_playerStatus.MOVING;

                break;

            // Use also goes to the trigger object, but heroStatus is not changed here.
            case 2: // Use
                message.mType = e_messageTypes.BUILDING_USE;
                m_triggerObject.TranslateMessage(message);

                CloseItemMenu();
                break;

            case 3: // Set

                break;

            // Rebuilds the menu from the unlocked buildings of the trigger object's layer, selects
            // the first entry and reopens it. With none unlocked, itemAmount becomes 0.
            case 4: // repare
                
                CloseItemMenu();

                List<s_buildingNode> buildingList = m_heroBuildingData.getBartBuildingData(m_triggerObject.GetBuildingDetail().buildingLayer);
                int buildingCount = buildingList.Count;

                m_tmpSecondMenuList.Clear();

                for (int j = 0; j < buildingCount; j++) {

                    if (buildingList[j].isUnlocked) {
                                    
                        m_tmpSecondMenuList.Add(buildingList[j].buildingMenu);
                    }
                }

                itemAmount = m_tmpSecondMenuList.Count;

                selectedItemNum  = 0;
                OpenItemMenu();
                break;

            case 5: // destruct

                // Starts the build timer directly, with no BuildItem placement check.
                PlayAnimation("Build", true);

                buildTimeCounter    = 0f;
                startBuild          = true;

                heroStatus          = e_playerStatus.ITEM_BUILDING;

                // The item to tear down is the parent of the trigger object, and it is handed to
                // the build timer with no cursor item, so the timer ends in DestructComplete.
                destructItme        = m_triggerObject.transform.parent.gameObject;
                m_item              = null;

                CloseItemMenu();

                break;

        }
    }

    /// <summary>
    /// Starts a timed build of the chosen submenu entry. m_item is set last, so BuildComplete later
    /// works on the selected entry's item.
    /// </summary>
    public void CustomizeBuilding()
    {
        base.BuildItem();

        CloseItemMenu();

        PlayAnimation("Build", true);

        startBuild          = true;
        heroStatus          = e_playerStatus.ITEM_BUILDING;

        m_item                = m_tmpSecondMenuList[selectedItemNum].item;
    }

    /// <summary>
    /// 0 turns recycle control off; any other value turns it on.
    /// </summary>
    public void SetRecycleControll(int num)
    {
        if (num == 0) {
            recycleControl = false;
        }
        else {
            recycleControl = true;
        }
    }

    /// <summary>
    /// Paired with StopBuildAnim, which plays the build animation off and frees movement again.
    /// </summary>
    public void StartBuildAnim()
    {
        PlayAnimation("Build", true);
        StopHeroMovement();
        isHeroMovementStop = true;
    }

    public void StopBuildAnim()
    {
        PlayAnimation("Build", false);
        isHeroMovementStop = false;
    }

    /// <summary>
    /// Drains the whole queue on each call. While the hero is inactive, messages are still dequeued
    /// and dropped.
    /// </summary>
    protected override void HandleUpdateMessage()
    {
        while(m_messageQueue.Count > 0) {
            GameMessage message = m_messageQueue.Dequeue();

            if (isActive) {

                switch (message.mType) {

                    // Any axis input cancels auto action and any auto repair, then goes to the
                    // handler for the current state.
                    case e_messageTypes.INPUT_AXIS:
                        if (isAutoAction) {

                            isAutoAction = false;

                            if (isReapir) {
                                StopBuildAnim();
                                heroStatus      = e_playerStatus.MOVING;
                                isReapir        = false;
                            }
                        }

                        if (heroStatus == e_playerStatus.MOVING) {

                            CheckMovement(((GameInputMessage)message).analog.x);

                        }
                        else if (heroStatus == e_playerStatus.ITEM_MENU) {

                            ItemMenuMove(((GameInputMessage)message).analog);
                        }
                        else if (heroStatus == e_playerStatus.ITEM_MOVE) {

                            ItemMove(((GameInputMessage)message).analog);
                        }
                        else if (heroStatus == e_playerStatus.ITEM_CONTROL) {

                            m_triggerObject.TranslateMessage(message);
                        }

                        break;

                    case e_messageTypes.INPUT_X_DOWN:

                        // When moving or controlling an item, X goes to the trigger object, and
                        // the break skips the attack below.
                        if (m_triggerObject != null) {

                            if (heroStatus == e_playerStatus.MOVING || heroStatus == e_playerStatus.ITEM_CONTROL) {

                                message.sender = this;
                                m_triggerObject.TranslateMessage(message);

                                break;
                            }
                        }
                            
                        if (actionControll && heroStatus == e_playerStatus.MOVING) {

                            ExecuteAction();
                        }

                        break;

                    // Press and release of X go to the trigger object except while the item menu
                    // is open.
                    case e_messageTypes.INPUT_X_PRESS:

                        if (m_triggerObject != null && heroStatus != e_playerStatus.ITEM_MENU) {

                            message.sender = this;
                            m_triggerObject.TranslateMessage(message);
                        }

                        break;

                    case e_messageTypes.INPUT_X_UP:
                        if (m_triggerObject != null && heroStatus != e_playerStatus.ITEM_MENU) {
                        
                            message.sender = this;
                            m_triggerObject.TranslateMessage(message);
                        }
                    
                        break;

                    // A jumps, advances dialog, selects a menu entry or places the item, depending
                    // on state.
                    case e_messageTypes.INPUT_A_DOWN:
                        if (heroStatus == e_playerStatus.MOVING) {

                            if (m_gameM.characterJumpControll) {
                                CheckJump();
                            }
                        }
                        else if (heroStatus == e_playerStatus.IN_DIALOG) {

                            DialogContinue();
                        }
                        else if (heroStatus == e_playerStatus.ITEM_MENU) {

                            SetItem();
                        }
                        else if (heroStatus == e_playerStatus.ITEM_MOVE) {

                            BuildItem();
                        }

                        break;

                    case e_messageTypes.INPUT_A_PRESS:
                        if (heroStatus == e_playerStatus.MOVING && m_gameM.characterJumpControll) {

                            isAccelJump = true;
                        }

                        break;

                    // Released A always clears the accelerated jump, whatever the state.
                    case e_messageTypes.INPUT_A_UP:

                        isAccelJump = false;

                        break;

                    case e_messageTypes.INPUT_B_DOWN:

                        // B goes to the trigger object first, then backs out of the menu or
                        // cancels item placement.
                        if (m_triggerObject != null && heroStatus != e_playerStatus.ITEM_MENU) {

                            message.sender = this;
                            m_triggerObject.TranslateMessage(message);
                        }

                        if (heroStatus == e_playerStatus.MOVING) {

                            Debug.Log("B in moving");
                        }
                        else if (heroStatus == e_playerStatus.IN_DIALOG) {

                            DialogContinue();
                        }
                        else if (heroStatus == e_playerStatus.ITEM_MENU) {

                            heroStatus = e_playerStatus.MOVING;
                            CloseItemMenu();
                        }
                        else if (heroStatus == e_playerStatus.ITEM_MOVE) {

                            heroStatus = e_playerStatus.MOVING;
                            ClearItem();
                        }
                        
                        break;

                    case e_messageTypes.INPUT_Y_DOWN:
                        // Y works only with build control on; the menu opens only while the hero
                        // is grounded.
                        if (characterBuildControll) {

                            if (heroStatus == e_playerStatus.MOVING) {

                                if (grounded) {

                                    heroStatus = e_playerStatus.ITEM_MENU;
                                    OpenItemMenu();
                                }
                            }
                            else if (heroStatus == e_playerStatus.ITEM_MENU) {

                                SetItem();
                            }
                            else if (heroStatus == e_playerStatus.ITEM_MOVE) {

                                BuildItem();
                            }
                        }

                        break;

                    case e_messageTypes.INPUT_RB_DOWN:
                        // Ignored in dialog. In any other state it switches to the next character
                        // and, if allowed, turns auto action back on.
                        if (heroStatus == e_playerStatus.IN_DIALOG) {
                            break;
                        }
                        else if (heroStatus == e_playerStatus.ITEM_MENU) {

                            SwtichCharacter(1);

                            if (autoActionControll) {
                                isAutoAction = true;
                            }
                        }
                        else {

                            SwtichCharacter(1);

                            if (autoActionControll) {
                                isAutoAction = true;
                            }
                        }

                        break;

                    case e_messageTypes.INPUT_LB_DOWN:
                        // Same as RB, but it switches to the previous character.
                        if (heroStatus == e_playerStatus.IN_DIALOG) {
                            break;
                        }
                        else if (heroStatus == e_playerStatus.ITEM_MENU) {

                            SwtichCharacter(-1);

                            if (autoActionControll) {
                                isAutoAction = true;
                            }
                        }
                        else {

                            SwtichCharacter(-1);

                            if (autoActionControll) {
                                isAutoAction = true;
                            }
                        }

                        break;

                    case e_messageTypes.HERO_GETDAMAGE:

                        // Only knockback and direct damage act here. Clearing isAttack lets a new
                        // attack start even if a FinishAttack call is still pending.
                        if (((s_Impact)message.data).damageType == e_damageEffectTypes.DAMAGE_KNOCKBACK || ((s_Impact)message.data).damageType == e_damageEffectTypes.DAMAGE_DIRECT) {
                            GetKnockBack(((s_Impact)message.data).force);
                            PlayAnimation("Build", false);
                            isAttack = false;
                        }

                        break;

                    case e_messageTypes.HERO_CAMERAFOCUS:
                        GetCameraFocus();
                        break;

                    default:
                        // Any other message type is only logged.
                        Debug.Log(message.mType);
                        break;
                }
            }
        } // end while loop
    }
}
