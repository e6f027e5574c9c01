/*
 * Turns Unity input into GameInputMessage objects and hands each one to the game manager's
 * TranslateMessage, every frame, for each enabled controller index. Start registers with the game
 * manager and counts joysticks. Update reads axes and buttons for indices 0 through that count and
 * skips any index whose controller[] entry is 0. The controller[] array and isKeyboardSeperate are
 * the shared state that decides which indices are read and how sticks are merged; TurnMultiPlayer
 * and the disconnect check rewrite both. A debug OnGUI panel switches levels, difficulty, split
 * camera, trigger handling and skins.
 */
using UnityEngine;

public class S_InputManager : MonoBehaviour {

    /// <summary>
    /// Set to the most recent instance in Awake, so other scripts reach the input manager through
    /// this field.
    /// </summary>
    public static S_InputManager S;

    //Number of Controller connected
    private int m_controllerAmount;

    //Inner message buffer that contains all of the buttonDown event
    private GameInputMessage m_message;

    //GameManager ref
    private S_GameManager m_gameM;

    //Used for 1 player playing with keyboard
    public bool isKeyboardSeperate;

    //Check if the game is pausing
    private bool isGamePause;

    //Switch by GUI button that open the trigger button function as "Y" button with controllers
    private bool isTriggerFunctionOn;
    /// <summary>
    /// Latch for trigger axes above index 0. It is set when a nonzero trigger value sends a message
    /// and cleared only when the axis reads exactly 0, so a held trigger sends one message. One
    /// flag covers every index above 0.
    /// </summary>
    private bool isTriggerUsed;

    //Switch by GUI button that makes the GUI buttons in the inspector appear or disappear.
	private bool isGUIButtonsOn;

    //GameGUI camera ref
    private Camera GUICamera;

    //Level switching number used by Level switching GUI button
    private int tmpLevel;

    private void Awake()
    {
        S = this;
    }   
    
