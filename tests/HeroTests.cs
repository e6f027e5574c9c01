/*
 * Exercises hero control in built levels. Level.Build lays out Bart, Clu, the managers and the
 * camera; helpers add SK and the projectile prefabs. Each fact drives the pad through
 * EngineHost.SetAxis and Press, or sends GameMessages straight to the game manager, between Step
 * and Run calls. Assertions read the manager's player slots and heroMatchInfo, hero velocities and
 * statuses, animator parameters and triggers, and the camera's point of interest. HeroInfo
 * messages rewrite the hero table mid-fact, so later steps depend on earlier ones, and every fact
 * but the skin swap ends by checking that Scene.Errors counts none.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
    // SK as a level holding him would place him, with his down-attack weapon as an inert prefab.
    static S_HeroSK SK(Vector3 position)
    {
        // Level.Hero takes only x, so the full position is set next, letting a caller start SK in
        // the air at y 3 as HeroesAttack does.
        GameObject go = Level.Hero("SK", position.x);
        go.transform.position = position;
        S_HeroSK sk = go.Add<S_HeroSK>();
        // whatIsGround is a layer mask, so the ground's layer index is shifted into its bit.
        sk.whatIsGround.value = 1 << Level.Ground.layer;
        // SK instantiates this prefab, and the facts find the copy by its (Clone) name.
        GameObject weapon = Level.Prefab("SKDownWeapon");
        weapon.Add<BoxCollider2D>().isTrigger = true;
        weapon.Add<S_SK_DownWeapon>();
        sk.SK_DownAttackWeapon = weapon;
        return sk;
    }

    /// <summary>
    /// Adds what a bullet needs and returns the same object, so a call can sit inside an
    /// assignment.
    /// </summary>
    static GameObject Bullet(GameObject go)
    {
        go.Add<Rigidbody2D>();
        go.Add<S_Projectile>();
        return go;
    }

    // The hero info a level script sends at its start.
    static void HeroInfo(params int[] info)
    {
        // The array is passed as is, so each call states the whole table at once.
        Level.GM.TranslateMessage(new GameMessage { mType = e_messageTypes.LEVEL_HEROINFO, data = info });
    }

    // S_Level0 makes Bart player 1, followed by the camera, and adds 20 to each resource;
    // S_Level1 at a save point places the heroes, raises the Aegis and starts that wave's countdown.
    [Fact]
    public void LevelStartAssignsHeroAndSetsUpSavePoint()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build();
        // One step runs the level script's start.
        EngineHost.Step();
        Assert.Same(Level.Bart, Level.GM.player[0]);
        Assert.Equal(1, Level.Bart.currentPlayer);
        Assert.Same(Level.Bart.gameObject, Level.Camera.GetPoi());
        Assert.Equal(20, Level.GM.GetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE));
        Assert.Equal(20, Level.GM.GetResourceAmount(e_resourceTypes.RESOURCE_OFFENSE));
        Assert.Equal("20", GameObject.Find("OffenseCount").GetComponent<TextMesh>().text);
        // Two seconds are long enough for Bart to settle and report grounded.
        EngineHost.Run(2f);
        Assert.True(Level.Bart.grounded);
        Assert.Equal(0, Scene.Errors(log));

        // A fresh reset gives the save-point run its own world.
        EngineHost.Reset();
        Level.Build(true);
        // The save point is set before the first Step so the level start reads 2 and skips ahead:
        // the Aegis trigger and first enemy are gone, flower 3 is enabled and defense is 7.
        Level.GM.levelSavePoint = 2;
        EngineHost.Step();
        Assert.Same(Level.Clu, Level.GM.player[0]);
        Assert.Equal(new Vector3(106, 38, 0), Level.Bart.transform.position);
        Assert.Equal(new Vector3(101, 38, 0), Level.Clu.transform.position);
        Assert.Null(GameObject.Find("AegisTrigger"));
        Assert.Null(GameObject.Find("FirstEnemy0"));
        Assert.True(GameObject.Find("Resource_ManaFlower3").GetComponent<S_ResourceBaseFlower>().enabled);
        Assert.Equal(7, Level.GM.GetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE));
        // Emergeto at 2 and the camera on AegisViewPoint show the Aegis raised.
        Assert.Equal(2, Level.Aegis.GetComponent<Animator>().m_parameters["Emergeto"]);
        Assert.Equal("AegisViewPoint", Level.Camera.GetPoi().name);
        S_EnemyLevel wave = Level.EnemyM.GetComponent<S_EnemyLevel>();
        Assert.Equal(1, wave.currentWave);
        Assert.True(wave.startCount);
        EngineHost.Run(3f);
        Assert.Equal("00:26", GameObject.Find("TimeCount").GetComponent<TextMesh>().text);
        Assert.Equal(0, Scene.Errors(log));
    }

    // The stick sets Bart's velocity and facing; Clu, following him, walks after him and stops
    // near; A jumps Bart up into the Penetrate layer only while he is grounded.
    [Fact]
    public void StickRunsAJumpsAndTheOtherHeroFollows()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build();
        // Both flags are set before the first step so the level start sees them.
        Level.GM.characterJumpControll = true;
        Level.Clu.isFollowingOthers = true;
        EngineHost.Step();
        // A full left stick gives Bart -10 along x and turns him to face left.
        EngineHost.SetAxis("L_XAxis_0", -1f);
        EngineHost.Step();
        Assert.Equal(new Vector2(-10, 0), Level.Bart.rigidbody2D.velocity);
        Assert.False(Level.Bart.facingRight);
        EngineHost.Run(1f);
        Assert.Equal(-10f, Level.Clu.rigidbody2D.velocity.x);
        Assert.False(Level.Clu.facingRight);
        EngineHost.SetAxis("L_XAxis_0", 0f);
        // With the stick released Clu stops between 1.7 and 2.9 units to Bart's right.
        EngineHost.Run(1f);
        Assert.Equal(0f, Level.Clu.rigidbody2D.velocity.x);
        Assert.InRange(Level.Clu.transform.position.x - Level.Bart.transform.position.x, 1.7f, 2.9f);

        EngineHost.Press("A_0");
        EngineHost.Step();
        Assert.Equal(10f, Level.Bart.rigidbody2D.velocity.y);
        Assert.Equal(LayerMask.NameToLayer("Penetrate"), Level.Bart.gameObject.layer);
        EngineHost.Run(0.2f);
        // Bart is airborne after 0.2 s; zeroing his velocity means a second jump would show near
        // 10, so a y between 0 and 1 proves A is ignored off the ground.
        Level.Bart.rigidbody2D.velocity = Vector2.zero;
        EngineHost.Press("A_0");
        EngineHost.Step(2);
        Assert.InRange(Level.Bart.rigidbody2D.velocity.y, 0f, 1f);
        Assert.Equal(0, Scene.Errors(log));
    }

    // RB gives player 1 the free Clu, with the camera and the stick. In a level with Clu alone
    // the switch is refused and Clu still runs; with SK's slot free, RB gives SK.
    [Fact]
    public void BumperSwitchesToTheFreeHeroOrIsRefused()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build();
        Level.GM.characterChangeControll = true;
        // SK stands on the ground at x 10; RB in this first step still picks Clu.
        S_HeroSK sk = SK(new Vector3(10, 1.1f, 0));
        EngineHost.Step();
        EngineHost.Press("RB_0");
        EngineHost.Step();
        Assert.Equal(new[] { 0, 1, -1, -1, -1 }, Level.GM.heroMatchInfo);
        Assert.Same(Level.Clu, Level.GM.player[0]);
        Assert.Equal(1, Level.Clu.currentPlayer);
        Assert.Same(Level.Clu.gameObject, Level.Camera.GetPoi());

        // With Bart's entry set to -1 no hero is free, so RB changes nothing, and the stick check
        // confirms Clu kept control.
        HeroInfo(-1, 1, -1, -1, -1);
        EngineHost.Press("RB_0");
        EngineHost.Step();
        Assert.Equal(new[] { -1, 1, -1, -1, -1 }, Level.GM.heroMatchInfo);
        Assert.Same(Level.Clu, Level.GM.player[0]);
        EngineHost.SetAxis("L_XAxis_0", -1f);
        EngineHost.Step();
        Assert.Equal(-10f, Level.Clu.rigidbody2D.velocity.x);
        EngineHost.SetAxis("L_XAxis_0", 0f);

        // A 0 in SK's entry makes him the free hero; RB swaps the values, so {-1, 1, -1, 0, -1}
        // becomes {-1, 0, -1, 1, -1} and player 1, the camera and the stick go to SK.
        HeroInfo(-1, 1, -1, 0, -1);
        EngineHost.Press("RB_0");
        EngineHost.Step();
        Assert.Equal(new[] { -1, 0, -1, 1, -1 }, Level.GM.heroMatchInfo);
        Assert.Same(sk, Level.GM.player[0]);
        Assert.Equal(1, sk.currentPlayer);
        Assert.Same(sk.gameObject, Level.Camera.GetPoi());
        Assert.Equal(0, Scene.Errors(log));
    }

    // Bart's X, then the Attack event, swings the hammer for 0.4 s; Clu's X aims, FinishAim
    // readies and X fires a bullet pushed ahead; RT/LT swap his gun; SK's stick down in the air
    // drops his down-attack weapon below him, and the ground ends it.
    [Fact]
    public void HeroesAttack()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build();
        // The hammer prefab has an Animation and a trigger collider.
        GameObject hammer = Level.Prefab("BartHammer");
        hammer.Add<Animation>();
        hammer.Add<BoxCollider2D>().isTrigger = true;
        hammer.Add<S_BartHammerTrigger>();
        Level.Bart.Projectile_Bart = hammer;
        Level.Clu.Projectile_Clu = Bullet(Level.Prefab("CluBullet"));
        Level.Clu.bulletSpeed = 500;
        // Clu's two gun projectiles exist as named scene objects because RT and LT switch
        // Projectile_Clu to them.
        Bullet(Scene.Obj("Projectile_Clu"));
        Bullet(Scene.Obj("Projectile_Clu_Shotgun"));
        Level.GM.characterChangeControll = true;
        S_HeroSK sk = SK(new Vector3(10, 3, 0));
        EngineHost.Step();

        // X sets ACTION and the Action trigger; the hammer clone appears only once the Attack
        // event is sent by SendMessage.
        EngineHost.Press("X_0");
        EngineHost.Step();
        Assert.Equal(e_playerStatus.ACTION, Level.Bart.heroStatus);
        Assert.Contains("Action", Level.Bart.GetComponent<Animator>().m_triggers);
        Level.Bart.gameObject.SendMessage("Attack");
        GameObject swing = GameObject.Find("BartHammer(Clone)");
        Assert.Equal("Bart_MeleeRight", swing.GetComponent<Animation>().m_playing);
        // Half a second outlasts the 0.4 s swing, so the clone is gone and Bart is back to MOVING.
        EngineHost.Run(0.5f);
        Assert.Null(GameObject.Find("BartHammer(Clone)"));
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);

        // RB gives player 1 to Clu first, so the next X reaches his gun.
        EngineHost.Press("RB_0");
        EngineHost.Step();
        EngineHost.Press("X_0");
        EngineHost.Step();
        Assert.Equal(e_playerStatus.ACTION, Level.Clu.heroStatus);
        // The first X only aims, so no bullet exists until FinishAim and a second X.
        Assert.Null(GameObject.Find("CluBullet(Clone)"));
        Level.Clu.gameObject.SendMessage("FinishAim");
        EngineHost.Press("X_0");
        EngineHost.Step();
        GameObject shot = GameObject.Find("CluBullet(Clone)");
        Assert.Equal(new Vector3(1.2f, 1.4f, 0), shot.transform.position);
        Assert.Equal(new Vector2(10, 0), shot.rigidbody2D.velocity);
        // RT sets weaponType 1 with the shotgun projectile; LT restores 0 and the plain one.
        Level.GM.TranslateMessage(new GameInputMessage { mType = e_messageTypes.INPUT_RT_DOWN });
        EngineHost.Step();
        Assert.Equal(1, Level.Clu.weaponType);
        Assert.Equal(1, Level.Clu.GetComponent<Animator>().m_parameters["WeaponType"]);
        Assert.Same(GameObject.Find("Projectile_Clu_Shotgun"), Level.Clu.Projectile_Clu);
        Level.GM.TranslateMessage(new GameInputMessage { mType = e_messageTypes.INPUT_LT_DOWN });
        EngineHost.Step();
        Assert.Equal(0, Level.Clu.weaponType);
        Assert.Same(GameObject.Find("Projectile_Clu"), Level.Clu.Projectile_Clu);

        // With SK's entry at 1, holding the stick down for one step drops the weapon as his child
        // at y 2.4, 0.6 below his y of 3.
        HeroInfo(0, 0, -1, 1, -1);
        EngineHost.SetAxis("L_YAxis_0", -1f);
        EngineHost.Step();
        EngineHost.SetAxis("L_YAxis_0", 0f);
        GameObject down = GameObject.Find("SKDownWeapon(Clone)");
        Assert.Same(sk.transform, down.transform.parent);
        Assert.Equal(new Vector3(10, 2.4f, 0), down.transform.position);
        Animator skAnim = sk.GetComponent<Animator>();
        Assert.Equal(true, skAnim.m_parameters["DownAttack"]);
        // A downward velocity speeds up the landing; within 0.5 s the ground removes the weapon
        // and clears DownAttack.
        sk.rigidbody2D.velocity = new Vector2(0, -5);
        EngineHost.Run(0.5f);
        Assert.Null(GameObject.Find("SKDownWeapon(Clone)"));
        Assert.Equal(false, skAnim.m_parameters["DownAttack"]);
        Assert.Equal(0, Scene.Errors(log));
    }

    // SwitchSkin gives Clu the second controller registered in Resources, then the first again.
    [Fact]
    public void SwitchSkinSwapsCluController()
    {
        EngineHost.Reset();
        Level.Build();
        EngineHost.Step();
        // The Animator is read once, and each swap replaces its runtimeAnimatorController, so the
        // same reference shows both changes.
        Animator anim = Level.Clu.GetComponent<Animator>();
        Level.GM.SwitchSkin(e_heroTypes.CLU);
        Assert.Same(Resources.Load("R_HeroSkins/CharacterController_Clu_Timespinner"), anim.runtimeAnimatorController);
        Level.GM.SwitchSkin(e_heroTypes.CLU);
        Assert.Same(Resources.Load("R_HeroSkins/CharacterController_Clu"), anim.runtimeAnimatorController);
    }
}
