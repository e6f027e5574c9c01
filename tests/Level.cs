/*
 * Builds a playable level scene from named placeholder objects and keeps its main scripts in
 * static fields for the tests to reach. Build creates the managers, the camera, the HUD texts, the
 * heroes' build menus and entries, and the ground. With level1 set it then adds the enemy level's
 * objects, and after that the two heroes and the dialog, enemy and level managers. Scripts that
 * belong to one level are attached by name and left disabled. Hero and Prefab are also used on
 * their own: TurretTests builds its shot prefabs with Prefab.
 */
using UnityEngine;

// Builds the placeholders a level scene holds, named as the level scripts look them up. The
// managers' Starts run in the first EngineHost.Step, in the order the scene would give them.
static class Level
{
    /// <summary>
    /// These hold the components from the latest Build; every call overwrites them, so they only
    /// refer to the scene built last.
    /// </summary>
    public static S_GameManager GM;
    public static S_Camera Camera;
    public static S_HeroBart Bart;
    public static S_HeroClu Clu;
    public static S_DialogManager DialogM;
    public static S_EnemyLevelManager EnemyM;
    public static S_Aegis Aegis;
    public static GameObject Ground;

    // Bart's and Clu's build-menu entries: the detail object (with GUI_Item) and its small GUI.
    static readonly string[] s_buildingItems = {
        "BartBlockType", "GUI_BartBlockType", "BartTurretType", "GUI_BartTurretType",
        "BartModifyType", "GUI_BartModifyType", "BartItem1", "GUI_BartItem1", "BartItem3", "GUI_BartItem3",
        "BartSpikeBlock", "GUI_SpikeBlock", "BartItem2", "GUI_BartItem2", "BartItem4", "GUI_BartItem4",
        "BartFlameTurret", "GUI_BartFlameTurret", "BartAutoTurret2", "GUI_BartAutoTurret2",
        "BartItem0", "GUI_DeleteBlock", "BartItemFlip", "GUI_BartItemFlip", "CluTrapType", "GUI_CluTrapType",
        "CluWeaponType", "GUI_CluWeaponType", "CluItem0", "GUI_CluItem0", "CluItem2", "GUI_CluItem2",
        "CluItem1", "GUI_CluItem1" };

