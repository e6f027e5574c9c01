/*
 * Credit screen: the first Enter finds the CreditMenu object, and after that either A or B returns
 * to the start menu.
 */
using UnityEngine;

public class S_MenuCredit : S_Menu {

    public static S_MenuCredit S;

    private void Awake()
    {
        S = this;
    }

    public override void Enter()
    {
        m_pauseChoose = 1;
        if (m_menu == null)
        {
            // No selectable buttons and no SetGUIMenuButtons call, so no button is filled or
            // tinted.
            m_menuButtonAmount = 0;
            m_menu = GameObject.Find("CreditMenu");
        }

        base.Enter();
    }

    protected override void CheckMenuConfirm()
    {
        m_gameM.MenuStateTransation(S_MenuStart.S);
    }

    protected override void HandleUpdateMessage()
    {
        while (m_messageQueue.Count > 0)
        {
            GameMessage message = m_messageQueue.Dequeue();
            switch (message.mType)
            {
                case e_messageTypes.INPUT_A_DOWN:
                    CheckMenuConfirm();
                    break;
                case e_messageTypes.INPUT_B_DOWN:
                    CheckMenuConfirm();
                    break;
            }
        }
    }
}
