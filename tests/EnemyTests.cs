/*
 * Drives whole battles through the engine host. Each fact resets the host, starts an enemy wave
 * through Enemies, then advances single frames with Step or simulated seconds with Run. Between
 * steps it moves heroes, places colliders and fires weapons, then asserts velocities, animator
 * parameters, spawned clones and HP. Both facts record the log length before the battle, then
 * check that no later line mentions an exception, so a script failure shows even when every
 * behaviour assertion holds. Scenarios within a fact build on the enemies and hero positions left
 * by earlier ones, so their order matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    // A spawned enemy walks toward Base and recoils off a Building; its view field reports a
    // hero and Enemy1 spins faster meanwhile (a slowed one, at the slowed ratio, however many
    // come); Enemy4 loses its shield and strikes the hero already in range; Enemy3 swallows a
    // building and walks on when it is destroyed; the spider boss stops, shakes the camera and
    // wakes its spiders; the blob boss waits for key 8, walks to its stop point and on key 9
    // throws a blob.
    [Fact]
    public void EnemiesWalkRecoilTargetAndAttack()
    {
        EngineHost.Reset();
        // Log entries written before this index are ignored by the final exception check.
        int log = Debug.s_log.Count;
        Enemies.StartBattle();
        // The cast throws if the wave's first spawn is not an S_Enemy1_Attack, failing the fact at
        // once.
        S_Enemy1_Attack enemy = (S_Enemy1_Attack)Enemies.Alive()[0];
        float x = enemy.transform.position.x;
        // One second at a speed of 2 should cover about 2 units; the 1.8 to 2.2 range allows for
        // frame stepping.
        EngineHost.Run(1f);
        Assert.Equal(new Vector2(2, 0), enemy.rigidbody2D.velocity);
        Assert.InRange(enemy.transform.position.x - x, 1.8f, 2.2f);

        // A Building collider one unit ahead sits in the enemy's path, so the next frame must
        // register contact.
        GameObject block = Scene.Obj("Block");
        block.tag = "Building";
        block.Add<BoxCollider2D>();
        block.transform.position = enemy.transform.position + new Vector3(1, 0, 0);
        EngineHost.Step();
        // After contact the x velocity flips to -5 and the attack clip is played as a one-shot.
        Assert.Equal(new Vector2(-5, 0), enemy.rigidbody2D.velocity);
        Assert.Same(enemy.a_Attack, enemy.audio.m_lastOneShot);
        // Removing the block lets the enemy walk on for the view-field checks.
        Object.Destroy(block);

        // Clu two units ahead falls inside the view field; two frames let the trigger register and
        // the script react, raising speedH from 2 to 5.
        Level.Clu.transform.position = enemy.transform.position + new Vector3(2, 0, 0);
        EngineHost.Step(2);
        Assert.Equal(5f, enemy.speedH);
        Assert.Equal(true, enemy.GetComponent<Animator>().m_parameters["Attack"]);
        // Moving Clu to (0, 1.1) takes him out of view, and after two frames speedH is back to 2.
        Level.Clu.transform.position = new Vector3(0, 1.1f, 0);
        EngineHost.Step(2);
        Assert.Equal(2f, enemy.speedH);
        // With the rate halved and both Clu and Bart in view, speedH is 2.5, half of the 5 seen
        // with one hero, so the boost keeps the slowed ratio and does not grow per hero.
        enemy.SetSpeedByRate(0.5f);
        Level.Clu.transform.position = Level.Bart.transform.position = enemy.transform.position + new Vector3(2, 0, 0);
        EngineHost.Step(2);
        Assert.Equal(2.5f, enemy.speedH);

        // This prefab carries S_Enemy4_Attack, and at x 30 it is far from the first enemy; Clu at
        // 27.5 stands 2.5 units from it, already in range.
        GameObject shielded = (GameObject)Object.Instantiate(Resources.Load("R_Enemies/Enemy1_2_Attack"), new Vector3(30, 1, 0), Quaternion.identity);
        S_Enemy4_Attack enemy4 = shielded.GetComponent<S_Enemy4_Attack>();
        Level.Clu.transform.position = new Vector3(27.5f, 1.1f, 0);
        EngineHost.Step();
        // A hit of 5 at the shield child's position drops the shield; two frames later Disarm is
        // set and a melee clone exists.
        Enemies.Weapon(shielded.transform.Find("Shield").position, 5);
        EngineHost.Step(2);
        Assert.False(enemy4.isWithShield);
        Assert.Contains("Disarm", shielded.GetComponent<Animator>().m_triggers);
        Assert.NotNull(GameObject.Find("Enemy4_Melee(Clone)"));

        GameObject blob = (GameObject)Object.Instantiate(Resources.Load("R_Enemies/Enemy3_Attack"), new Vector3(70, 1, 0), Quaternion.identity);
        S_Enemy3_Attack enemy3 = blob.GetComponent<S_Enemy3_Attack>();
        S_EnemyViewField view = blob.GetComponentInChildren<S_EnemyViewField>();
        // The view field is forced to report trigger stays on layer mask 1, so the building at x
        // 68 is seen without waiting for it to enter.
        view.isOpenTriggerStay = true;
        view.whatIsTriggered.value = 1;
        GameObject food = Scene.Obj("Food");
        food.tag = "Building";
        food.Add<BoxCollider2D>().transform.position = new Vector3(68, 1, 0);
        EngineHost.Step(3);
        Assert.Same(food, enemy3.digestObject);
        // Destroying the swallowed building and running five seconds must clear isStopMovement.
        Object.Destroy(food);
        EngineHost.Run(5f);
        Assert.False(enemy3.isStopMovement);

        // The spiders are children of BossAttackSpiders, each kinematic with spawningTime 100, so
        // within this fact only the boss, not their own timer, can wake them.
        Transform spiders = Scene.Obj("BossAttackSpiders").transform;
        for (int i = 0; i < 3; i++)
        {
            GameObject spider = Scene.Obj("BossAttackSpiders" + i, spiders);
            spider.Add<Rigidbody2D>().isKinematic = true;
            spider.Add<Animator>();
            spider.Add<S_CatacombEnemy1_Attack>().spawningTime = 100;
        }
        GameObject boss = Scene.Obj("BossSpider");
        boss.transform.position = new Vector3(20, 1, 0);
        boss.Add<Rigidbody2D>();
        boss.Add<Animator>();
        boss.Add<AudioSource>();
        // S_Enemy_BossSpider is added after the Rigidbody2D, Animator and AudioSource whose state
        // the asserts read.
        boss.Add<S_Enemy_BossSpider>();
        // At 3.9 s the boss still walks at -2 and no spider trigger has fired; 0.2 s more takes it
        // past its stop.
        EngineHost.Run(3.9f);
        // The camera position is captured while the boss walks, so any later change counts as the
        // shake.
        Vector3 cam = Level.Camera.transform.position;
        Assert.Equal(-2f, boss.rigidbody2D.velocity.x);
        Assert.Empty(spiders.GetComponentsInChildren<Animator>().SelectMany(a => a.m_triggers));
        EngineHost.Run(0.2f);
        Assert.Equal(Vector2.zero, boss.rigidbody2D.velocity);
        Assert.NotEqual(cam, Level.Camera.transform.position);
        foreach (Transform spider in spiders)
        {
            Assert.Contains("Spawn", spider.GetComponent<Animator>().m_triggers);
            Assert.False(spider.rigidbody2D.isKinematic);
        }

        Scene.Obj("HoverCraft2").transform.position = new Vector3(90, 1, 0);
        Scene.Obj("BossStopPoint").transform.position = new Vector3(98, 1, 0);
        Transform points = Scene.Obj("BossAttackPoint").transform;
        Scene.Obj("BossAttackPoint0", points);
        Scene.Obj("BossAttackPoint1", points);
        GameObject blobBoss = Scene.Obj("BossBlob");
        blobBoss.transform.position = new Vector3(100, 1, 0);
        blobBoss.Add<Rigidbody2D>();
        blobBoss.Add<Animator>();
        Scene.Obj("Enemy_Viewfield", blobBoss.transform);
        blobBoss.Add<S_Enemy_BossBlob>();
        EngineHost.Run(1f);
        Assert.Equal(100f, blobBoss.transform.position.x);
        EngineHost.PressKey(KeyCode.Alpha8);
        EngineHost.Run(2f);
        Assert.InRange(blobBoss.transform.position.x, 98f, 98.1f);
        // Clones are counted first because the blob made earlier in this fact has the same name;
        // key 9 must add exactly one, and the newest has Jump set.
        int thrown = World.s_objects.Count(g => g.name == "Enemy3_Attack(Clone)");
        EngineHost.PressKey(KeyCode.Alpha9);
        EngineHost.Step(2);
        GameObject[] blobs = World.s_objects.Where(g => g.name == "Enemy3_Attack(Clone)").ToArray();
        Assert.Equal(thrown + 1, blobs.Length);
        Assert.Equal(true, blobs.Last().GetComponent<Animator>().m_parameters["Jump"]);
        Assert.DoesNotContain(Debug.s_log.Skip(log), l => l.Contains("Exception"));
    }

    // A player weapon's rolled damage, less 20% at difficulty 1, comes off the enemy's HP,
    // pops up as a number and flashes the sprite; a slowing weapon halves its speed until it
    // leaves; at 0 HP the enemy drops mana, leaves the wave count and is destroyed.
    [Fact]
    public void WeaponsDamageSlowAndKillEnemy()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        // Difficulty 1 applies the 20% cut the damage check below relies on.
        S_EnemyLevel level = Enemies.StartBattle(1);
        S_Enemy enemy = Enemies.Alive()[0];
        S_EnemyDestructable hp = enemy.GetComponent<S_EnemyDestructable>();
        SpriteRenderer sprite = enemy.GetComponent<SpriteRenderer>();
        EngineHost.Step();
        // A hit of 10 less 20% is 8, shown as DamageText and taken from HP, leaving 12, so the
        // enemy started at 20.
        Enemies.Weapon(enemy.transform.position, 10);
        EngineHost.Step();
        Assert.Equal(12, hp.curHP);
        Assert.Equal("8", GameObject.Find("DamageText(Clone)").GetComponent<TextMesh>().text);
        Assert.NotNull(enemy.GetComponent<iTween>());
        Assert.NotEqual(Color.white, sprite.color);
        EngineHost.Run(0.3f);
        Assert.Equal(Color.white, sprite.color);

        // A slowing hit of 0 damage lasting 2 s halves speedH from 2 to 1; it is still 1 after one
        // second, back to 2 after two, and HP stays 12.
        Enemies.Weapon(enemy.transform.position, 0, e_damageEffectTypes.DAMAGE_SLOW, 2f);
        EngineHost.Step();
        Assert.Equal(1f, enemy.speedH);
        EngineHost.Run(1f);
        Assert.Equal(1f, enemy.speedH);
        EngineHost.Run(1f);
        Assert.Equal(2f, enemy.speedH);
        Assert.Equal(12, hp.curHP);

        Assert.Equal(1, level.enemyFromLeft);
        // 99 less 20% is well above the remaining 12 HP, so this hit kills.
        Enemies.Weapon(enemy.transform.position, 99);
        // The position is read before the dying frame so the mana drop can be checked against
        // where the enemy stood.
        Vector3 at = enemy.transform.position;
        EngineHost.Step();
        Assert.InRange(GameObject.Find("Resource_Mana(Clone)").transform.position.x, at.x, at.x + 0.1f);
        Assert.Equal(0, level.enemyFromLeft);
        Assert.NotEqual(Vector3.zero, GameObject.Find("LeftAlarm1").transform.localPosition);
        Assert.Empty(Enemies.Alive());
        // Destruction is delayed; after 0.6 s Unity's overloaded == reports the destroyed enemy as
        // null.
        EngineHost.Run(0.6f);
        Assert.True(enemy == null);
        Assert.DoesNotContain(Debug.s_log.Skip(log), l => l.Contains("Exception"));
    }
}
