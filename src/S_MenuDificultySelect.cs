/*
 * Difficulty picker over five button children in which only indices 0, 2 and 4 are choices, so the
 * 1-based selection moves in steps of 2 among 1, 3 and 5. Confirming maps the choice to a
 * difficulty value and starts a fresh game at scene 1.
 */
using UnityEngine;

public class S_MenuDificultySelect : S_Menu {

    public static S_MenuDificultySelect S;

    bool isInsamemodeUnlock;

    private void Awake()
    {
        S = this;
    }

    public override void Enter()
    {
        isInsamemodeUnlock = m_gameM.GetisInsameModeUnlock();
        // Starts at 3, the middle choice, which confirms as difficulty 0.
        m_pauseChoose = 3;
        if (m_menu == null)
        {
            m_menuButtonAmount = 5;
            m_menu = GameObject.Find("DifficultySelectMenu");
        }
        SetGUIMenuButtons();
        base.Enter();

        // m_buttons[4] is the fifth child and the third choice. It is hidden while that mode is
        // locked, and the navigation below skips it.
        if (isInsamemodeUnlock)
        {
            m_buttons[4].GetComponentInChildren<MeshRenderer>().enabled = true;
        }
        else
        {
            m_buttons[4].GetComponentInChildren<MeshRenderer>().enabled = false;
        }
    }

    protected override void CheckMenuConfirm()
    {
        // Choice 5 becomes 4, so choice minus 3 gives -2, 0 and 1 for choices 1, 3 and 5.
        if(m_pauseChoose == 5)
        {
            m_pauseChoose = 4;
        }
        m_gameM.gameDifficulty = (m_pauseChoose - 3);
        m_gameM.currentGameStatus = e_gameStatus.IN_GAME;
        m_gameM.gameLevel = 1;
        m_gameM.levelSavePoint = 0;
        Application.LoadLevel(1);
        m_gameM.ResetData();
    }

    protected override void ReRenderMenu()
    {
        // Steps by 2 so only the three choice buttons are tinted; the children between them are
        // left as they are.
        for (int i = 0; i < m_menuButtonAmount; i += 2)
        {
            if (i == m_pauseChoose - 1)
            {
                m_buttons[i].GetComponentInChildren<TextMesh>().renderer.material.color = colorText;
            }
            else
            {
                m_buttons[i].GetComponentInChildren<TextMesh>().renderer.material.color = Color.white;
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
                    // Moving up from 1 wraps to 5, or to 3 while choice 5 is locked.
                    m_pauseChoose -= 2;
                    if (m_pauseChoose <= 0)
                    {
                        m_pauseChoose = m_menuButtonAmount;
                        if (!isInsamemodeUnlock)
                        {
                            m_pauseChoose = 3;
                        }
                    }
                    ReRenderMenu();
                    break;
                case e_messageTypes.AXIS_DOWN:
                    m_pauseChoose += 2;
                    // Locked, moving down past 3 wraps to 1; unlocked, moving past 5 wraps to 1.
                    // Example: unlocked at 5, down gives 7, which wraps to 1.
                    if(!isInsamemodeUnlock && (m_pauseChoose > 3))
                    {
                        m_pauseChoose = 1;
                    }
                    else if (m_pauseChoose > m_menuButtonAmount)
                    {
                        m_pauseChoose = 1;
                    }
                    ReRenderMenu();
                    break;
                case e_messageTypes.INPUT_A_DOWN:
                    CheckMenuConfirm();
                    break;
                case e_messageTypes.INPUT_B_DOWN:
                    m_gameM.MenuStateTransation(S_MenuStart.S);
                    break;
            }
        }
    }
}
