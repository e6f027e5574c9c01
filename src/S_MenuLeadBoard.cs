/*
 * Shows the top five leaderboard entries as a name and an mm:ss time in the Rank1 to Rank5
 * children, and returns to the start menu on A or B.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class S_MenuLeadBoard : S_Menu {

    public static S_MenuLeadBoard S;

    private S_Leadboard m_leadboard;
    /// <summary>
    /// Local copy of the board, refreshed on every Enter before drawing.
    /// </summary>
    private s_leaderboardData[] topPlayers = new s_leaderboardData[5];
    private Transform[] leadName = new Transform[5];

    private void Awake()
    {
        S = this;
    }

    public override void Enter()
    {
        m_pauseChoose = 1;
        m_leadboard = S_Leadboard.S;
        if (m_menu == null)
        {
            m_menuButtonAmount = 0;
            m_menu = GameObject.Find("LeadBoard");
            // The rank transforms are looked up once, on the first Enter, and reused after that.
            for (int i = 1; i <= 5; i++)
            {
                leadName[i-1] = m_menu.transform.Find("Rank" + i);
            }
        }

        base.Enter();
        ShowTopPlayers();
    }

    protected override void CheckMenuConfirm()
    {
        m_gameM.MenuStateTransation(S_MenuStart.S);
    }
    protected void ShowTopPlayers()
    {
        m_leadboard.topPlayers.CopyTo(topPlayers, 0);
        for (int i = 0; i < 5; i++)
        {
            // A null name marks an empty slot; its text objects keep whatever they showed before.
            if (topPlayers[i].name != null)
            {
                leadName[i].Find("RankName").GetComponent<TextMesh>().text = topPlayers[i].name;
                // The score is cast to whole seconds and then split into minutes and seconds: 245
                // gives "04:05".
                string timeString = String.Format("{0:00}:{1:00}", (int)topPlayers[i].score / 60, (int)topPlayers[i].score % 60);
                leadName[i].Find("RankTime").GetComponent<TextMesh>().text = timeString;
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
