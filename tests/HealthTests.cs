using System.Linq;
using UnityEngine;
using Xunit;

public class HealthTests
{
    // A level with Bart's hit box, the base, the end curtain and the end menu; managers started.
    static S_BaseDestructable Build()
    {
        Level.Build();
        Level.GM.a_gameOverSFX = new AudioClip();
        Level.Bart.gameObject.Add<S_HeroDestructable>();
        GameObject b = Scene.Obj("Base");
        b.transform.position = new Vector3(20, 1, 0);
        b.Add<BoxCollider2D>().isTrigger = true;
        S_BaseDestructable aegis = b.Add<S_BaseDestructable>();
        aegis.maxHP = 1500;
        Scene.Obj("EndCurtain").Add<MeshRenderer>().material.color = Color.clear;
        GameObject menu = Scene.Menu("EndMenu", 2);
        foreach (string n in new[] { "Title", "Tip" }) Scene.Obj(n, menu.transform).Add<TextMesh>();
        Scene.Obj("MenuEnd").Add<S_MenuEnd>();
        EngineHost.Step();
        return aegis;
    }

    // An enemy body touching (x, y) that hits for atk.
    static void Enemy(float x, float y, int atk)
    {
        GameObject e = Scene.Obj("Enemy");
        e.tag = "Enemy";
        e.transform.position = new Vector3(x, y, 0);
        e.Add<Rigidbody2D>();
        e.Add<BoxCollider2D>();
        S_Destructable d = e.Add<S_Destructable>();
        d.SetDamage(atk, atk);
        d.damageEffect = e_damageEffectTypes.DAMAGE_KNOCKBACK;
    }

    static void Send(e_messageTypes type)
    {
        GameMessage m = new GameMessage();
        m.mType = type;
        Level.GM.TranslateMessage(m);
    }

    static float Curtain() { return GameObject.Find("EndCurtain").renderer.material.color.a; }

    // An enemy knocks Bart back and lowers the shared health on the HUD (after an enemy body
    // that deals no damage); at 0 the curtain falls and the end menu tells Bart's ending (2); a
    // later GAME_CLEAR changes nothing.
    [Fact]
    public void EnemyHitsLowerHealthAndBartDownedEndsGame()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Build();
        GameObject body = Scene.Obj("Body");
        body.tag = "Enemy";
        body.transform.position = Level.Bart.transform.position + new Vector3(0.5f, 0, 0);
        body.Add<Rigidbody2D>();
        body.Add<BoxCollider2D>();
        EngineHost.Step(2);
        Object.Destroy(body);
        EngineHost.Run(0.5f);
        Enemy(Level.Bart.transform.position.x + 0.5f, 1.1f, 60);
        EngineHost.Step(2);
        Assert.Equal("40", GameObject.Find("HeartCount").GetComponent<TextMesh>().text);
        Assert.Equal(e_playerStatus.GET_HIT, Level.Bart.heroStatus);
        Assert.Equal(-10f, Level.Bart.rigidbody2D.velocity.x);
        EngineHost.Run(0.5f);
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);

        Enemy(Level.Bart.transform.position.x - 0.5f, 1.1f, 60);
        EngineHost.Step(2);
        Assert.Equal("0", GameObject.Find("HeartCount").GetComponent<TextMesh>().text);
        Assert.Same(Level.GM.a_gameOverSFX, Level.GM.audio.m_lastOneShot);
        EngineHost.Run(2.5f);
        Assert.Equal(1f, Curtain());
        Assert.Equal(e_gameStatus.MENU, Level.GM.currentGameStatus);
        Assert.Equal(new Vector3(0, 0, -2), GameObject.Find("EndMenu").transform.localPosition);
        Assert.Equal("Bart was downed by enemies...", GameObject.Find("Title").GetComponent<TextMesh>().text);
        Send(e_messageTypes.GAME_CLEAR);
        EngineHost.Step();
        Assert.Equal(2, Level.GM.GetEndNum());
        Assert.Equal(0, Scene.Errors(log));
    }

    // A building hit until 0 HP falls and is destroyed; enemies at the base until its HP is
    // gone end the game with 1; GAME_CLEAR ends it with 0 and no game-over sound.
    [Fact]
    public void BuildingsFallAndBaseLossOrClearEndsGame()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        S_BaseDestructable aegis = Build();
        GameObject block = Scene.Obj("Block");
        block.transform.position = new Vector3(10, 1, 0);
        block.Add<SpriteRenderer>();
        block.Add<BoxCollider2D>();
        S_BuildingDestructable building = block.Add<S_BuildingDestructable>();
        EngineHost.Step();
        Enemy(10, 1, 6);
        EngineHost.Step();
        Assert.Equal(4, building.curHP);
        Enemy(10, 1, 6);
        EngineHost.Step();
        Assert.Equal(-199f, block.transform.position.y);
        Assert.Equal("Ignore", block.tag);
        EngineHost.Run(0.3f);
        Assert.True(block == null);

        Enemy(20, 1, 1);
        EngineHost.Step();
        Assert.Equal(500, aegis.curHP);
        Assert.Equal(0f, Curtain());
        Enemy(20, 1, 1);
        EngineHost.Run(1f);
        Assert.Equal(1, Level.GM.GetEndNum());
        Assert.True(Curtain() > 0.4f);
        Assert.Same(aegis.gameObject, Level.Camera.GetPoi());

        EngineHost.Reset();
        Build();
        Send(e_messageTypes.GAME_CLEAR);
        EngineHost.Run(1f);
        Assert.Equal(0, Level.GM.GetEndNum());
        Assert.True(Curtain() > 0.4f);
        Assert.Null(Level.GM.audio.m_lastOneShot);
        Assert.Equal(0, Scene.Errors(log));
    }
}