    private void Start()
    {

        m_gameM = S_GameManager.S;
        m_gameM.AssignInputManager();
        // The joystick count bounds the Update loop, which runs over indices 0 to this count
        // inclusive, and is the baseline for detecting disconnection. Example: one pad gives 1, so
        // Update reads indices 0 and 1.
        m_controllerAmount = Input.GetJoystickNames().Length;
        // With exactly one pad, slots 0 and 1 are both enabled and input is merged into one
        // player. Any other count keeps whatever controller[] and isKeyboardSeperate already held.
        if(m_controllerAmount == 1)
        {
            m_gameM.controller[0] = 1;
            m_gameM.controller[1] = 1;
            isKeyboardSeperate = false;
        }

        if (GameObject.Find("GUICamera") != null)
        {
            // Only fetched when the object exists; RecordButtonOn assumes it was found.
            GUICamera = GameObject.Find("GUICamera").GetComponent<Camera>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        //Check for controller lost situation 
        //Turn into single player / keyboard may encounter bug
	    if ( (m_controllerAmount != 0) && (Input.GetJoystickNames().Length == 0)){
		    // Reached only when a nonzero count drops to zero joysticks. The count becomes 0 so
		    // Update reads index 0 alone, slot 0 is enabled, slot 1 is disabled and the separate
		    // layout is used.
		    m_controllerAmount = 0;
		    m_gameM.controller[0] = 1;
		    m_gameM.controller[1] = 0;
		    isKeyboardSeperate = true;
		    Debug.Log( "Controller Missing");
	    }

        //Check for buttons
	    for ( int i = 0; i <= m_controllerAmount; ++i ){
            if (m_gameM.controller[i] != 0)
            {
                //Check for Analog stick input
                //Keyboard Seperate
                if (isKeyboardSeperate || i >= 2)
                {
                    // Separate layout, or any index from 2 up: each index sends its own stick
                    // reading under its own controller_id.
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_AXIS;
                    // While paused, the raw axis value is read without sensitivity or gravity
                    // smoothing; otherwise the smoothed GetAxis value is used.
                    if (isGamePause)
                    {
                        m_message.analog.x = Input.GetAxisRaw("L_XAxis_" + i);
                        m_message.analog.y = Input.GetAxisRaw("L_YAxis_" + i);
                    }
                    else
                    {
                        m_message.analog.x = Input.GetAxis("L_XAxis_" + i);
                        m_message.analog.y = Input.GetAxis("L_YAxis_" + i);
                    }
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }
                //Keyboard together
                else if (!isKeyboardSeperate && i == 0)
                {
                    // Merged layout, index 0 only: one stick message is built from index 0 or, if
                    // that stick is idle, from index 1. Index 1 gets no stick message of its own
                    // in this layout.
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_AXIS;
                    if (isGamePause)
                    {
                        m_message.analog.x = Input.GetAxisRaw("L_XAxis_" + i);
                        m_message.analog.y = Input.GetAxisRaw("L_YAxis_" + i);
                    }
                    else
                    {
                        m_message.analog.x = Input.GetAxis("L_XAxis_" + i);
                        m_message.analog.y = Input.GetAxis("L_YAxis_" + i);
                    }
                    // Falls back to index 1 only when both axes of index 0 read exactly zero.
                    // Example: index 0 idle and index 1 at (0.5, 0) sends (0.5, 0) with
                    // controller_id 1.
                    if (m_message.analog == Vector2.zero)
                    {
                        i = 1;
                        if (isGamePause)
                        {
                            m_message.analog.x = Input.GetAxisRaw("L_XAxis_" + i);
                            m_message.analog.y = Input.GetAxisRaw("L_YAxis_" + i);
                        }
                        else
                        {
                            m_message.analog.x = Input.GetAxis("L_XAxis_" + i);
                            m_message.analog.y = Input.GetAxis("L_YAxis_" + i);
                        }
                    }
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                    // Restores the loop index to 0 so the button checks below read index 0, and
                    // the loop's ++i then continues at 1.
                    i = 0;
                }

                // Each check builds a fresh message, so one frame can send several for one index.
                // For example, A_DOWN and A_PRESS both go out on the frame A goes down.
                if (Input.GetButtonDown("A_" + i)){
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_A_DOWN;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }
                if (Input.GetButton("A_" + i))
                {
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_A_PRESS;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }
                if (Input.GetButtonUp("A_" + i))
                {
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_A_UP;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }

                if (Input.GetButtonDown("B_" + i)){
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_B_DOWN;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }

                if (Input.GetButtonDown("X_" + i)){
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_X_DOWN;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }
                if (Input.GetButton("X_" + i))
                {
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_X_PRESS;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }
                if (Input.GetButtonUp("X_" + i))
                {
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_X_UP;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }

                if (Input.GetButtonDown("Y_" + i)){
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_Y_DOWN;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }

                if (Input.GetButtonDown("RB_" + i)){
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_RB_DOWN;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }

                if (Input.GetButtonDown("LB_" + i)){
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_LB_DOWN;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }

                //Check for trigger button, trigger is usually window mapping in x axis
                //Thus, it only works in window machine with trigger function on.
                //Keyboard users cannot control it because they are mapped as 2 buttons
                if (isTriggerFunctionOn)
                {
                    if (i == 0 && Input.GetButtonDown("TriggersR_" + i))
                    {
                        m_message = new GameInputMessage();
                        m_message.mType = e_messageTypes.INPUT_RT_DOWN;
                        m_message.controller_id = i;
                        m_gameM.TranslateMessage(m_message);
                    }
                    if (i == 0 && Input.GetButtonDown("TriggersL_" + i))
                    {
                        m_message = new GameInputMessage();
                        m_message.mType = e_messageTypes.INPUT_LT_DOWN;
                        m_message.controller_id = i;
                        m_gameM.TranslateMessage(m_message);
                    }
                    //Somehow Trigger function only works for controller we haven't seperate it.
                    if (i > 0 && Input.GetAxisRaw("TriggersR_" + i) != 0)
                    {
                        if (!isTriggerUsed)
                        {
                            Debug.Log(Input.GetAxisRaw("TriggersR_" + i));
                            float inputTrigger = Input.GetAxisRaw("TriggersR_" + i);
                            isTriggerUsed = true;
                            m_message = new GameInputMessage();
                            if (inputTrigger > 0)
                            {
                                m_message.mType = e_messageTypes.INPUT_RT_DOWN;
                            }
                            else
                            {
                                m_message.mType = e_messageTypes.INPUT_LT_DOWN;
                            }
                            m_message.controller_id = i;
                            m_gameM.TranslateMessage(m_message);
                        }
                    }
                    else if (i > 0 && Input.GetAxisRaw("TriggersR_" + i) == 0)
                    {
                        isTriggerUsed = false;
                    }
                }

                //Check for START button / ENTER key
                if (Input.GetButtonDown("Start_" + i))
                {
                    m_message = new GameInputMessage();
                    m_message.mType = e_messageTypes.INPUT_START;
                    m_message.controller_id = i;
                    m_gameM.TranslateMessage(m_message);
                }
            }
	    }
    }


    /// <summary>
    /// Only records whether the given scale is zero; it does not change Time.timeScale. Any nonzero
    /// value, such as 0.5, counts as not paused.
    /// </summary>
    public void SetTimeScale ( float time ){
	    if ( time == 0.0f ){
		    isGamePause = true;
	    }
	    else{
		    isGamePause = false;
	    }
    }

    private void OnGUI()
    {
        if (isGUIButtonsOn)
        {
            //To Swtich between Levels
            if (GUI.Button(new Rect(0, 0, 80, 20), "Next Level"))
            {
                // tmpLevel starts at 0, so the first press loads scene index 1. The game data is
                // reset before the load call.
                tmpLevel++;      
                m_gameM.ResetData();
                Application.LoadLevel(tmpLevel);
            }
            if (GUI.Button(new Rect(80, 0, 80, 20), "Pre. Level"))
            {
                tmpLevel--;
                m_gameM.ResetData();
                Application.LoadLevel(tmpLevel);
            }
            if (GUI.Button(new Rect(0, 20, 100, 20), "Multi Player"))
            {
                TurnMultiPlayer();
            }
            if (GUI.Button(new Rect(0, 40, 80, 20), "Open URL"))
            {
                Debug.Log("Open KickStarter Website");
                Application.OpenURL("http://www.gamestudio.example/contact.html");
            }
            if (GUI.Button(new Rect(0, 60, 80, 20), "SplitCamera"))
            {
                m_gameM.SetSplitCamera();
            }
            if (GUI.Button(new Rect(0,80,80,20), "TriggerFun."))
            {
                isTriggerFunctionOn = !isTriggerFunctionOn;
            }
            // GUI.Button is evaluated first, so the button is drawn even without a GUI camera; the
            // toggle happens only when Start found one.
            if (GUI.Button(new Rect(0,100,80,20),"GUI_Option.") && GUICamera != null)
            {
                GUICamera.camera.enabled = !GUICamera.camera.enabled;
            }
            //Switch between difficulty by hitting button
            if (GUI.Button(new Rect(0,140,60,20), "Easy"))
            {
                // The values -2, 0 and 1 match what the difficulty select menu produces from its
                // choices 1, 3 and 5, and what the end menu names Easy, Normal and Insame.
                m_gameM.gameDifficulty = -2;
            }
            if (GUI.Button(new Rect(60,140,60,20), "Normal"))
            {
                m_gameM.gameDifficulty = 0;
            }
            if (GUI.Button(new Rect(120,140,60,20), "Insame"))
            {
                m_gameM.gameDifficulty = 1;
            }
            if (GUI.Button(new Rect(0, 180, 120, 20), "Clu_Skin"))
            {
                m_gameM.SwitchSkin(e_heroTypes.CLU);
            }
        }
    }

    private void TurnMultiPlayer()
    {
        // Already separate: merges back into one player. Slot 1 stays enabled only if a joystick
        // exists, and the game manager is told multiplayer is off.
        if (isKeyboardSeperate)
        {
            Debug.Log("DISABLE_MULTI");
            m_gameM.controller[0] = 1;
            if(m_controllerAmount != 0)
            {
                m_gameM.controller[1] = 1;
            }
            else
            {
                m_gameM.controller[1] = 0;
            }
            isKeyboardSeperate = false;
            m_gameM.TurnMultiPlayer(false);
        }
        else if (m_controllerAmount != 0)
        {
            // Splitting needs at least one joystick; with none, neither branch runs and the press
            // does nothing. Update tests the slot value 2 only against 0.
            Debug.Log("Multi");
            m_gameM.controller[0] = 1;
            m_gameM.controller[1] = 2;
            isKeyboardSeperate = true;

            // Player two takes the hero value that player one does not hold. If heroMatchInfo[0]
            // is 1, player two gets 2 and AssignCharacter(2, 1); otherwise it gets 1 and
            // AssignCharacter(2, 0).
            if (m_gameM.heroMatchInfo[0] == 1)
            {
                m_gameM.AssignCharacter(2, 1);
                m_gameM.heroMatchInfo[1] = 2;
            }
            else
            {
                m_gameM.AssignCharacter(2, 0);
                m_gameM.heroMatchInfo[1] = 1;
            }
            m_gameM.TurnMultiPlayer(true);
        }
    }

    void RecordButtonOn()
    {
        GUICamera.camera.enabled = !GUICamera.camera.enabled;

    }

}
