/*
 * Runs a full wave cycle of the level-1 enemy manager under the engine clock. After Build, the
 * enemy prefabs are registered and one Step runs the Starts. StartCountDown then drives the build
 * clock, and its end starts a battle whose spawns are counted by side. Killing every enemy after
 * the wave's spawns are done ends the battle and restarts the countdown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests
{
    // The build countdown runs mm:ss; at 0 "Wave 1" shows and its enemies spawn at their
    // points after their delays, counted on their side; when all are dead the countdown runs
    // again; StopCountDown stops it and SkipPlayerPhase starts the next battle at once.
    [Fact]
    public void CountdownStartsWaveThatEndsWhenAllEnemiesDie()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build(true);
        Enemies.RegisterPrefabs();
        EngineHost.Step();
        S_EnemyLevel level = Level.EnemyM.GetComponent<S_EnemyLevel>();
        TextMesh time = GameObject.Find("TimeCount").GetComponent<TextMesh>();
        Level.EnemyM.StartCountDown();
        EngineHost.Run(1.5f);
        // After 1.5 s the clock reads 00:28, and the game is still in the player phase.
        Assert.Equal("00:28", time.text);
        Assert.True(Level.EnemyM.CheckisinPlayerPhase());

        // A further 28.6 s, 30.1 s in all, runs the clock out and starts wave 1.
        EngineHost.Run(28.6f);
        Assert.True(level.isInBattle);
        Assert.Equal("Wave 1", GameObject.Find("WaveCount").GetComponent<TextMesh>().text);
        Assert.Equal(-1f, GameObject.Find("EnemyPhase").transform.localPosition.z);
        S_Enemy first = Assert.Single(Enemies.Alive());
        // The first enemy spawns at the left point, x −60, and lights the first left alarm.
        Assert.InRange(first.transform.position.x, -60f, -59f);
        Assert.Equal(1, level.enemyFromLeft);
        Assert.Equal(Vector3.zero, GameObject.Find("LeftAlarm1").transform.localPosition);
        EngineHost.Run(7.8f);
        Assert.Single(Enemies.Alive());
        // The second enemy comes from the right between 7.8 and 8.1 s after the first.
        EngineHost.Run(0.3f);
        Assert.Equal(2, Enemies.Alive().Length);
        Assert.InRange(Enemies.Alive()[1].transform.position.x, 59f, 60f);
        Assert.Equal(1, level.enemyFromRight);

        // Five rounds of killing every enemy and waiting 9 s do not end the wave, because later
        // spawns keep arriving. Only the kill after them ends the battle.
        for (int i = 0; i < 5; i++)
        {
            Enemies.KillAll();
            EngineHost.Run(9f);
        }
        Assert.True(level.isInBattle);
        Enemies.KillAll();
        Assert.False(level.isInBattle);
        Assert.Equal(0, level.enemyFromLeft + level.enemyFromRight);
        EngineHost.Run(1.5f);
        Assert.Equal("00:28", time.text);

        Level.EnemyM.StopCountDown();
        EngineHost.Run(2f);
        // Once stopped, the clock stays at 00:28.
        Assert.Equal("00:28", time.text);
        Level.EnemyM.StartCountDown();
        // SkipPlayerPhase starts wave 2 at once, and its first enemy appears on the right.
        Level.EnemyM.SkipPlayerPhase();
        EngineHost.Step();
        Assert.Equal("Wave 2", GameObject.Find("WaveCount").GetComponent<TextMesh>().text);
        Assert.True(Assert.Single(Enemies.Alive()).transform.position.x > 59f);
        Assert.DoesNotContain(Debug.s_log.Skip(log), l => l.Contains("Exception"));
    }
}
