/*
 * Checks the menu start-up: the game manager's music source fades in over the first second, the
 * manager is kept across loads, and the start menu stays off screen at (500, 500, 500) until the
 * intro ends.
 */
using UnityEngine;
using Xunit;

public class StartUpTests
{
    // The manager wakes and persists, the menu music fades in, and the start menu opens after
    // the 7 s intro; input before that is ignored.
    [Fact]
    public void MenuMusicFadesInAndStartMenuOpensAfterIntro()
    {
        EngineHost.Reset();
        AudioClip music = new AudioClip();
        S_GameManager gm = Scene.Obj("GameManager").Add<S_GameManager>();
        gm.a_menuMusic = music;
        Scene.Obj("InputManager").Add<S_InputManager>();
        GameObject startMenu = Scene.Menu("StartMenu", 5);
        Scene.Obj("MenuStart").Add<S_MenuStart>();

        EngineHost.Step();
        Assert.Same(music, gm.as1.clip);
        Assert.True(gm.as1.isPlaying);
        Assert.True(gm.as1.volume < 0.1f);
        EngineHost.Run(1f);
        Assert.Equal(1f, gm.as1.volume);
        Assert.True(gm.transform.gameObject.m_keepOnLoad);

        // This stick push comes during the intro and must not move the cursor.
        EngineHost.SetAxis("L_YAxis_0", -1f);
        EngineHost.Step();
        EngineHost.SetAxis("L_YAxis_0", 0f);
        EngineHost.Run(4.8f);
        Assert.Equal(new Vector3(500, 500, 500), startMenu.transform.localPosition);

        // About 7.3 s have now passed, after the 7 s intro, so the menu is at the origin. Button 1
        // is lit orange and Button 2 is plain white.
        EngineHost.Run(1.5f);
        Assert.Equal(Vector3.zero, startMenu.transform.localPosition);
        Assert.Equal(new Color(1f, 0.4f, 0.125f, 1f), Scene.CaptionColor(startMenu, 1));
        Assert.Equal(Color.white, Scene.CaptionColor(startMenu, 2));
    }
}
