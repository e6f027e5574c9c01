/*
 * Drives a level through the pause menu. Game.Start runs the Level setup after the usual start,
 * and that setup adds an enemy level already counting at wave 0, its manager, and the HUD objects
 * its phases write to. Each pause-menu action is checked by its effect on time scale, game status,
 * loaded levels, tutorial page positions or the enemy level's battle flags.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
    // A level with the enemy level manager and the HUD its player phase draws on.
    static void Level()
    {
        Game.Level();
        GameObject level = Scene.Obj("EnemyLevel");
        level.Add<AudioSource>();
        S_EnemyLevel waves = level.Add<S_EnemyLevel>();
        waves.startCount = true;
        waves.currentWave = 0;
        level.Add<S_EnemyLevelManager>();
        Scene.Obj("TimeCount").Add<TextMesh>();
        Scene.Obj("WaveCount").Add<TextMesh>();
        Scene.Obj("TimeBar");
        Scene.Obj("TimeCounterBar");
        foreach (string hint in new[] { "PlayerPhase", "EnemyPhase" })
        {
            GameObject go = Scene.Obj(hint);
            go.Add<SpriteRenderer>();
            go.Add<S_GUIFlash>();
        }
    }

    /// <summary>
    /// A shown tutorial page sits at the local origin and a hidden one at z −100.
    /// </summary>
    static Vector3 Page(int i) { return GameObject.Find("TutorialGroup/Tutor" + i).transform.localPosition; }

    // Start pauses and opens the pause menu; resume, restart, tutorial pages (no wrap), and skip:
    // the tutorial the first time (save point, level reloads), the player phase after.
    [Fact]
    public void PauseMenuResumesRestartsShowsTutorialAndSkips()
    {
        S_GameManager gm = Game.Start(Level);
        // Picks the start menu's first choice and then the difficulty cursor's default entry,
        // which enters the game, and then pauses.
        Pad.Send("a", "a", "start");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Game.Shown("PauseMenu"));
        Pad.Send("a");
        Assert.Equal(e_gameStatus.IN_GAME, gm.currentGameStatus);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.Shown("PauseMenu"));

        Pad.Send("start", "down", "a");
        // One load comes from starting the game and one from Restart.
        Assert.Equal(new[] { 1, 1 }, EngineHost.LoadedLevels);

        // Opens the tutorial and presses left on the first page, which stays on page 1 because the
        // pages do not wrap.
        Pad.Send("start", "down", "down", "a", "left");
        Assert.True(Game.Shown("TutorialGroup"));
        Assert.Equal(Vector3.zero, Page(1));
        // Ten presses of right from page 1 stop on page 9.
        Pad.Send("right", "right", "right", "right", "right", "right", "right", "right", "right", "right");
        Assert.Equal(Vector3.zero, Page(9));
        Assert.Equal(new Vector3(0, 0, -100), Page(8));
        Pad.Send("left", "b");
        Assert.Equal(Vector3.zero, Page(8));
        Assert.Equal(e_gameStatus.IN_GAME, gm.currentGameStatus);

        Pad.Send("start", "down", "a");
        // The first skip skips the tutorial: it sets save point 1 and reloads level 1.
        Assert.Equal(1, gm.levelSavePoint);
        Assert.Equal(new[] { 1, 1, 1 }, EngineHost.LoadedLevels);

        Pad.Send("start", "down", "down", "down");
        Assert.Equal("Skip Player Phase", Game.Text("PauseMenu/Button4"));
        Pad.Send("a");
        S_EnemyLevel waves = GameObject.Find("EnemyLevel").GetComponent<S_EnemyLevel>();
        Assert.False(waves.countDown);
        Assert.True(waves.isInBattle);
        Assert.Equal(1f, Time.timeScale);
    }
}
