using System.Linq;
using UnityEngine;

// Placeholder enemy prefabs under the Resources paths S_EnemyLevel1 loads, built from the
// project's enemy components, the resource drops they copy, and the player weapons that hit them.
static class Enemies
{
    // Registers R_Enemies/Enemy1_Attack, Enemy2_Attack, Enemy3_Attack and Enemy1_2_Attack (wave
    // type 4: the shielded S_Enemy4_Attack) and places Resource_Mana and Resource_Bloom. Call
    // after Level.Build and before the first Step.
    public static void RegisterPrefabs()
    {
        Register(Enemy("Enemy1_Attack", "S_Enemy1_Attack"));
        Register(Enemy("Enemy2_Attack", "S_Enemy2_Attack"));
        Register(Enemy("Enemy3_Attack", "S_Enemy3_Attack"));
        Register(Enemy4("Enemy1_2_Attack"));
        foreach (string n in new[] { "Mana", "Bloom" })
        {
            GameObject drop = Scene.Obj("Resource_" + n);
            drop.Add<SpriteRenderer>();
            drop.Add<S_Resource>().resource = n == "Mana" ? e_resourceTypes.RESOURCE_DEFENSE : e_resourceTypes.RESOURCE_OFFENSE;
        }
    }

    // Level 1 with the enemy prefabs; the countdown starts and the player phase is skipped, so
    // wave 1's first enemy stands at SpawningPoint1 (left of Base) and wakes in the next Step.
    public static S_EnemyLevel StartBattle(int difficulty = 0)
    {
        Level.Build(true);
        Level.GM.gameDifficulty = difficulty;
        RegisterPrefabs();
        EngineHost.Step();
        Level.EnemyM.StartCountDown();
        Level.EnemyM.SkipPlayerPhase();
        EngineHost.Step();
        return Level.EnemyM.GetComponent<S_EnemyLevel>();
    }

    // Living enemies (dying ones are tagged Ignore).
    public static S_Enemy[] Alive()
    {
        return World.s_objects.Where(g => g.tag == "Enemy").Select(g => g.GetComponent<S_Enemy>()).Where(e => e != null).ToArray();
    }

    // A player weapon trigger at a point, as a swing or a shot would place it.
    public static S_DestructableWeapon Weapon(Vector3 at, int attack, e_damageEffectTypes effect = e_damageEffectTypes.DAMAGE_DIRECT, float size = 0.2f)
    {
        GameObject go = Scene.Obj("Weapon");
        go.tag = "PlayerWeapon";
        go.transform.position = at;
        BoxCollider2D c = go.Add<BoxCollider2D>();
        c.size = new Vector2(size, size);
        c.isTrigger = true;
        S_DestructableWeapon w = go.Add<S_DestructableWeapon>();
        w.SetDamage(attack, attack);
        w.damageEffect = effect;
        w.slowEffectRate = 0.5f;
        return w;
    }

    public static void KillAll()
    {
        S_DestructableWeapon[] weapons = Alive().Select(e => Weapon(e.transform.position, 99)).ToArray();
        EngineHost.Step();
        foreach (S_DestructableWeapon w in weapons) Object.Destroy(w.gameObject);
    }

    // Body on the Enemy layer moved by its rigidbody, ground check, a view field (its own kinematic
    // body, so its contacts stay its own) reporting Player-layer bodies, and 20 HP that drop mana.
    // Built inactive so nothing wakes, facing left (x scale -1) as its direction says.
    public static GameObject Enemy(string name, string script)
    {
        GameObject go = Scene.Obj(name);
        go.SetActive(false);
        go.transform.localScale = new Vector3(-1, 1, 1);
        go.tag = "Enemy";
        go.layer = LayerMask.NameToLayer("Enemy");
        go.Add<Rigidbody2D>();
        go.Add<BoxCollider2D>();
        go.Add<Animator>();
        go.Add<SpriteRenderer>();
        go.Add<AudioSource>();
        S_Enemy enemy = (S_Enemy)go.AddComponent(script);
        enemy.a_Attack = new AudioClip();
        if (enemy is S_Enemy1_Attack) ((S_Enemy1_Attack)enemy).spinSpeed = 5;
        S_EnemyDestructable hp = go.Add<S_EnemyDestructable>();
        hp.maxHP = 20;
        hp.vulnerableEffect = e_damageEffectTypes.DAMAGE_ALL;
        hp.r_defensePercentage = 1f;
        hp.changeColor_duration = 0.2f;
        hp.battleTXT = Level.Prefab("DamageText");
        hp.battleTXT.Add<TextMesh>();
        hp.battleTXT.Add<Rigidbody>();
        Scene.Obj("GroundCheck", go.transform).transform.localPosition = new Vector3(0, -0.5f, 0);
        GameObject view = Scene.Obj("ViewField", go.transform);
        view.Add<Rigidbody2D>().isKinematic = true;
        BoxCollider2D c = view.Add<BoxCollider2D>();
        c.size = new Vector2(6, 1);
        c.isTrigger = true;
        S_EnemyViewField field = view.Add<S_EnemyViewField>();
        field.isOpenTriggerEnter = field.isOpenTriggerExit = true;
        field.whatIsTriggered.value = 1 << LayerMask.NameToLayer("Player");
        return go;
    }

    // The shielded enemy: a 5 HP shield in front and a melee hitbox it swings once disarmed.
    public static GameObject Enemy4(string name)
    {
        GameObject go = Enemy(name, "S_Enemy4_Attack");
        GameObject melee = Level.Prefab("Enemy4_Melee");
        melee.Add<Animation>();
        go.GetComponent<S_Enemy4_Attack>().meleeObject = melee;
        GameObject shield = Scene.Obj("Shield", go.transform);
        shield.tag = "Enemy";
        shield.transform.localPosition = new Vector3(0.8f, 0, 0);
        shield.Add<Rigidbody2D>().isKinematic = true;
        shield.Add<BoxCollider2D>().size = new Vector2(0.4f, 1.5f);
        shield.Add<SpriteRenderer>();
        S_Enemy4_Shield s = shield.Add<S_Enemy4_Shield>();
        s.maxHP = 5;
        s.vulnerableEffect = e_damageEffectTypes.DAMAGE_ALL;
        return go;
    }

    static void Register(GameObject prefab) { EngineHost.RegisterResource("R_Enemies/" + prefab.name, prefab); }
}
