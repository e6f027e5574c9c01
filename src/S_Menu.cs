/*
 * Shared base for the menu states. It fills m_buttons from children of m_menu named Button1 to
 * ButtonN, tints the selected button orange and the rest white, and places the menu at the origin
 * on Enter and at (500, 500, 500) on Exit. Subclasses must set m_menu, and m_menuButtonAmount if
 * they call SetGUIMenuButtons, before these methods run.
 */
using UnityEngine;

public class S_Menu : S_GameState {

    public e_menuStatus menuStatu;

// Menu Attributes
    protected GameObject m_menu;
    /// <summary>
    /// Fixed at 50 slots; only the first m_menuButtonAmount are filled.
    /// </summary>
    protected GameObject[] m_buttons = new GameObject[50];
    private Vector3 outScreenPoint = new Vector3(500, 500, 500);
    /// <summary>
    /// 1-based: a value of k highlights m_buttons[k - 1].
    /// </summary>
    protected int m_pauseChoose = 1;
    protected int m_menuButtonAmount = 4;
    protected bool m_isChoosing;

    protected Color colorText; 

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected virtual void ReRenderMenu()
    {
        for (int i = 0; i < m_menuButtonAmount; i++)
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

    protected virtual void CheckMenuConfirm()
    {

    }

    public override void Enter()
    {
        base.Enter();
        m_menu.transform.localPosition = Vector3.zero;
    }

    public override void Exit()
    {
        base.Exit();
        m_menu.transform.localPosition = outScreenPoint;
    }
 
// Assign buttons into an array;
    protected virtual void SetGUIMenuButtons()
    {
        for (int i = 0; i < m_menuButtonAmount; i++)
        {
            m_buttons[i] = m_menu.transform.FindChild("Button" + (i + 1)).gameObject;
        }
        colorText = new Color(1f, 0.4f, 0.125f, 1);
        ReRenderMenu();
    }
    
}
