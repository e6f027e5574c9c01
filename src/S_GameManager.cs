/*
 * Runs one persistent, game-wide manager that routes input and game messages and owns the shared
 * state between scenes. It also drives the music cross-fade, split-screen cameras and the
 * end-of-game sequence. Awake claims the static S slot and survives scene loads. The Assign*
 * methods cache the other singletons and HUD objects that most later calls use, so they must run
 * before anything that touches those references. TranslateMessage is the hub: it sends input to
 * the controlling player's hero during play or to the current menu state in menus, and it turns
 * game messages into endings, hero assignment, dialog and damage. Update runs the intro timer, the
 * cross-fade, the split-screen distance check and the play-time counter.
 */
using UnityEngine;
using System.Collections;

public class S_GameManager : MonoBehaviour 
{
    
    /// <summary>
    /// Shared instance that other scripts reach through S_GameManager.S; Awake sets it the first
    /// time and keeps it across scene loads.
    /// </summary>
    public static S_GameManager S;

    /// <summary>
    /// Set to true once this instance owns S, so this instance survives its own Awake check even
    /// when S is already set.
    /// </summary>
    public bool keepThis = false;

    public int currentScene;

    /// <summary>
    /// Cached singletons, null until AssignInputManager, AssignDialogManager and AssignCamera run;
    /// SetTimeScale, dialog handling and camera targeting all dereference them.
    /// </summary>
    private S_InputManager m_inputM;
    private S_DialogManager m_dialogM;
    private S_Camera m_camera;

    /// <summary>
    /// Camera scripts of the two split views, filled by TurnonSplitCamera and later reset by
    /// TurnoffSplitCamera.
    /// </summary>
    private S_Camera[] m_splitCamera = new S_Camera[2];

    /// <summary>
    /// Scene objects found by the names "SplitCamera0" and "SplitCamera1"; entries stay null if no
    /// such object exists.
    /// </summary>
    private GameObject[] splitCameraObject = new GameObject[2];

    /// <summary>
    /// Hero transforms compared by CheckHeroDistance; index 0 is S_HeroBart and index 1 is
    /// S_HeroClu, as set in SetSplitCamera.
    /// </summary>
    private Transform[] m_heros = new Transform[2];

    /// <summary>
    /// Object found by name in SetSplitCamera; the main camera targets it while split mode is on,
    /// and again after a dialog ends in split mode.
    /// </summary>
    private GameObject herosMiddlePoint;
 
    /// <summary>
    /// True while the two split cameras are shown instead of the main camera; CheckHeroDistance
    /// flips it and SetSplitCamera clears it.
    /// </summary>
    private bool isScreenSplit;

    //game wide data
    public e_gameStatus currentGameStatus = e_gameStatus.MENU;

    
    
    //music reference
    public AudioClip a_menuMusic;
    public AudioClip a_gameOverSFX;
    public AudioClip a_GUISelect;


    
    //hold the shift between play/menu
    private bool m_isHerosInDialog = false;
    private e_gameStatus m_previousGameStatus = e_gameStatus.MENU;


    //for hero buildings
    [HideInInspector]
    public S_HerosBuildingData m_heroBuildingData;
    
    //game level progress
    public int gameLevel = 0;
    public int levelSavePoint = 0;

    /// <summary>
    /// Default unlock arrays; ResetBUildingData copies them element by element into the live arrays
    /// below, so each live array must be at least as long as its default (12 and 5 here).
    /// </summary>
    public int[] bartOriginalBuildingData ;
    public int[] cluOriginalBuildingData ;
    
    /// <summary>
    /// Live arrays that Awake fills: the isTesting branch unlocks more entries than the normal
    /// branch.
    /// </summary>
    public int[] cluBuildingData ;
    public int[] bartBuildingData;

    /// <summary>
    /// Ending code read by GetEndNum: 0 from GAME_CLEAR, 1 from GAME_BASEDESTROIED, and 2 or 3 when
    /// shared health runs out, chosen by the damaged hero's name.
    /// </summary>
    private int endGameNum = 0;

    //MultiPlayer Stuff
    private bool isMultiPlayer = false;  
    /// <summary>
    /// Intro window: while this is true Update counts startGameCounter up to 7 seconds, and menu
    /// input is dropped.
    /// </summary>
    private bool isGamejustStart = false;
    private float startGameCounter = 0f;

    /// <summary>
    /// Active menu state and the one it replaced; MenuStateTransation keeps both up to date.
    /// </summary>
    private S_GameState currentMenuState;
    private S_GameState previousMenuState;

    /// <summary>
    /// Latch that lets only the first EndGame call act; ResetData clears it.
    /// </summary>
    private bool isGameEnd = false;

    /// <summary>
    /// Set when PlayerChangeCharacter finds no free hero slot; while true, RB and LB input is not
    /// forwarded. AssignPlayerHero(object) clears it.
    /// </summary>
    private bool m_isHeroSlotFull = false;

    public bool characterChangeControll = false;
    public bool characterJumpControll = false;
    /// <summary>
    /// When true, Update checks hero distance each frame, hero assignment and dialog end leave the
    /// main camera on the midpoint, and RB/LB input is ignored.
    /// </summary>
    public bool splitCameraFunction = false;

