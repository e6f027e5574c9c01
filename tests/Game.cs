using System;
using System.Threading;
using UnityEngine;

// Starts the game as the engine does: the host's scene 0 and, as scene 1, a level's placeholders
// (its managers, the menus it opens, the camera, Base and EndCurtain); and reads the menus.
static class Game
{
    public static S_GameManager Start(Action level = null)
    {
        EngineHost.Reset();
        EngineHost.RegisterScene(0, MenuScene.Build);
        EngineHost.RegisterScene(1, level ?? Level);
        EngineHost.LoadScene(0);
        Pad.Send("wait 7.1");
        return S_GameManager.S;
    }

    public static void Level()
    {
        MenuScene.Menus(false);
        GameObject baseObject = Scene.Obj("Base");
        GameObject camera = Scene.Obj("Main Camera");
        camera.Add<Camera>();
        camera.Add<S_Camera>().poi = baseObject;
        Scene.Obj("EndCurtain").Add<SpriteRenderer>();
    }

    // Waits for the leaderboard's pending requests, then runs the frame that reads them.
    public static void WaitWeb()
    {
        foreach (Coroutine c in World.s_coroutines.ToArray())
            if (c.m_waitFor is WWW) SpinWait.SpinUntil(() => ((WWW)c.m_waitFor).isDone, 5000);
        EngineHost.Step();
    }

    public static bool Shown(string menu)
    {
        Vector3 p = GameObject.Find(menu).transform.localPosition;
        return p.x == 0 && p.y == 0;
    }

    // The highlighted button (1-based), 0 if none.
    public static int Lit(string menu)
    {
        Transform root = GameObject.Find(menu).transform;
        for (int i = 1; root.Find("Button" + i) != null; i++)
            if (Scene.CaptionColor(root.gameObject, i) != Color.white) return i;
        return 0;
    }

    public static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }
}
