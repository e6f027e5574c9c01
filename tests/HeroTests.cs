using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
    static int Errors(int from) { return Debug.s_log.Skip(from).Count(l => l.Contains("Exception")); }

    // J12: S_Level0 makes Bart player 1, followed by the camera, and adds 20 to each resource;
    // S_Level1 at a save point places the heroes, raises the Aegis and starts that wave's countdown.
    [Fact]
    public void LevelStartAssignsHeroAndSetsUpSavePoint()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build();
        EngineHost.Step();
        Assert.Same(Level.Bart, Level.GM.player[0]);
        Assert.Equal(1, Level.Bart.currentPlayer);
        Assert.Same(Level.Bart.gameObject, Level.Camera.GetPoi());
        Assert.Equal(20, Level.GM.GetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE));
        Assert.Equal(20, Level.GM.GetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE));
        Assert.Equal("20", GameObject.Find("OffenseCount").GetComponent<TextMesh>().text);
        EngineHost.Run(2f);
        Assert.True(Level.Bart.grounded);
        Assert.Equal(0, Errors(log));

        EngineHost.Reset();
        Level.Build(true);
        Level.GM.levelSavePoint = 2;
        EngineHost.Step();
        Assert.Same(Level.Clu, Level.GM.player[0]);
        Assert.Equal(new Vector3(106, 38, 0), Level.Bart.transform.position);
        Assert.Equal(new Vector3(101, 38, 0), Level.Clu.transform.position);
        Assert.Null(GameObject.Find("AegisTrigger"));
        Assert.Null(GameObject.Find("FirstEnemy0"));
        Assert.True(GameObject.Find("Resource_ManaFlower3").GetComponent<S_ResourceBaseFlower>().enabled);
        Assert.Equal(7, Level.GM.GetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE));
        Assert.Equal(2, Level.Aegis.GetComponent<Animator>().m_parameters["Emergeto"]);
        Assert.Equal("AegisViewPoint", Level.Camera.GetPoi().name);
        S_EnemyLevel wave = Level.EnemyM.GetComponent<S_EnemyLevel>();
        Assert.Equal(1, wave.currentWave);
        Assert.True(wave.startCount);
        EngineHost.Run(3f);
        Assert.Equal("00:26", GameObject.Find("TimeCount").GetComponent<TextMesh>().text);
        Assert.Equal(0, Errors(log));
    }
}