    //add sound
    public AudioSource as1;
    /// <summary>
    /// Two looping music sources; PlayMusic starts the new clip on whichever one is idle, and
    /// Update cross-fades between them.
    /// </summary>
    public AudioSource as2;
    /// <summary>
    /// Cross-fade progress from 0 to 1, computed from cfStartTime and cfDuration; isCrossFadingAS1
    /// or isCrossFadingAS2 tells which source is fading in.
    /// </summary>
    private float cflerp;
    private float cfStartTime;
    private float cfDuration;
    private bool isCrossFadingAS1;
    private bool isCrossFadingAS2;

    private bool m_isManagerLoaded = false;
    
    /*---------------------  GUI  --------------------------*/

    private GameObject GUIHeart;
    private GameObject GUIDefenseResource;
    private GameObject GUIOffenseResource;
    private GameObject GUIHeroInfo;

    //single side only two states are available
    private bool m_isChoosing = false;

    //rewire GUI FONT COLOUR
    public Color colorText;

    /// <summary>
    /// Read in Awake to choose the building unlock arrays, so it has to be set in the inspector,
    /// not at runtime.
    /// </summary>
    public bool isTesting = true;
    private bool isHodorModeUnlock = false;
    /*--------------- Dashboard information -----------------*/
    private bool isInsameModeUnlock = true;
    /// <summary>
    /// Play-time clock: Update adds scaled frame time to timeCounter while isStartTimeCounter is
    /// true.
    /// </summary>
    private bool isStartTimeCounter = false;
    private float timeCounter ;

    /// <summary>
    /// Statistics record updated by the resource, health and ending code and returned by GetMetric.
    /// </summary>
    private s_metric m_metric = new s_metric();

    /*****************
     * CONTROLLER
     * 0 -> NULL
     * 1 -> PLAYER_1
     * 2 -> PLAYER_2
     */
    public int[] controller = new int[3] { 0, 0, 0 };

    
    //for checking which hero controlled by who
    // p1 -> 'B' -> hp
    public S_GameEntity[] player = new S_GameEntity[2];

    /*************************************
     * heroMatchInfo[5]
     * 0 -> bart
     * 1 -> clu
     * 2 -> skRed
     * 3 -> skBlue
     * 4 -> skYellow
     * 
     * -1-> empty
     * 0 -> unassigned
     * 1 -> player 1
     * 2 -> player 2 (8 player max)
     */
    public int[] heroMatchInfo = { -1,-1,-1,-1,-1 };
    
    /// <summary>
    /// Bound for every loop over heroMatchInfo; it matches that array's five entries.
    /// </summary>
    private int m_heroAmount = 5;

    /// <summary>
    /// Range limits the inspector slider to -2..2; no shown code reads this value.
    /// </summary>
    [Range(-2, 2)]
    public int gameDifficulty = -2;

    /// <summary>
    /// Single health pool shared by all heroes; SetHeroHp changes it and clamps it at zero.
    /// </summary>
    private int m_totalHealth = 100;

    /*amount in hold resource.
     *1 -> defense resource
     *2 -> offense resource
     *default: 10
     */
    public int[] resourceAmount = { 10,10 };

    /// <summary>
    /// Handles the singleton check, builds the two music sources, hides the cursor and chooses the
    /// building unlock data.
    /// </summary>
    void Awake()
    {
     

        // A second manager that arrives with a later scene is destroyed, so the first one stays
        // the only S.
        if (S != null && !keepThis)
            Destroy(gameObject);
        else
        {
            S = this;
            DontDestroyOnLoad(transform.gameObject);
            keepThis = true;
        }

        // Both sources loop, so a track keeps playing until a cross-fade stops it.
        as1 = gameObject.AddComponent("AudioSource") as AudioSource;
        as2 = gameObject.AddComponent("AudioSource") as AudioSource;

        as1.loop = true;
        as2.loop = true;

        Screen.showCursor = false;

        // These defaults are what ResetBUildingData restores.
        bartOriginalBuildingData = new int[12] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 1, 1, 1 };
        cluOriginalBuildingData = new int[5] { 1, 1, 1, 0, 0 };

        if (!isTesting)
        {
            bartBuildingData = new int[12] { 1, 1, 1, 0, 1, 1, 0, 0, 0, 1, 1, 1 };
            cluBuildingData = new int[5] { 1, 1, 1, 0, 0 };
        }
        else
        {
            bartBuildingData = new int[12]{ 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            cluBuildingData = new int[5] { 1, 1, 1, 1, 0 };
        }
       
    }

    /// <summary>
    /// Sets the HUD text colour, clears per-game data and, in the menu, starts the intro timer and
    /// menu music.
    /// </summary>
    void Start() 
    {
        
        // Colour components run from 0 to 1, so (255,100,32)/255 gives roughly (1, 0.39, 0.13).
        colorText = new Color(255F/255F,100F/255F,32F/255F,255F/255F);
        isGameEnd = false;
        // ResetData sets both resources to 0, so the field initializer of 10 is replaced before
        // play.
        ResetData();

        if (currentGameStatus == e_gameStatus.MENU)
        {
            isGamejustStart = true;
            // Fades the menu music in over 0.5 seconds through the cross-fade in Update.
            PlayMusic(a_menuMusic,0.5f);
        }
    }

