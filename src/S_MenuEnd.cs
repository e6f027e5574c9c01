/*
 * End-of-run screen with two buttons. Its title comes from the game manager's end number: 0 means
 * a finished run and 1 to 3 give a loss title. It shows either run metrics or a random tip.
 * Confirming continues, goes to name entry or opens the confirm menu. ResetEndTittle must run
 * before CheckMenuConfirm because it computes the score that the leaderboard test uses.
 */
using UnityEngine;
using System;

public class S_MenuEnd : S_Menu {

    public static S_MenuEnd S;
    private S_Leadboard m_leadboard;
    private int score;
    /// <summary>
    /// Count of tip texts; it must equal the number of cases in ShowGameTips.
    /// </summary>
    private int tipNum = 8;

    private void Awake()
    {
        S = this;
    }


    public override void Enter()
    {
        // This setup runs only on the first Enter; later entries keep the last selection and the
        // cached leaderboard reference.
        if (m_menu == null)
        {
            m_pauseChoose = 1;
            m_menuButtonAmount = 2;
            m_menu = GameObject.Find("EndMenu");
            m_leadboard = S_Leadboard.S;
        }
        SetGUIMenuButtons();
        ResetEndTittle();
        base.Enter();

        // Replaces the origin placement from base.Enter with z = -2.
        m_menu.transform.localPosition = new Vector3(0, 0, -2.0f);
    }

    protected override void CheckMenuConfirm()
    {
        if (m_pauseChoose == 1)
        {
            // A score lower than the fifth entry on the leaderboard, or any score while that slot
            // is unfilled, makes the list, since a lower time is better, and only on difficulty
            // above 0. Those players go to name entry instead of the next level.
            if (m_gameM.GetEndNum() == 0 && (m_leadboard.topPlayers[4].name == null || score < m_leadboard.topPlayers[4].score) && m_gameM.gameDifficulty > 0)
            {
                m_gameM.StopTimeCounting();
                m_gameM.MenuStateTransation(S_MenuName.S);
            }
            else
            {
                // Reloads the scene numbered by gameLevel, then resets the game data.
                m_gameM.GameStatusMove(e_gameStatus.IN_GAME);
                Application.LoadLevel(m_gameM.gameLevel);
                m_gameM.ResetData();
            }
        }
        else if (m_pauseChoose == 2)
        {
            // The confirm menu later reads this menu as its previous state.
            m_gameM.MenuStateTransation(S_MenuConfirm.S);
            m_gameM.StopTimeCounting();
        }
    }

    public void ResetEndTittle()
    {
        GameObject endTitle = m_menu.transform.FindChild("Title").gameObject;
        // An end number outside 0 to 3 leaves the title and tip text unchanged.
        switch (m_gameM.GetEndNum())
        {
            case 0:
                if (m_gameM.GetisInsameModeUnlock())
                {
                    string difficultyName = String.Empty;
                    // -2, 0 and 1 match the values the difficulty select sets; any other value
                    // leaves the name empty. Difficulty 1 also unlocks a further mode.
                    switch(m_gameM.gameDifficulty)
                    {
                        case -2:
                        difficultyName = "Easy";
                        break;
                    case 0:
                        difficultyName = "Normal";
                        break;
                    case 1:
                        difficultyName = "Insame";
			            m_gameM.UnlockHodorMode();
                        break;
                    }
                    int time = m_gameM.GetTimeCounting();
                    // Integer minutes and seconds, two digits each: 125 seconds gives "02:05".
                    string timeString = String.Format("{0:00}:{1:00}", time / 60, time % 60);
                    endTitle.GetComponentInChildren<TextMesh>().text = "Congratulation!!\n" + "you finish the " + difficultyName + " Mode in " + timeString;
                    //Send Result Score to Leadboard
                    m_metric = m_gameM.GetMetric();
                    // Lower is better: leftover mana and bloom are subtracted from the seconds
                    // taken. Example: 300 s with 40 mana and 20 bloom left gives 240, which
                    // replaces the stored time count.
                    score = time - m_metric.manaLeft - m_metric.bloomLeft;
                    m_gameM.SetTimeCounting(score);
                    // Same test as CheckMenuConfirm, so the first button's label matches what
                    // pressing it will do.
                    if ((m_leadboard.topPlayers[4].name == null || score < m_leadboard.topPlayers[4].score) && m_gameM.gameDifficulty > 0)
                    {
                        m_buttons[0].GetComponentInChildren<TextMesh>().text = "Leave Your Name";
                    }
                    else
                    {
                        m_buttons[0].GetComponentInChildren<TextMesh>().text = "Continue";
                    }
                }
                else
                {
                    endTitle.GetComponentInChildren<TextMesh>().text = "Support us on Kickstarter\nto get the extend level and Insame mode!!";
                }
                // Metrics and the web page are shown for every finished run, whether the mode is
                // locked or not.
                ShowMetrics();
                Application.OpenURL("http://www.gamestudio.example/");
                break;
            case 1:
                endTitle.GetComponentInChildren<TextMesh>().text = "Aegis was compromised...";
                ShowGameTips();
                break;
            case 2:
                endTitle.GetComponentInChildren<TextMesh>().text = "Bart was downed by enemies...";
                ShowGameTips();
                break;
            case 3:
                endTitle.GetComponentInChildren<TextMesh>().text = "Clu was downed by enemies...";
                ShowGameTips();
                break;
        }
    }

