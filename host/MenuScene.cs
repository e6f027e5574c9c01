using UnityEngine;

// Scene 0 as the editor would hold it: the managers and the menus, named as the scripts look them
// up, with their inspector values. Placeholders only: text meshes stand for the art.
public static class MenuScene
{
    // Where the leaderboard finds the score server.
    public static string scoreAddress = "http://127.0.0.1:8765/api/";

    public static void Build()
    {
        GameObject manager = Obj("GameManager", null);
        manager.SetActive(false);
        manager.AddComponent("AudioSource");
        S_GameManager gm = (S_GameManager)manager.AddComponent("S_GameManager");
        gm.a_menuMusic = Clip("MenuMusic");
        gm.a_gameOverSFX = Clip("GameOver");
        gm.a_GUISelect = Clip("Select");
        manager.SetActive(true);
        Menus(true);
    }

    // The input manager, the leaderboard and the menus: all of them in scene 0, those a level
    // opens (pause, tutorial, end, name entry, confirm) in a level.
    public static void Menus(bool scene0)
    {
        Obj("InputManager", null).AddComponent("S_InputManager");
        S_Leadboard board = (S_Leadboard)Obj("Leadboard", null).AddComponent("S_Leadboard");
        board.serviceAddress = scoreAddress;
        GameObject holder = Obj("MenuHolder", null);
        if (scene0)
        {
            Menu(holder, "S_MenuStart", e_menuStatus.START_MENU, "StartMenu", "New Game", "Continue", "Leaderboard", "Credits", "Quit");
            Menu(holder, "S_MenuDificultySelect", 0, "DifficultySelectMenu", "Easy", "", "Normal", "", "Insame");
            Transform leadBoard = Menu(holder, "S_MenuLeadBoard", 0, "LeadBoard");
            Text("Title", leadBoard, "Leaderboard");
            for (int i = 1; i <= 5; i++)
            {
                Transform rank = Obj("Rank" + i, leadBoard).transform;
                Text("RankName", rank, "");
                Text("RankTime", rank, "");
            }
            Text("Text", Menu(holder, "S_MenuCredit", e_menuStatus.CREDIT_MENU, "CreditMenu"), "Credits: design, code, art, music. Thanks for playing!");
        }
        Menu(holder, "S_MenuConfirm", e_menuStatus.CONFIRM_MENU, "ConfirmMenu", "No", "Yes");
        Menu(holder, "S_MenuPause", e_menuStatus.PAUSE_MENU, "PauseMenu", "Resume", "Restart", "Tutorial", "Skip Tutorial", "Quit");
        Transform tutor = Menu(holder, "S_MenuTutor", 0, "TutorialGroup");
        for (int i = 1; i <= 9; i++) Text("Tutor" + i, tutor, "Tutorial page " + i).transform.localPosition = new Vector3(0, 0, -100);
        Transform end = Menu(holder, "S_MenuEnd", e_menuStatus.END_MENU, "EndMenu", "Continue", "Quit");
        Text("Title", end, "");
        Text("Tip", end, "");
        string[] grid = new string[41];
        for (int i = 0; i < 40; i++) grid[i] = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-_.!".Substring(i, 1);
        grid[40] = "Submit";
        Text("Name", Menu(holder, "S_MenuName", 0, "NameMenu", grid), "");
    }

    // A menu script on the holder, and its root off screen with Button1..N.
    static Transform Menu(GameObject holder, string script, e_menuStatus status, string root, params string[] captions)
    {
        ((S_Menu)holder.AddComponent(script)).menuStatu = status;
        Transform menu = Obj(root, null).transform;
        menu.localPosition = new Vector3(500, 500, 500);
        for (int i = 0; i < captions.Length; i++) Text("Button" + (i + 1), menu, captions[i]);
        return menu;
    }

    static GameObject Text(string name, Transform parent, string text)
    {
        GameObject go = Obj(name, parent);
        ((TextMesh)go.AddComponent("TextMesh")).text = text;
        go.AddComponent("MeshRenderer");
        return go;
    }

    static GameObject Obj(string name, Transform parent)
    {
        GameObject go = new GameObject();
        go.name = name;
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }
}