    void Update() 
    {
        // Counts in scaled time, so the intro stalls while Time.timeScale is 0; after 7 seconds it
        // enters S_MenuStart.S and menu input starts being accepted.
        if (isGamejustStart)
        {
            startGameCounter += Time.deltaTime;
            if (startGameCounter >= 7f)
            {
                isGamejustStart = false;
                startGameCounter = 0f;
                MenuStateTransation(S_MenuStart.S);
            }
        }

        // Cross-fade: cflerp = (now - start) / duration, clamped to 0..1. With a duration of 0.5,
        // after 0.25 s the incoming source is at 0.5 and the outgoing at 0.5. At 1 the outgoing
        // source is stopped, which frees it for the next PlayMusic.
        if (isCrossFadingAS1)
        {

            if (cflerp < 1.0f)
            {
                cflerp = Mathf.Clamp01((Time.time - cfStartTime) / cfDuration);
                as1.volume = cflerp;
                as2.volume = 1.0f - cflerp;
            }
            if (cflerp >= 1.0f)
            {
                as2.Stop();
                isCrossFadingAS1 = false;
            }

        }
        else if (isCrossFadingAS2)
        {
            if (cflerp < 1.0f)
            {
                cflerp = Mathf.Clamp01((Time.time - cfStartTime) / cfDuration);
                as2.volume = cflerp;
                as1.volume = 1.0f - cflerp;
            }
            if (cflerp >= 1.0f)
            {
                as1.Stop();
                isCrossFadingAS2 = false;
            }
        }


        // Needs m_heros filled, which SetSplitCamera does.
        if (splitCameraFunction)
        {
            CheckHeroDistance();
        }

        // Counter value is read back truncated by GetTimeCounting.
        if (isStartTimeCounter)
        {
            
            timeCounter += Time.deltaTime;
        }

    }

    /// <summary>
    /// Each Assign* method caches a singleton, so it must run after that singleton has set its own
    /// S.
    /// </summary>
    public void AssignInputManager()
    {
        m_inputM = S_InputManager.S;
    }

    public void AssignDialogManager()
    {
        m_dialogM = S_DialogManager.S;
    }

    public void AssignCamera()
    {
        // If split mode is already on when the camera is assigned, the split cameras are looked up
        // and shown at once.
        m_camera = S_Camera.S;
        if (splitCameraFunction)
        {
            splitCameraFunction = true;
            for (int i = 0; i < 2; i++)
            {
                splitCameraObject[i] = GameObject.Find("SplitCamera" + i);
            }
            TurnonSplitCamera();
        }
    }

    public void AssignBuildingData()
    {
        m_heroBuildingData = S_HerosBuildingData.S;
    }

    /// <summary>
    /// Restores the unlock arrays in place, so any code holding references to the live arrays sees
    /// the reset values.
    /// </summary>
    public void ResetBUildingData()
    {
        bartOriginalBuildingData.CopyTo(bartBuildingData,0);
        cluOriginalBuildingData.CopyTo(cluBuildingData,0);
    }

    /// <summary>
    /// Splits the screen at a hero distance of 12.4 or more and merges it below 12.4, with no gap
    /// between the two thresholds; for example, 12.4 splits and 12.39 merges again.
    /// </summary>
    public void CheckHeroDistance()
    {
        if (!isScreenSplit)
        {
            if (Vector3.Distance(m_heros[0].position, m_heros[1].position) >= 12.4f)
            {
                TurnonSplitCamera();
                isScreenSplit = true;
            }
        }
        else
        {
            if (Vector3.Distance(m_heros[0].position, m_heros[1].position) < 12.4f)
            {
                TurnoffSplitCamera();
                isScreenSplit = false;
            }
        }
    }

    /// <summary>
    /// This toggles split mode. The first call looks up the cameras and the midpoint, then points
    /// the main camera at the midpoint. The second call disables both split cameras and the
    /// midpoint follower, and gives the screen back to the main camera.
    /// </summary>
    public void SetSplitCamera()
    {
        if (!splitCameraFunction)
        {
            splitCameraFunction = true;

            for (int i = 0; i < 2; i++)
            {
                splitCameraObject[i] = GameObject.Find("SplitCamera" + i);
            }
           
            m_heros[0] = S_HeroBart.S.transform;
            m_heros[1] = S_HeroClu.S.transform;

            herosMiddlePoint = GameObject.Find("HerosMiddlePoint");
            
            // Enables the midpoint follower so the shared target tracks both heroes.
            herosMiddlePoint.GetComponent<S_HeroMiddlePoint>().enabled = true;
           
            m_camera.SetPoi(herosMiddlePoint);



        }
        else
        {
            // This branch uses splitCameraObject and herosMiddlePoint, so it expects the first
            // branch to have run earlier.
            splitCameraFunction = false;
            for (int i = 0; i < 2; i++)
            {
                splitCameraObject[i].GetComponent<Camera>().enabled = false;
            }
            m_camera.gameObject.GetComponent<Camera>().enabled = true;
            isScreenSplit = false;
            herosMiddlePoint.GetComponent<S_HeroMiddlePoint>().enabled = false;
        }
        
    }

