using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static string[] Down(int n, params string[] then) { return Enumerable.Repeat("down", n).Concat(then).ToArray(); }

    // One pad through S_InputManager: one cursor step per stick push; a held stick doesn't repeat.
    [Fact]
    public void OneCursorStepPerStickPush()
    {
        Game.Start();
        EngineHost.SetAxis("L_YAxis_0", -1f);
        EngineHost.Step(30);
        Assert.Equal(2, Game.Lit("StartMenu"));
        EngineHost.SetAxis("L_YAxis_0", 0f);
        EngineHost.Step();
        Pad.Send("down");
        Assert.Equal(3, Game.Lit("StartMenu"));
    }

    // The cursor wraps; each choice opens its menu; continue needs a save point; the arrow code
    // unlocks Insame.
    [Fact]
    public void StartMenuWrapsAndOpensEachChoice()
    {
        S_GameManager gm = Game.Start();
        Pad.Send("up");
        Assert.Equal(5, Game.Lit("StartMenu"));
        Pad.Send("down");
        Assert.Equal(1, Game.Lit("StartMenu"));
        string[] opens = { "DifficultySelectMenu", "StartMenu", "LeadBoard", "CreditMenu", "ConfirmMenu" };
        for (int i = 0; i < 5; i++)
        {
            Pad.Send(Down(i + 1 - Game.Lit("StartMenu"), "a"));
            Assert.True(Game.Shown(opens[i]), opens[i]);
            Pad.Send("b");
            Assert.True(Game.Shown("StartMenu"));
        }
        Assert.Empty(EngineHost.LoadedLevels);

        typeof(S_GameManager).GetField("isInsameModeUnlock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gm, false);
        Pad.Send("up", "up", "down", "down", "left", "right", "left", "right");
        Assert.True(gm.GetisInsameModeUnlock());

        gm.levelSavePoint = 2;
        gm.gameLevel = 1;
        Pad.Send(Down(1, "a"));
        Assert.Equal(new[] { 1 }, EngineHost.LoadedLevels);
        Assert.Equal(e_gameStatus.IN_GAME, gm.currentGameStatus);
    }

    // Easy, Normal and Insame set −2, 0 and 1, go in game at level 1 and load it; B goes back.
    [Fact]
    public void DifficultySelectStartsLevelOne()
    {
        string[] keys = { "up", "wait 0", "down" };
        int[] difficulty = { -2, 0, 1 };
        for (int i = 0; i < 3; i++)
        {
            S_GameManager gm = Game.Start();
            Pad.Send("a");
            Assert.Equal(3, Game.Lit("DifficultySelectMenu"));
            Pad.Send(keys[i], "a");
            Assert.Equal(difficulty[i], gm.gameDifficulty);
            Assert.Equal(e_gameStatus.IN_GAME, gm.currentGameStatus);
            Assert.Equal(1, gm.gameLevel);
            Assert.Equal(new[] { 1 }, EngineHost.LoadedLevels);
        }
        Game.Start();
        Pad.Send("a", "b");
        Assert.True(Game.Shown("StartMenu"));
    }

    // The credits show; A or B goes back.
    [Fact]
    public void CreditsShowAndGoBack()
    {
        Game.Start();
        Pad.Send(Down(3, "a"));
        Assert.True(Game.Shown("CreditMenu"));
        Pad.Send("a");
        Assert.True(Game.Shown("StartMenu"));
        Pad.Send(Down(3, "a", "b"));
        Assert.True(Game.Shown("StartMenu"));
    }

    // Yes quits from the start menu and restarts (scene 0, intro again) from pause and end;
    // no and B go back to the menu the confirm came from.
    [Fact]
    public void ConfirmQuitsOrRestarts()
    {
        S_GameManager gm = Game.Start();
        Pad.Send("up", "a");
        Assert.True(Game.Shown("ConfirmMenu"));
        Pad.Send("a");
        Assert.True(Game.Shown("StartMenu"));
        Pad.Send("up", "a", "b");
        Assert.True(Game.Shown("StartMenu"));
        Assert.False(EngineHost.QuitRequested);
        Pad.Send("up", "a", "down", "a");
        Assert.True(EngineHost.QuitRequested);

        gm = Game.Start();
        Pad.Send("a", "a", "start", "up", "a", "b");
        Assert.True(Game.Shown("PauseMenu"));
        Pad.Send("a", "down", "a");
        Assert.Equal(new[] { 1, 0 }, EngineHost.LoadedLevels);
        Pad.Send("wait 7.1");
        Assert.True(Game.Shown("StartMenu"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Single(World.s_objects, o => o.name == "GameManager");

        Pad.Send("a", "a");
        gm.EndGame(1);
        Pad.Send("wait 2.5", "down", "a", "a");
        Assert.True(Game.Shown("EndMenu"));
        Pad.Send("a", "down", "a");
        Assert.Equal(new[] { 1, 0, 1, 0 }, EngineHost.LoadedLevels);
    }
}
