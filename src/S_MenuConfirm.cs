using UnityEngine;

public class S_MenuConfirm : S_Menu {

    public static S_MenuConfirm S;

    private void Awake()
    {
        S = this;
    }


// When shift into confirm menu let button pointer into default place 
// Each time assign button for 2 once and once again after confirm.
// Once initialize it assign find the first GameObject by name which can solve problem with keep using menuButton value in MenuHolder.
// After object disabled everything is null.
    public override void Enter()
    {
        m_pauseChoose = 1;
        if (m_menu == null)
        {
            m_menuButtonAmount = 2;
            m_menu = GameObject.Find("ConfirmMenu");
        }
        SetGUIMenuButtons();
        base.Enter();

        // From the end menu the root is moved to z -2 so it draws in front of the end screen.
        if (((S_Menu)m_gameM.GetPreviousMenuState()).menuStatu == e_menuStatus.END_MENU)
        {
            m_menu.transform.localPosition = new Vector3(0, 0, -2f);
        }


    }

// Shift to other menu state by which menu enter confirmation, and 2 option result.
// If return, it shift to previous state which is the beginning state using commandPattern 
// Return from confirmation means nothing happend.
// If confirm, it does the main purpose of previous state entering into Confirmation state.
// Such as restart level when user is entering into confirm, and hitting main purpose that is confirm.
    protected override void CheckMenuConfirm()
    {
        // Option 1 goes back to the menu that opened this one, and option 2 carries out that
        // menu's action.
        if (m_pauseChoose == 1)
        {
            //RETURN
            m_gameM.MenuStateTransation(m_gameM.GetPreviousMenuState());
        }
        else if (m_pauseChoose == 2)
        {
            //CONFIRM
            if(((S_Menu)m_gameM.GetPreviousMenuState()).menuStatu == e_menuStatus.START_MENU)
            {
                Debug.Log("Quit");
                Application.Quit();
            }
            else if(((S_Menu)m_gameM.GetPreviousMenuState()).menuStatu == e_menuStatus.PAUSE_MENU)
            {
                m_gameM.GameStatusMove(e_gameStatus.MENU);
                m_gameM.RestartGame();
            }
            else if(((S_Menu)m_gameM.GetPreviousMenuState()).menuStatu == e_menuStatus.END_MENU)
            {
                m_gameM.GameStatusMove(e_gameStatus.MENU);
                m_gameM.RestartGame();
            }
        }
    }

    protected override void HandleUpdateMessage()
    {
        while (m_messageQueue.Count > 0)
        {
            GameMessage message = m_messageQueue.Dequeue();
            switch (message.mType)
            {
                case e_messageTypes.AXIS_UP:
                    // AXIS_UP steps forward and wraps from the last button back to 1.
                    m_pauseChoose++;
                    if (m_pauseChoose == m_menuButtonAmount + 1)
                    {
                        m_pauseChoose = 1;
                    }
                    ReRenderMenu();
                    break;
                case e_messageTypes.AXIS_DOWN:
                    m_pauseChoose--;
                    if (m_pauseChoose == 0)
                    {
                        m_pauseChoose = m_menuButtonAmount;
                    }
                    ReRenderMenu();
                    break;
                case e_messageTypes.INPUT_A_DOWN:
                    CheckMenuConfirm();
                    break;
                case e_messageTypes.INPUT_B_DOWN:
                    m_gameM.MenuStateTransation(m_gameM.GetPreviousMenuState());
                    break;
            }
        }
    }

}
