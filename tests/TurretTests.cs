/*
 * Tests the level-1 weapons with real hero input. Shots collects the velocities of fired clones,
 * and Shot, TrapTrigger and Item build the prefabs and placeholder objects the weapon scripts
 * expect. Each test builds one Level scene for the battle checks, then resets and builds another
 * for the hero-controlled parts. It finishes by checking that no exception was logged since the
 * saved log length.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TurretTests
{
    static Vector2[] Shots(string name)
    {
        // Instantiated copies are named with a "(Clone)" suffix, so only fired shots are counted
        // and never the prefab itself.
        return World.s_objects.Where(o => o.name == name + "(Clone)").Select(o => o.rigidbody2D.velocity).ToArray();
    }

    // A shot prefab: a moving projectile that carries its weapon damage.
    static GameObject Shot(string name)
    {
        // Registered as "Level/" plus the name, so the weapon scripts can load it.
        GameObject go = Level.Prefab(name);
        go.Add<Rigidbody2D>();
        go.Add<S_Projectile>();
        go.Add<S_DestructableWeapon>();
        return go;
    }

    // A bare enemy-tagged body at x, for the base alarm to count.
    static GameObject Enemy(float x)
    {
        GameObject go = Scene.Obj("Enemy");
        go.tag = "Enemy";
        go.transform.position = new Vector3(x, 1, 0);
        go.Add<BoxCollider2D>();
        go.Add<Rigidbody2D>();
        return go;
    }

    // A trap's disarmed TrapTrigger: a player weapon on the trap.
    static Collider2D TrapTrigger(GameObject trap, int attack, e_damageEffectTypes effect)
    {
        S_DestructableWeapon weapon = Enemies.Weapon(trap.transform.position, attack, effect, 2f);
        weapon.gameObject.name = "TrapTrigger";
        weapon.transform.parent = trap.transform;
        Collider2D trigger = weapon.GetComponent<Collider2D>();
        // Starts disabled; the test checks it is enabled again when the trap goes off or is armed.
        trigger.enabled = false;
        return trigger;
    }

    static GameObject Item(string name, Vector3 at)
    {
        GameObject go = Scene.Obj(name);
        go.transform.position = at;
        go.Add<AudioSource>();
        return go;
    }

    // Armed turrets fire their bursts only in battle, each shot with its angle's velocity,
    // a flipped one the other way; an explosive trap blows and hurts an enemy that touches it; a
    // slow trap arms when built and slows an enemy that walks in; Bart drives the aim turret, and
    // takes the rail turret with a tap (pressed and released in one frame) that fires at once,
    // then charges and fires it.
    [Fact]
    public void TurretsFireInBattleTrapsArmAndBartDrivesTurrets()
    {
        EngineHost.Reset();
        // Remembers the log length so that Scene.Errors counts only exceptions logged from here
        // on.
        int log = Debug.s_log.Count;
        Level.Build(true);
        GameObject shot = Shot("Shot");
        S_TurretAuto[] turrets = new S_TurretAuto[2];
        for (int i = 0; i < 2; i++)
        {
            // The two turrets stand at x 20 and 25.
            turrets[i] = Item("AutoTurret", new Vector3(20 + 5 * i, 1, 0)).Add<S_TurretAuto>();
            turrets[i].weaponbullet = shot;
            turrets[i].bulletPerShot = 2;
            turrets[i].fireInterval = 0.1f;
            turrets[i].fireRate = 1f;
            turrets[i].bulletSpeed = 10;
            // At speed 10 and 30 degrees, a shot moves at (10·cos 30°, 10·sin 30°) = (8.660254,
            // 5). The flipped turret's shots get −8.660254 on x.
            turrets[i].weaponAngel = 30;
            turrets[i].setWeapon(1);
        }
        turrets[1].Flip();
        GameObject trap = Item("Trap_Explosive", new Vector3(-20, 1, 0));
        trap.Add<BoxCollider2D>().isTrigger = true;
        Collider2D blast = TrapTrigger(trap, 5, e_damageEffectTypes.DAMAGE_DIRECT);
        // With isSetWhenBuild off the explosive trap is live without SetTrap, unlike the slow trap
        // below.
        trap.Add<S_TrapExplosive>().isSetWhenBuild = false;
        GameObject slow = Item("Trap_Slow", new Vector3(-30, 1, 0));
        Animator slowAnim = slow.Add<Animator>();
        slowAnim.enabled = false;
        Collider2D slowTrigger = TrapTrigger(slow, 0, e_damageEffectTypes.DAMAGE_SLOW);
        S_TrapSlow slowTrap = slow.Add<S_TrapSlow>();

        // The game is still in the player phase, so the armed turrets hold fire.
        EngineHost.Run(0.5f);
        Assert.Empty(Shots("Shot"));
        Level.EnemyM.SkipPlayerPhase();
        EngineHost.Run(0.5f);
        Vector2[] v = Shots("Shot");
        // Two turrets firing two bullets each make four shots.
        Assert.Equal(4, v.Length);
        Assert.Equal(2, v.Count(s => Mathf.Abs(s.x - 8.660254f) < 1e-3f && Mathf.Abs(s.y - 5f) < 1e-3f));
        Assert.Equal(2, v.Count(s => Mathf.Abs(s.x + 8.660254f) < 1e-3f && Mathf.Abs(s.y - 5f) < 1e-3f));
        Assert.Equal(-1f, turrets[1].transform.localScale.x);

        slowTrap.SetTrap();
        Assert.True(slowTrigger.enabled && slowAnim.enabled);
        GameObject walker = Enemies.Enemy("Walker", "S_Enemy1_Attack");
        // The walker starts at x −17, and the loop below stops it once it passes x −29.5, so it
        // walks over the explosive trap at −20 and into the slow trap at −30.
        walker.transform.position = new Vector3(-17, 1, 0);
        S_Enemy enemy = walker.GetComponent<S_Enemy>();
        enemy.speedH = 10;
        walker.SetActive(true);
        EngineHost.Run(0.3f);
        Assert.True(blast.enabled);
        Assert.Equal(13, walker.GetComponent<S_EnemyDestructable>().curHP); // 5 raised 40% at difficulty -2
        EngineHost.Run(0.2f);
        Assert.True(trap == null);
        for (int i = 0; i < 100 && walker.transform.position.x > -29.5f; i++) EngineHost.Step();
        // The slow trap halves the walker's horizontal speed from 10 to 5.
        Assert.Equal(5f, enemy.speedH);
        Assert.Equal(0, Scene.Errors(log));

        EngineHost.Reset();
        Level.Build();
        // Bart needs a hero trigger for the turret triggers to detect him.
        Scene.Trigger<S_HeroTrigger>(Level.Bart.gameObject);
        GameObject rail = Item("RailTurret", Level.Bart.transform.position);
        rail.Add<SpriteRenderer>();
        ParticleSystem gather = Scene.Obj("EnergyGathering", rail.transform).Add<ParticleSystem>();
        S_RailTurretTrigger railTrigger = Scene.Trigger<S_RailTurretTrigger>(rail);
        // With toward −1 and speed 20, a rail shot's expected velocity is (−20, 0).
        railTrigger.toward = -1;
        railTrigger.bulletSpeed = 20;
        railTrigger.bulletExistTime = 1;
        railTrigger.weaponbullet = Shot("RailShot");
        railTrigger.chargingParticle = Level.Prefab("Charge");
        railTrigger.chargingParticle.Add<ParticleEmitter>();
        EngineHost.Step(3);
        Level.GM.TranslateMessage(new GameInputMessage { mType = e_messageTypes.INPUT_X_DOWN });
        // Both messages arrive within the same frame, which counts as a tap and fires one shot at
        // once.
        Level.GM.TranslateMessage(new GameInputMessage { mType = e_messageTypes.INPUT_X_UP });
        EngineHost.Step(3);
        Assert.Single(Shots("RailShot"));

        // Holding X for 1.5 s takes control of the rail turret and charges it; the charge
        // particle's energy reaches 0.9 to 1.
        EngineHost.Hold("X_0", true);
        EngineHost.Run(1.5f);
        Assert.Equal(e_playerStatus.ITEM_CONTROL, Level.Bart.heroStatus);
        Assert.True(gather.m_playing);
        ParticleEmitter charge = GameObject.Find("Charge(Clone)").GetComponent<ParticleEmitter>();
        Assert.InRange(charge.maxEnergy, 0.9f, 1f);
        EngineHost.Hold("X_0", false);
        EngineHost.Step(3);
        // Exactly one RailShot remains after the 1.5 s hold, the one released now. The charge
        // particle is reparented onto it and the gathering effect stops.
        Assert.Equal(new[] { new Vector2(-20, 0) }, Shots("RailShot"));
        Assert.Equal("RailShot(Clone)", charge.transform.parent.name);
        Assert.False(gather.m_playing);
        EngineHost.Press("B_0");
        EngineHost.Step(3);
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);

        // Moves the rail turret away so that Bart's trigger only touches the aim turret placed
        // next.
        rail.transform.position = new Vector3(50, 1, 0);
        EngineHost.Step(2);
        GameObject aim = Item("AimTurret", Level.Bart.transform.position);
        Transform barrel = Scene.Obj("Barrel", aim.transform).transform;
        S_TurretAim aimTurret = aim.Add<S_TurretAim>();
        aimTurret.aimmingPart = barrel;
        Scene.Trigger<S_AimTurretTrigger>(aim).aimTurret = aimTurret;
        EngineHost.Step(3);
        EngineHost.Press("X_0");
        EngineHost.Step(3);
        Assert.Equal(e_playerStatus.ITEM_CONTROL, Level.Bart.heroStatus);
        Assert.Equal(true, Level.Bart.GetComponent<Animator>().m_parameters["Control"]);
        EngineHost.SetAxis("L_YAxis_0", 1f);
        // Ten frames of stick up and three frames of settling leave the aim at 20 degrees, and the
        // barrel is rotated to match.
        EngineHost.Step(10);
        EngineHost.SetAxis("L_YAxis_0", 0f);
        EngineHost.Step(3);
        Assert.Equal(20f, aimTurret.weaponAngel);
        Assert.Equal(Quaternion.Euler(0, 0, 20), barrel.localRotation);
        EngineHost.Press("X_0");
        EngineHost.Step(3);
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);
        Assert.Equal(0, Scene.Errors(log));
    }

    // The Aegis rises to a save point's stage and a step at a time (animator, camera, dust,
    // eyes at the stage's height, each eye keeping its own height while hidden); its trigger asks
    // for X and starts the next dialog; a base alarm shows its danger sign when enemies are on the
    // side of the base the camera isn't.
    [Fact]
    public void AegisRisesTriggerStartsDialogAndAlarmShowsFarSide()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build(true);
        // Save point 3 makes the Aegis start at stage 3, so the first Step sets its Emergeto
        // parameter to 3.
        Level.GM.levelSavePoint = 3;
        Transform right = GameObject.Find("AegisRightEye").transform, left = GameObject.Find("AegisLeftEye").transform;
        right.position = new Vector3(98, 37.9f, 0);
        left.position = new Vector3(102, 30, 0);
        ParticleEmitter dust = GameObject.Find("Raising_Dust").particleEmitter;
        dust.minEmission = dust.maxEmission = 10;
        Animator anim = Level.Aegis.GetComponent<Animator>();
        EngineHost.Step();
        Assert.Equal(3, anim.m_parameters["Emergeto"]);
        // While hidden, the left eye moves only on z (to −500) and keeps its x and y.
        Assert.Equal(new Vector3(102, 30, -500), left.position);
        Level.Aegis.gameObject.SendMessage("AfterRise");
        EngineHost.Step(3);
        Assert.Equal(new Vector3(102, 43.7f, 0), left.position);
        // The camera follows Clu until Rise points it at AegisViewPoint.
        Assert.Same(Level.Clu.gameObject, Level.Camera.GetPoi());
        Level.Aegis.Rise();
        Assert.Contains("Emerge", anim.m_triggers);
        Assert.Equal("AegisViewPoint", Level.Camera.GetPoi().name);
        // With minimum and maximum emission both 10, the dust count after Rise is 20.
        Assert.Equal(20, dust.m_emitted);
        Level.Aegis.gameObject.SendMessage("AfterRise");
        Assert.Equal(new Vector3(98, 46.3f, 0), right.position);
        Assert.Equal(0, Scene.Errors(log));

        EngineHost.Reset();
        Level.Build(true);
        Scene.Trigger<S_HeroTrigger>(Level.Bart.gameObject);
        GameObject aegisTrigger = GameObject.Find("AegisTrigger");
        aegisTrigger.tag = "HeroTrigger";
        aegisTrigger.Add<BoxCollider2D>().size = new Vector2(8, 4);
        aegisTrigger.collider2D.isTrigger = true;
        aegisTrigger.Add<S_AegisTrigger>();
        Transform instruct = Scene.Obj("Instruct6").transform;
        // The base is at x 20, and the alarm zones are 20 units either side of it, at x 40 and
        // −40.
        GameObject.Find("Base").transform.position = new Vector3(20, 0, 0);
        foreach (bool side in new[] { true, false })
        {
            GameObject zone = Scene.Obj(side ? "RightAlarm" : "LeftAlarm");
            zone.transform.position = new Vector3(side ? 40 : -40, 1, 0);
            zone.Add<BoxCollider2D>().size = new Vector2(10, 4);
            zone.collider2D.isTrigger = true;
            zone.Add<S_BaseAlarm>().RightSide = side;
        }
        EngineHost.Step();
        Level.GM.PlayerChangeCharacter(1, 1);
        EngineHost.Step(3);
        // Switching character puts Bart in the trigger, and the trigger shows its X prompt by
        // reparenting Instruct6 under InstructImage.
        Assert.Same(GameObject.Find("InstructImage").transform, instruct.parent);
        EngineHost.Press("X_0");
        EngineHost.Step(3);
        // Pressing X destroys the trigger, starts dialog 0 and sets Bart's Build parameter.
        Assert.Null(GameObject.Find("AegisTrigger"));
        Assert.Equal(0, Level.DialogM.GetDialogNum());
        Assert.Equal(true, Level.Bart.GetComponent<Animator>().m_parameters["Build"]);

        Transform rightSign = GameObject.Find("RightDanger").transform, leftSign = GameObject.Find("LeftDanger").transform;
        // Both danger signs start hidden at z −10, so a sign counts as shown when it sits at the
        // origin.
        rightSign.localPosition = leftSign.localPosition = new Vector3(0, 0, -10);
        GameObject farEnemy = Enemy(40);
        Enemy(-40);
        EngineHost.Step(2);
        // Only the enemy at x 40 is on the base's far side, so only the right sign shows.
        Assert.Equal(Vector3.zero, rightSign.localPosition);
        Assert.Equal(new Vector3(0, 0, -10), leftSign.localPosition);
        // Moving that enemy out of the right zone hides the right sign again.
        farEnemy.transform.position = new Vector3(0, -50, 0);
        EngineHost.Step(2);
        Assert.Equal(new Vector3(0, 0, -10), rightSign.localPosition);
        Assert.Equal(0, Scene.Errors(log));
    }
}