    // Level 0 holds S_Level0 and S_Dialog2; level 1 holds S_Level1, S_Dialog1, S_EnemyLevel1, the
    // Aegis and the objects its save points look up. Set GM.levelSavePoint before the first Step.
    public static void Build(bool level1 = false)
    {
        GM = Obj("GameManager").Add<S_GameManager>();
        // The manager starts in the IN_GAME status rather than at the menus.
        GM.currentGameStatus = e_gameStatus.IN_GAME;
        Obj("InputManager").Add<S_InputManager>();

        GameObject cam = Obj("Main Camera");
        // The MainCamera tag plus the Camera component added below let Unity's Camera.main-style
        // lookups find this object.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.Add<UnityEngine.Camera>();
        Camera = cam.Add<S_Camera>();
        // Lets the camera move anywhere between heights −100 and 100.
        Camera.maxCameraHeight = 100;
        Camera.minCameraHeight = -100;

        foreach (string n in new[] { "HeartCount", "DefenseCount", "OffenseCount" }) Scene.Text(n);
        Obj("SoundEffectAudio").Add<AudioSource>();
        Obj("RightDanger");
        Obj("LeftDanger");
        Obj("Anchor(MiddleCenter)");
        Scene.Text("InstructDialog");
        Obj("InstructImage");
        Obj("TutorDialog").Add<SpriteRenderer>();
        Scene.Text("BartDialogBox");
        Scene.Text("CluDialogBox");
        Transform outScreen = Obj("OutScreenPoint").transform;
        // The hero menus are parented under this point at their default local position, so they
        // start at z −1000.
        outScreen.position = new Vector3(0, 0, -1000);
        foreach (string hero in new[] { "Bart", "Clu" })
        {
            // Each hero gets a menu such as "BartMenu" under the off-screen point and a root
            // "BartSelectingMenu" with three slots. Child names like GUI_BuildArea repeat for both
            // heroes and differ only by their parent.
            Transform menu = Obj(hero + "Menu", outScreen).transform;
            Obj("GUI_BuildArea", menu);
            Obj("GUI_CantBuildBackground", menu).Add<SpriteRenderer>();
            GameObject selecting = Obj(hero + "SelectingMenu");
            foreach (string slot in new[] { "Menu_Left", "Menu_Mid", "Menu_Right" })
                Obj("GUI_NoResource", Obj(slot, selecting.transform).transform).Add<SpriteRenderer>();
        }
        // Walks the table two entries at a time. For i = 0, "BartBlockType" gets a child GUI_Item
        // and "GUI_BartBlockType" gets a SpriteRenderer. The table's 34 entries make 17 pairs, so
        // it must keep an even length or i + 1 runs past its end.
        for (int i = 0; i < s_buildingItems.Length; i += 2)
        {
            Obj("GUI_Item", Obj(s_buildingItems[i]).transform);
            Obj(s_buildingItems[i + 1]).Add<SpriteRenderer>();
        }
        // Two animator controllers are registered under these resource paths, so loading either
        // path returns a controller.
        EngineHost.RegisterResource("R_HeroSkins/CharacterController_Clu", new RuntimeAnimatorController());
        EngineHost.RegisterResource("R_HeroSkins/CharacterController_Clu_Timespinner", new RuntimeAnimatorController());

        Ground = Obj("Ground");
        Ground.tag = "Ground";
        Ground.layer = LayerMask.NameToLayer("Ground");
        // A 400 × 1 box centred on the origin spans x −200 to 200 with its top at y 0.5. That
        // covers the spawn points at ±60 and the Aegis view point at x 100.
        Ground.Add<BoxCollider2D>().size = new Vector2(400, 1);

        // The level-1 objects are created before the heroes and managers are added, so they
        // already exist when those components are attached.
        if (level1) BuildLevel1();

        GameObject bart = Hero("Bart", -2.5f), clu = Hero("Clu", 0f);
        Bart = bart.Add<S_HeroBart>();
        Clu = clu.Add<S_HeroClu>();
        foreach (S_HERO h in new S_HERO[] { Bart, Clu })
        {
            // Turns the layer index into a one-bit mask: if "Ground" maps to layer 8, the mask is
            // 256.
            h.whatIsGround.value = 1 << Ground.layer;
            // Prefab is called once per hero, so two inactive LandingDust objects are made under
            // the same resource path.
            h.landingDust = Prefab("LandingDust");
        }
        // Each hero follows the other one.
        Bart.followObject = clu.transform;
        Clu.followObject = bart.transform;

        GameObject dialog = Obj("DialogManager");
        DialogM = dialog.Add<S_DialogManager>();
        // The dialog script is chosen by level: S_Dialog1 for level 1, S_Dialog2 otherwise.
        Disabled(dialog, level1 ? "S_Dialog1" : "S_Dialog2");
        GameObject enemy = Obj("EnemyLevelManager");
        enemy.Add<AudioSource>();
        EnemyM = enemy.Add<S_EnemyLevelManager>();
        if (level1) Disabled(enemy, "S_EnemyLevel1");
        Obj("HerosBuildingData").Add<S_HerosBuildingData>();
        GameObject levelM = Obj("LevelManager");
        levelM.Add<S_LevelManager>();
        Disabled(levelM, level1 ? "S_Level1" : "S_Level0");
    }