    /// <summary>
    /// Shows the split views and hides the main camera.
    /// </summary>
    public void TurnonSplitCamera()
    {
      
        for (int i = 0; i < 2; i++)
        {
            
            if (splitCameraObject[i] != null)
            {
                
                // Unparents each split camera so it moves on its own.
                splitCameraObject[i].transform.parent = null;
                splitCameraObject[i].GetComponent<Camera>().enabled = true;
                m_splitCamera[i] = splitCameraObject[i].GetComponent<S_Camera>();
                
            }
        }

        m_camera.gameObject.GetComponent<Camera>().enabled = false;

        // Split camera 0 always follows the hero with the larger x. For example, S_HeroBart at x=5
        // and S_HeroClu at x=-3 gives camera 0 on S_HeroBart.
        if (S_HeroBart.S.transform.position.x > S_HeroClu.S.transform.position.x)
        {
            m_splitCamera[0].SetPoi(S_HeroBart.S.gameObject);
            m_splitCamera[1].SetPoi(S_HeroClu.S.gameObject);

        }
        else
        {
            m_splitCamera[0].SetPoi(S_HeroClu.S.gameObject);
            m_splitCamera[1].SetPoi(S_HeroBart.S.gameObject);
        }
        
    }

    /// <summary>
    /// Shows the main camera again, hides both split views and clears their targets.
    /// </summary>
    public void TurnoffSplitCamera()
    {
        m_camera.gameObject.GetComponent<Camera>().enabled = true;

        for (int i = 0; i < 2; i++)
        {

            if (splitCameraObject[i] != null)
            {
                splitCameraObject[i].GetComponent<Camera>().enabled = false;
  
            }
        }

        for (int i = 0; i < 2; i++)
        {
            // Uses the camera scripts stored by TurnonSplitCamera, so split mode must have been
            // turned on before.
            m_splitCamera[i].ResetPoi();
        }
    }
    
    /// <summary>
    /// Finds the HUD counters by name; SetResourceAmount, SetHeroHp and NoResourceAlert write to
    /// them.
    /// </summary>
    public void AssignGUI()
    {
        GUIHeart = GameObject.Find("HeartCount");
        GUIDefenseResource = GameObject.Find("DefenseCount");
        GUIOffenseResource = GameObject.Find("OffenseCount");
    }

    /************
     * @param: int controllerNum - the controller number which player are currently using
     * @param: int heroNum - which hero(if there are more than one hero in Hod) (Sk for Dexter)
     */
    public void AssignController(int controllerNum, int heroNum)
    {
        switch (heroNum)
        {
            case 0: //Bart

               
                break;
            case 1: //Clu
              
               
              
                break;
         
            default:
                break;
        }
    }

    /// <summary>
    /// Re-applies the current mapping. Only slots holding a player number (greater than 0) are
    /// assigned, with the player number passed first and the slot index second.
    /// </summary>
    public void AssignPlayerHero()
    {
        for (int i = 0; i < m_heroAmount; i++)
        {
            if (heroMatchInfo[i] > 0)
            {
                AssignCharacter(heroMatchInfo[i], i);
            }
        }
    }

    /// <summary>
    /// Takes the boxed int[] carried by LEVEL_HEROINFO and stores that same array as the mapping,
    /// then assigns every owned slot.
    /// </summary>
    public void AssignPlayerHero(object newHeroInfo)
    {
        if (newHeroInfo != null)
        {
            m_isHeroSlotFull = false;
            heroMatchInfo = (int[])newHeroInfo;

            for (int i = 0; i < m_heroAmount; i++)
            {
                if (heroMatchInfo[i] > 0)
                {
                    AssignCharacter(heroMatchInfo[i], i);//playernum heronum
                }
            }
        }
    }