    public void ShowGameTips()
    {
        GameObject tip = m_menu.transform.FindChild("Tip").gameObject;
        // Integer Random.Range excludes its upper bound, so a tipNum of 8 gives 0 to 7, one per
        // case.
        int tipNumber = UnityEngine.Random.Range(0, tipNum);
        switch(tipNumber){
            case 0:
            tip.GetComponentInChildren<TextMesh>().text = "Unlike Bart's buildings\nClu's traps cannot take damage from enemies and will last a lot longer.";
            break;
        case 1:
            tip.GetComponentInChildren<TextMesh>().text = "The Laser Turret may not have great range like the Auto Turret\nbut it does piercing damage and is great for attacking groups of enemies.";
            break;
        case 2:
            tip.GetComponentInChildren<TextMesh>().text = "The Explode Trap may be one time use but with its powerful area of effect damage\nit's great for taking out groups of enemies or saving Aegis at the last second.";
            break;
        case 3:
            tip.GetComponentInChildren<TextMesh>().text = "The Auto Turret has great range and decent damage but it's fragile.\nTry putting a Defense Block in front of it to prolong its utility.";
            break;
        case 4:
            tip.GetComponentInChildren<TextMesh>().text = "The Slow Trap reduces the speed of enemies by 50%.\nTrying putting them near Offensive Turrets\nto greatly increase the number of attacks a turret can do to an enemy.";
            break;
        case 5:
            tip.GetComponentInChildren<TextMesh>().text = "Stacking a Turret on top of a Defense Block will allow you to hit flying enemies.";
            break;
        case 6:
            tip.GetComponentInChildren<TextMesh>().text = "The Spike Trap can be extremely effective when placed in front of a Defense Block\nenemies will be knocked repeatedly onto it for massive damage.";
            break;
        case 7:
            tip.GetComponentInChildren<TextMesh>().text = "If you notice that a structure is about to be destroyed, Bart can recycle it\nand get back half the cost.";
            break;
        }
    }

    private void ShowMetrics()
    {
        // Writes into the same Tip text that ShowGameTips uses, so a finished run shows metrics
        // there instead of a tip.
        GameObject tip = m_menu.transform.FindChild("Tip").gameObject;
        m_metric = m_gameM.GetMetric();
        tip.GetComponentInChildren<TextMesh>().text =
            "Mana Collect:" + m_metric.manaCollect + "   Mana Spend:" + m_metric.manaSpend + "   Mana Left:" + m_metric.manaLeft + "\n"
            + "Bloom Collect:" + m_metric.bloomCollect + "   Bloom Spend:" + m_metric.bloomSpend + "   Bloom Left:" + m_metric.bloomLeft + "\n"
            + "Hero's left health:" + m_metric.heroHealth + "\n"
            + "Aegis Compromised:" + m_metric.aegisCompromised + " times";
    }

    /// <summary>
    /// Latest metrics snapshot, refreshed from the game manager in ResetEndTittle and ShowMetrics.
    /// </summary>
    s_metric m_metric = new s_metric();
    protected override void HandleUpdateMessage()
    {

        while (m_messageQueue.Count > 0)
        {
            GameMessage message = m_messageQueue.Dequeue();
            switch (message.mType)
            {
                // Up and down wrap between the two buttons: 2 + 1 goes to 1, and 1 - 1 goes to 2.
                case e_messageTypes.AXIS_UP:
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
                // There is no B case, so this menu is left only through A.
                case e_messageTypes.INPUT_A_DOWN:
                    CheckMenuConfirm();
                    break;
            }
        }
    }
}