    // The enemy level's HUD and spawn points, the Aegis, and what S_Level1 and S_Dialog1 find.
    static void BuildLevel1()
    {
        Obj("Base");
        Transform spawns = Obj("SpawningPointList").transform;
        // Odd points go left and even points go right: 1 and 3 sit at x −60, 2 and 4 at x 60, all
        // at y 1.
        for (int i = 1; i <= 4; i++) Obj("SpawningPoint" + i, spawns).transform.position = new Vector3(i % 2 == 0 ? 60 : -60, 1, 0);
        Scene.Text("TimeCount");
        Scene.Text("WaveCount");
        Obj("TimeBar");
        Obj("TimeCounterBar");
        foreach (string n in new[] { "PlayerPhase", "EnemyPhase", "RightAlarm1", "RightAlarm2", "RightAlarm3", "LeftAlarm1", "LeftAlarm2", "LeftAlarm3" })
        {
            GameObject flash = Obj(n);
            flash.Add<SpriteRenderer>();
            flash.Add<S_GUIFlash>();
        }

        foreach (string n in new[] { "AegisRightEye", "AegisLeftEye" }) Obj(n).Add<ParticleRenderer>();
        Obj("Raising_Dust").Add<ParticleEmitter>();
        Obj("Anchor(UpperLeft)");
        Obj("Anchor(UpperCenter)");
        // The camera is pointed at this object while the Aegis rises.
        Obj("AegisViewPoint").transform.position = new Vector3(100, 45, 0);
        Transform eyes = Obj("FinalAegisEyes").transform;
        // Makes AegisEye0 to AegisEye4 under FinalAegisEyes.
        for (int i = 0; i < 5; i++) Obj("AegisEye" + i, eyes).Add<ParticleEmitter>();
        GameObject aegis = Obj("Aegis");
        aegis.Add<Animator>();
        aegis.Add<AudioSource>();
        Aegis = aegis.Add<S_Aegis>();
        Obj("AegisTrigger");
        Obj("DialogTriggers");
        Obj("Chest3");
        for (int i = 0; i < 3; i++) Obj("FirstEnemy" + i).Add<AudioSource>();
        // Makes seven objects named with a "Resource_" prefix. Mana flowers yield RESOURCE_DEFENSE
        // and Bloom flowers RESOURCE_OFFENSE, so ManaFlower3 gives defense and BloomFlower2 gives
        // offense. Each respawns after 10.
        foreach (string n in new[] { "ManaFlower0", "ManaFlower1", "ManaFlower2", "BloomFlower1", "BloomFlower2", "BloomFlower3", "ManaFlower3" })
        {
            GameObject flower = Obj("Resource_" + n);
            flower.Add<SpriteRenderer>();
            flower.Add<AudioSource>();
            // The cast assumes the script added by this name is an S_ResourceBaseFlower.
            S_ResourceBaseFlower f = (S_ResourceBaseFlower)Disabled(flower, "S_ResourceBaseFlower");
            f.resource = n.StartsWith("Mana") ? e_resourceTypes.RESOURCE_DEFENSE : e_resourceTypes.RESOURCE_OFFENSE;
            f.spawnTime = 10;
        }
    }

    // A hero standing on the ground (top at y 0.5): body, feet checks and the one-way foot trigger.
    public static GameObject Hero(string name, float x)
    {
        GameObject go = Obj(name);
        go.tag = "Player";
        go.layer = LayerMask.NameToLayer("Player");
        // The body centre is at y 1.1. The ground checks at local y −0.6 then sit at world y 0.5,
        // exactly the ground's top.
        go.transform.position = new Vector3(x, 1.1f, 0);
        go.Add<Rigidbody2D>();
        go.Add<BoxCollider2D>();
        go.Add<Animator>();
        go.Add<SpriteRenderer>();
        go.Add<AudioSource>();
        Obj("GroundCheck1", go.transform).transform.localPosition = new Vector3(-0.3f, -0.6f, 0);
        Obj("GroundCheck2", go.transform).transform.localPosition = new Vector3(0.3f, -0.6f, 0);
        GameObject foot = Obj("Foot", go.transform);
        // The foot trigger is centred at y 0.55 and is 0.2 tall, so it spans 0.45 to 0.65 and
        // overlaps the ground's top edge.
        foot.transform.localPosition = new Vector3(0, -0.55f, 0);
        BoxCollider2D c = foot.Add<BoxCollider2D>();
        c.size = new Vector2(0.5f, 0.2f);
        c.isTrigger = true;
        foot.Add<S_Hero_Foot>();
        return go;
    }

    // An inert prefab: registered before any component wakes.
    public static GameObject Prefab(string name)
    {
        GameObject go = Obj(name);
        go.SetActive(false);
        // The object stays in the scene, inactive, under the path "Level/" plus its name. Callers
        // may still add components to it after it is registered.
        EngineHost.RegisterResource("Level/" + name, go);
        return go;
    }

    static Component Disabled(GameObject go, string script)
    {
        // The cast to MonoBehaviour throws if the named script is not one. The result is returned
        // as a Component so that callers can cast it to the concrete script.
        MonoBehaviour b = (MonoBehaviour)go.AddComponent(script);
        b.enabled = false;
        return b;
    }

    static GameObject Obj(string name, Transform parent = null) { return global::Scene.Obj(name, parent); }
}