    //palyer number, which character
    public void AssignCharacter(int playerNum, int heroNum)
    {
        switch (heroNum)
        {
            case 0: //Bart
                S_HeroBart.S.currentPlayer = playerNum;
                player[playerNum - 1] = S_HeroBart.S;
                if (playerNum == 1)
                {
                    if (!splitCameraFunction)
                        m_camera.SetPoi(S_HeroBart.S.gameObject);
                   
                  
                    S_HeroBart.S.ResumeMovement();
                }
                else
                {
                }
              
              
                break;
            case 1: //Clu
                S_HeroClu.S.currentPlayer = playerNum;
                player[playerNum - 1] = S_HeroClu.S;
                if (playerNum == 1)
                {
                    if (!splitCameraFunction) 
                        m_camera.SetPoi(S_HeroClu.S.gameObject);
                 
                    
                    S_HeroClu.S.ResumeMovement();
                }
                else
                {
                }
             
               
                break;
            case 3:
                S_HeroSK.S.currentPlayer = playerNum;
                player[playerNum - 1] = S_HeroSK.S;
                if (playerNum == 1)
                {
                    if (!splitCameraFunction)
                        m_camera.SetPoi(S_HeroSK.S.gameObject);

                    S_HeroSK.S.ResumeMovement();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves the player from their slot to a free slot (value 0). Direction 1 picks the nearest
    /// free slot above the player's slot, or wraps to the lowest free slot. For example,
    /// {1,0,-1,0,-1} with player 1 picks slot 1. Direction -1 mirrors this. The player is expected
    /// to hold a slot already.
    /// </summary>
    public void PlayerChangeCharacter(int playerNum, int direction)
    {
        int changingSlot = -1;
        int heroSlot = -1;
        if (direction == 1)
        {
            // Every 0 met overwrites changingSlot, so the scan stops at the player's slot with the
            // nearest free slot already found, or keeps going to pick up the wrap-around one.
            for (int i = m_heroAmount - 1; i >= 0;  i--)
            {
                if (heroMatchInfo[i] == 0)
                {
                    changingSlot = i;
                }
                else
                {
                    if (heroMatchInfo[i] == playerNum)
                    {
                        heroSlot = i;
                        if (changingSlot != -1)
                        {
                            break;
                        }
                    }
                }
            }
        }
        else if (direction == -1)
        {
            for (int i = 0; i < m_heroAmount; i++)
            {
                
                if (heroMatchInfo[i] == 0)
                {
                    changingSlot = i;
                    
                }
                else
                {
                    if (heroMatchInfo[i] == playerNum)
                    {
                        heroSlot = i;
                        if (changingSlot != -1)
                        {
                            break;
                        }
                    }
                }
            }
        }

        // No free slot, or a direction other than ±1, marks the slots full and leaves the mapping
        // unchanged.
        if (changingSlot == -1)
        {
            m_isHeroSlotFull = true;
            return;
        }

        // Swaps the ownership: the new slot takes the player and the old slot becomes unassigned.
        heroMatchInfo[changingSlot] = playerNum;
        heroMatchInfo[heroSlot] = 0;
        AssignCharacter(playerNum, changingSlot);
        
    }

    /// <summary>
    /// In the shown code this flag only affects HERO_VISIBLE handling.
    /// </summary>
    public void TurnMultiPlayer(bool turnon)
    {
        isMultiPlayer = turnon;
    }

    /// <summary>
    /// Exits the current state and records it as the previous one, then enters the next. A null
    /// next leaves no current state, and later menu input then reaches no state.
    /// </summary>
    public void MenuStateTransation(S_GameState nextState)
    {
        if (currentMenuState != null)
        {
            currentMenuState.Exit();
            previousMenuState = currentMenuState;
        }

        if (nextState != null)
        {
            currentMenuState = nextState;
            nextState.Enter();
        }
        else
        {
            currentMenuState = null;
        }
    }

    public S_GameState GetPreviousMenuState()
    {
        return previousMenuState;
    }

    /// <summary>
    /// Turns stick input into one menu move per tilt using a 0.5 threshold, with vertical checked
    /// first. For example, (0.3, -0.8) gives AXIS_DOWN and (0.7, 0.6) gives AXIS_UP. It needs
    /// currentMenuState to be set.
    /// </summary>
    private void CheckMenuCursor(Vector2 axis)
    {
        if (!m_isChoosing)
        {
            if (Mathf.Abs(axis.y) >= 0.5f)
            {
                //send a select message here
                PlayShot(a_GUISelect);

                GameMessage message = new GameMessage();
                if (axis.y >= 0.5)
                {
                    message.mType = e_messageTypes.AXIS_UP;
                }
                else if (axis.y <= -0.5)
                {
                    message.mType = e_messageTypes.AXIS_DOWN;
                }
                currentMenuState.TranslateMessage(message);
                m_isChoosing = true;
                

            }
            else if (Mathf.Abs(axis.x) >= 0.5f)
            {
                //send a select message here
                PlayShot(a_GUISelect);
                GameMessage message = new GameMessage();
                if (axis.x >= 0.5)
                {
                    message.mType = e_messageTypes.AXIS_RIGHT;
                }
                else if (axis.x <= -0.5)
                {
                    message.mType = e_messageTypes.AXIS_LEFT;
                }
                currentMenuState.TranslateMessage(message);
                m_isChoosing = true;
            }
        }

        if (Mathf.Abs(axis.y) < 0.5f && Mathf.Abs(axis.x) < 0.5f)
        {
            m_isChoosing = false;
        }
    }

    public int GetEndNum()
    {
        return endGameNum;
    }

    /// <summary>
    /// MENU freezes scaled time and IN_GAME restores it; any other status only updates
    /// currentGameStatus.
    /// </summary>
    public void GameStatusMove(e_gameStatus targetStatus)
    {
        switch (targetStatus)
        {
            case e_gameStatus.IN_GAME:
                SetTimeScale(1.0f);
                break;
            case e_gameStatus.MENU:
                SetTimeScale(0.0f);
                break;
        }
        currentGameStatus = targetStatus;
    }

    /// <summary>
    /// Reloads scene 0 while this manager persists, then restarts the intro timer and menu music.
    /// </summary>
    public void RestartGame()
    {
        Application.LoadLevel(0);
        SetTimeScale(1.0f);
        PlayMusic(a_menuMusic,0.5f);
        isGamejustStart = true;
    }

    /// <summary>
    /// Restores full health and zero resources and clears the dialog and end flags; the HUD text is
    /// not refreshed here.
    /// </summary>
    public void ResetData()
    {
        m_totalHealth = 100;
        m_metric.heroHealth = m_totalHealth;
        m_isHerosInDialog = false;
        isGameEnd = false;
        resourceAmount[0] = 0;
        resourceAmount[1] = 0;
    }

    /// <summary>
    /// Tells the input manager first, so AssignInputManager must have run.
    /// </summary>
    public void SetTimeScale(float time)
    {
        m_inputM.SetTimeScale(time);
        Time.timeScale = time;
    }


    /// <summary>
    /// Turns the heroes on their first call of a dialog; later calls while the dialog is open only
    /// move the camera. characterFace 0 makes the two heroes face each other, -1 faces left and 1
    /// faces right.
    /// </summary>
    void StartDialog(S_GameEntity dialogSpeaker, int characterFace)
    {
        if (!m_isHerosInDialog)
        {
            for (int i = 0; i < m_heroAmount; i++)
            {
                // Any slot holding a hero (0 or higher) takes part, even if no player owns it;
                // only slots 0 and 1 have behaviour.
                if (heroMatchInfo[i] >= 0)
                {
                    switch (i)
                    {
                        case 0: //Bart
                            S_HeroBart.S.MoveIntoDialog();
                            // The hero with the smaller x faces right. For example, S_HeroBart at
                            // x=2 and S_HeroClu at x=6 turns S_HeroBart right and S_HeroClu left.
                            if (characterFace == 0)//both face each other
                            {
                                //if there are more than a player in bart's slot(more than two player in that room), this algorithm doesn't work
                                if (S_HeroBart.S.transform.position.x < S_HeroClu.S.transform.position.x)
                                {
                                    if (!S_HeroBart.S.facingRight)
                                    {
                                        S_HeroBart.S.Flip();
                                    }
                                }
                                else
                                {
                                    if (S_HeroBart.S.facingRight)
                                    {
                                        S_HeroBart.S.Flip();
                                    }
                                }
                            }
                            else
                            {
                                if ((S_HeroBart.S.facingRight && characterFace == -1) ||
                                    (!S_HeroBart.S.facingRight && characterFace == 1))
                                {
                                    S_HeroBart.S.Flip();
                                }
                            }
                            break;
                        case 1: //Clu
                            S_HeroClu.S.MoveIntoDialog();
                            
                            if (characterFace == 0)//both face each other
                            {
                                if (S_HeroClu.S.transform.position.x < S_HeroBart.S.transform.position.x)
                                {
                                    if (!S_HeroClu.S.facingRight)
                                    {
                                        S_HeroClu.S.Flip();
                                    }
                                }
                                else
                                {
                                    if (S_HeroClu.S.facingRight)
                                    {
                                        S_HeroClu.S.Flip();
                                    }
                                }
                            }
                            else
                            {
                                if ((S_HeroClu.S.facingRight && characterFace == -1) ||
                                    (!S_HeroClu.S.facingRight && characterFace == 1))
                                {
                                    S_HeroClu.S.Flip();
                                }
                            }

                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                        case 4:
                            break;
                        default:
                            break;
                    }
                }
            }
            m_isHerosInDialog = true;
        }

        //set poi if the speaker is not a null GO(not max's dialog)
        //poi will still be middle point if it's a null GO
        if (dialogSpeaker != null)
        {
            m_camera.SetPoi(dialogSpeaker.gameObject);  
        }
        
    }

    /// <summary>
    /// Releases the heroes from dialog. A hero still marked IN_DIALOG is set to MOVING and resumed.
    /// The camera then goes back to player 1's hero, or to the midpoint in split mode.
    /// </summary>
    void FinishDialog()
    {

        for (int i = 0; i < m_heroAmount; i++)
        {
            if (heroMatchInfo[i] >= 0)
            {
                switch (i)
                {
                    case 0: //Bart
                        S_HeroBart.S.MoveOutDialog();
                        if (S_HeroBart.S.heroStatus == e_playerStatus.IN_DIALOG)
                        {
                            S_HeroBart.S.heroStatus = e_playerStatus.MOVING;
                            S_HeroBart.S.ResumeMovement();
                        }
                        break;
                    case 1: //Clu
                        S_HeroClu.S.MoveOutDialog();
                        if (S_HeroClu.S.heroStatus == e_playerStatus.IN_DIALOG)
                        {
                            S_HeroClu.S.heroStatus = e_playerStatus.MOVING;
                            S_HeroClu.S.ResumeMovement();
                        }
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    default:
                        break;
                }
            }
        }

        m_isHerosInDialog = false;

        if (!splitCameraFunction)
        {
            // Needs player[0] to have been set by AssignCharacter.
            m_camera.SetPoi(player[0].gameObject);
        }
        else
        {
            m_camera.SetPoi(herosMiddlePoint);//u need to reset it to the mid point when ending the conversation
        }

    }



    /// <summary>
    /// Adds num, which may be negative, to the pool indexed by the enum value, so the value must be
    /// 0 or 1. It then refreshes the HUD and the metrics; no lower clamp applies.
    /// </summary>
    public void SetResourceAmount(e_resourceTypes r, int num)
    {
        resourceAmount[(int) r] += num;

        if (r == e_resourceTypes.RESOURCE_DEFENSE)
        {
            GUIDefenseResource.GetComponent<TextMesh>().text = "" + resourceAmount[(int)r];
            m_metric.manaLeft = resourceAmount[(int)r];
            // Gains add to the collect total, and zero or negative changes go to the spend total,
            // so spend builds up as a negative sum. For example, num -3 lowers manaSpend by 3.
            if (num > 0)
            {
                m_metric.manaCollect+=num;
            }
            else 
            {
                m_metric.manaSpend += num;
            }
        }
        else if (r == e_resourceTypes.RESOURCE_OFFENSE)
        {
            GUIOffenseResource.GetComponent<TextMesh>().text = "" + resourceAmount[(int)r];
            m_metric.bloomLeft = resourceAmount[(int)r];
            if (num > 0)
            {
                m_metric.bloomCollect += num;
            }
            else
            {
                m_metric.bloomSpend += num;
            }
        }
    }

    public int GetResourceAmount(e_resourceTypes recourceType)
    {
        return resourceAmount[(int) recourceType];
    }

    /****************
     * function called when player want to build without enough resource
     */
    public void ShowNoResourceAlert(e_resourceTypes recourceType)
    {
        StartCoroutine(NoResourceAlert(recourceType));
    }

    /****************
     * coroutine for showing tyhe red alert 
     */
    private IEnumerator NoResourceAlert(e_resourceTypes recourceType)
    {
        if (recourceType == e_resourceTypes.RESOURCE_DEFENSE)
        {
            GUIDefenseResource.GetComponentInChildren<TextMesh>().renderer.material.color = Color.red;
        }
        else if (recourceType == e_resourceTypes.RESOURCE_OFFENSE)
        {
            GUIOffenseResource.GetComponentInChildren<TextMesh>().renderer.material.color = Color.red;
        }

        yield return new WaitForSeconds(.2f);

        GUIDefenseResource.GetComponentInChildren<TextMesh>().renderer.material.color = Color.white;
        GUIOffenseResource.GetComponentInChildren<TextMesh>().renderer.material.color = Color.white;
    }

    /// <summary>
    /// Applies a change to the shared pool, clamps it at zero and shows it. On zero, the damaged
    /// hero's name chooses ending 2 or 3, and other names end nothing. For example, health 5 with
    /// damage 8 gives -3, clamped to 0, then an ending.
    /// </summary>
    private void SetHeroHp(S_GameEntity hero, int num)
    {
        m_totalHealth += num;
        if (m_totalHealth < 0)
        {
            m_totalHealth = 0;
        }
        GUIHeart.GetComponent<TextMesh>().text = "" +m_totalHealth;
        m_metric.heroHealth = m_totalHealth;
        if (m_totalHealth <= 0)
            if (hero.name == "Bart")
            {
                EndGame(2);
            }
            else if (hero.name == "Clu")
            {
                EndGame(3);
            }
    }

    /// <summary>
    /// A clear (0) skips the game-over sound and the compromised count; every ending runs the end
    /// camera.
    /// </summary>
    public void EndGame(int endNum)
    {
        if (!isGameEnd)
        {
            if (endNum != 0)
            {
                PlayShot(a_gameOverSFX);
                m_metric.aegisCompromised++;
            }
            endGameNum = endNum;
            StartCoroutine(EndCamera(Time.time));
            
            isGameEnd = true;
        }
    }

    /// <summary>
    /// Points the camera at "Base" and fades in "EndCurtain" with alpha = elapsed / 2, clamped at
    /// 1, in steps of about 0.1 s. For example, after 1 s alpha is 0.5. It then pauses in the menu
    /// and enters S_MenuEnd.S.
    /// </summary>
    private IEnumerator EndCamera(float startEndTime)
    {

        S_Camera.S.SetPoi(GameObject.Find("Base"));

        GameObject curtain = GameObject.Find("EndCurtain");

        float i = 0;
        while (i < 1.0f)
        {
            i =  (Time.time - startEndTime) / 2;
            if (i > 1.0f)
            {
                i = 1.0f;
            }
            curtain.renderer.material.color = new Color(curtain.renderer.material.color.r, curtain.renderer.material.color.g, curtain.renderer.material.color.b, i);
            yield return new WaitForSeconds(.1f);
        }
       

        GameStatusMove(e_gameStatus.MENU);
        MenuStateTransation(S_MenuEnd.S);
       
           
    }

    /// <summary>
    /// A duration of 0 becomes 0.01 so the cross-fade division in Update has a non-zero divisor.
    /// The clip goes on the idle source; if both sources are playing, neither changes.
    /// </summary>
    public void PlayMusic(AudioClip newSong, float duration)
    {
        if (duration == 0)
        {
            duration = 0.01f;
        }
        cflerp = 0.0f;
        cfDuration = duration;
        cfStartTime = Time.time;
        if (!as1.isPlaying)//as1 is playing nothing now
        {
            as1.clip = newSong;
            as1.Play();
            isCrossFadingAS1 = true; //do the cross fadeing for as1

        }
        else if (!as2.isPlaying)
        {
            as2.clip = newSong;
            as2.Play();
            isCrossFadingAS2 = true;
        }
    }

    /// <summary>
    /// Plays over the music without changing its clip.
    /// </summary>
    public void PlayShot(AudioClip newClip)
    {
        audio.PlayOneShot(newClip);
    }

    public void UnlockInsameMode()
    {
        isInsameModeUnlock = true;
    }

    public bool GetisInsameModeUnlock()
    {
        return isInsameModeUnlock;
    }

    public void UnlockHodorMode()
    {
        isHodorModeUnlock = true;
    }

    public bool GetisHodorModeUnlock()
    {
        return isHodorModeUnlock;
    }

    public void StartTimeCounting()
    {
        isStartTimeCounter = true;
    }

    public void StopTimeCounting()
    {
        isStartTimeCounter = false;
    }

    public void ResetTimeCounting()
    {
        timeCounter = 0f;
    }

    /// <summary>
    /// Truncates the seconds, so 65.9 reads as 65.
    /// </summary>
    public int GetTimeCounting()
    {
        return (int)timeCounter;
    }

    public void SetTimeCounting(int time)
    {
        timeCounter = time;
    }

    public s_metric GetMetric()
    {
        return m_metric;
    }

    /// <summary>
    /// Only CLU changes skin; other hero types are ignored.
    /// </summary>
    public void SwitchSkin(e_heroTypes herotype)
    {
        if (herotype == e_heroTypes.CLU)
        {
            S_HeroClu.S.SwitchSkin();
        }
        
    }

    /// <summary>
    /// Routes input by game status: in play to the sender's hero, in menus to the cursor or the
    /// menu state. Non-input messages drive endings, hero mapping, dialog, camera and damage.
    /// </summary>
    public void TranslateMessage(GameMessage message)
    {
        if (message is GameInputMessage)
        {
            if (currentGameStatus == e_gameStatus.IN_GAME)
            {
                //set the target of message (which player of GameEntity component)
                int controllPlayerNum = controller[((GameInputMessage)message).controller_id];
                S_GameEntity currentHero = player[controllPlayerNum - 1];

                switch (message.mType)
                {

                    // Start pauses the game and opens the pause menu.
                    case e_messageTypes.INPUT_START:
                        PlayShot(a_GUISelect);
                        GameStatusMove(e_gameStatus.MENU);
                        MenuStateTransation(S_MenuPause.S);

                        break;
                    case e_messageTypes.INPUT_AXIS:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    case e_messageTypes.INPUT_A_DOWN:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }

                        break;
                    case e_messageTypes.INPUT_A_PRESS:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }

                        break;
                    case e_messageTypes.INPUT_A_UP:
                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }

                        break;
                    case e_messageTypes.INPUT_B_DOWN:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    case e_messageTypes.INPUT_X_DOWN:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    case e_messageTypes.INPUT_X_PRESS:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    case e_messageTypes.INPUT_X_UP:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    case e_messageTypes.INPUT_Y_DOWN:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;

                    case e_messageTypes.INPUT_RB_DOWN:
                        // In split mode these inputs are dropped, the same as when the slots are
                        // full.
                        if (splitCameraFunction) return;               
                        if (!m_isHeroSlotFull && currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    case e_messageTypes.INPUT_LB_DOWN:
                        if (splitCameraFunction) return;
                        if (!m_isHeroSlotFull && currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    case e_messageTypes.INPUT_RT_DOWN:

                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    case e_messageTypes.INPUT_LT_DOWN:
                       
                        if (currentHero != null)
                        {
                            currentHero.TranslateMessage(message);
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (currentGameStatus == e_gameStatus.MENU)
            {
                // Menu input is ignored until the 7-second intro hands over to S_MenuStart.S.
                if (isGamejustStart) return; // skip the player input when tha game is just start (play the most)
                switch (message.mType)
                {
                    case e_messageTypes.INPUT_AXIS:
                        CheckMenuCursor(((GameInputMessage)message).analog);
                       
                        break;
                    case e_messageTypes.INPUT_A_DOWN:
                        // Needs currentMenuState to be set.
                        currentMenuState.TranslateMessage(message);
                       
                        break;
                    case e_messageTypes.INPUT_B_DOWN:
                        currentMenuState.TranslateMessage(message);
                       
                        break;
                    default:
                        break;

                }
            }
        }
        else
        {
            /******************* message checks when the message is a game message ******************/
            switch (message.mType)
            {
                // The numbers passed become the ending code read by GetEndNum.
                case e_messageTypes.GAME_CLEAR:
                    EndGame(0);
                    break;
                case e_messageTypes.GAME_BASEDESTROIED:
                    EndGame(1);
                    break;

                case e_messageTypes.LEVEL_HEROINFO:
                    AssignPlayerHero(message.data);
                    break;

                case e_messageTypes.HERO_INDIALOG:
                    // The destination is the speaker for the camera, and data is the facing code
                    // (0, -1 or 1).
                    StartDialog(message.destination, (int)message.data);
                    break;
                case e_messageTypes.HERO_OUTDIALOG:
                    FinishDialog();
                    break;
                case e_messageTypes.HERO_VISIBLE:
                    if (isMultiPlayer)
                    {
                        // Restores the main camera to the full screen.
                        m_camera.camera.rect = new Rect(0, 0, 1, 1);
                    }
                 
                    break;
                case e_messageTypes.HERO_INVISIBLE:
                    break;

                case e_messageTypes.DIALOG_CONTINUE:
                    m_dialogM.DialogContinue();
                    break;

                case e_messageTypes.HERO_GETDAMAGE:
                    //send hit info to the hero
                    S_HERO hero = (S_HERO)message.destination;
                    hero.TranslateMessage(message);
                    // Damage is negated before it reaches the shared pool; for example, 10 damage
                    // becomes SetHeroHp(-10).
                    SetHeroHp(message.destination, (-1* (int)((s_Impact)message.data).damage));
                    
                    break;
                default:
                    break;
            }
        }
    }

}
