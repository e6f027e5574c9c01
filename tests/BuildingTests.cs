/*
 * Drives building, chest unlocking and resource pickup end to end. Each test resets the engine
 * host and builds the level, adds placeholder objects, then feeds pad input and advances frames
 * with Step or Run before checking scene state. Build registers the block, turret and trap
 * templates as resources so the build menu can clone them. Stick and Press wrap input so each move
 * or press takes a fixed number of frames. Each test records the debug log count before its first
 * step and ends by asserting that no errors were logged after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests
{
    /// <summary>
    /// The name is the part after the first slash, so "R_Blocks/DefBlock_1" gives "DefBlock_1",
    /// which the tests later find as "DefBlock_1(Clone)". The template is kept inactive, so only
    /// its clones take part in play.
    /// </summary>
    static GameObject Prefab(string path)
    {
        GameObject go = Scene.Obj(path.Substring(path.IndexOf('/') + 1));
        go.SetActive(false);
        return go;
    }

    // The level's placeholders, the build menu's tools and the block, turret and trap prefabs;
    // Bart gets his hero trigger child and deletes on the "Building" layer.
    static void Build()
    {
        EngineHost.Reset();
        Level.Build();
        // The layer index is looked up once and used both on the block and as a bit in Bart's mask
        // at the end, so the two always agree. For example, layer 8 would give a mask of 1 << 8 =
        // 256.
        int building = LayerMask.NameToLayer("Building");
        GameObject block = Prefab("R_Blocks/DefBlock_1");
        block.layer = building;
        block.Add<SpriteRenderer>();
        // The block starts with its collider off and its body kinematic; the first test checks
        // that both change once the build time has passed.
        block.Add<BoxCollider2D>().enabled = false;
        block.Add<Rigidbody2D>().isKinematic = true;
        block.Add<S_BuildingDestructable>().r_defensePercentage = 1;
        EngineHost.RegisterResource("R_Blocks/DefBlock_1", block);
        GameObject turret = Prefab("R_Turret/AutoTurret_1");
        turret.Add<BoxCollider2D>().enabled = false;
        turret.Add<S_TurretAuto>();
        EngineHost.RegisterResource("R_Turret/AutoTurret_1", turret);
        GameObject trap = Prefab("R_Traps/Trap_Slow");
        trap.Add<BoxCollider2D>().enabled = false;
        trap.Add<Animator>().enabled = false;
        // The trap's trigger child starts disabled; the first test checks that it stays off while
        // the trap is being placed and turns on once it is built.
        Scene.Obj("TrapTrigger", trap.transform).Add<BoxCollider2D>().enabled = false;
        trap.Add<S_TrapSlow>();
        EngineHost.RegisterResource("R_Traps/Trap_Slow", trap);
        Scene.Obj("DeleteBlock");
        Scene.Obj("FlipBlock");
        Scene.Trigger<S_HeroTrigger>(Level.Bart.gameObject);
        Level.Bart.itemDestructable.value = 1 << building;
    }

    /// <summary>
    /// The axis is held for one frame and centred for the next, so each call is one deflection and
    /// return, two frames in all.
    /// </summary>
    static void Stick(float x)
    {
        EngineHost.SetAxis("L_XAxis_0", x);
        EngineHost.Step();
        EngineHost.SetAxis("L_XAxis_0", 0f);
        EngineHost.Step();
    }

    /// <summary>
    /// Two steps after the press give it time to take effect before the next input is fed.
    /// </summary>
    static void Press(string button)
    {
        EngineHost.Press(button);
        EngineHost.Step(2);
    }

    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    static string Defense() { return GameObject.Find("DefenseCount").GetComponent<TextMesh>().text; }

    // Y opens Bart's menu, the stick moves it, A selects the block, the stick places it, A
    // builds; after the build time it stands and its cost is gone. The delete tool removes it and
    // refunds one; Clu's slow trap arms when built; too little resource flashes the counter red.
    [Fact]
    public void BartBuildsAndDeletesABlockAndCluSetsATrap()
    {
        Build();
        // The count is taken before any step, so Scene.Errors at the end counts only what this
        // test logged.
        int log = Debug.s_log.Count;
        EngineHost.Step();
        Press("Y_0");
        // Menu_Mid marks the current choice: whichever entry sits at its position is the one
        // selected, so the assertions compare entry positions with it.
        Vector3 mid = GameObject.Find("BartSelectingMenu").transform.Find("Menu_Mid").position;
        Assert.Equal(mid, At("BartBlockType"));
        Stick(1f);
        Assert.Equal(mid, At("BartTurretType"));
        Stick(-1f);
        Press("A_0");
        Assert.Equal(mid, At("BartItem1"));
        Press("A_0");
        // The clone already exists once the item is chosen, before it is placed. The handle is
        // taken now so the test can later check that the block moved, built and was deleted.
        GameObject block = GameObject.Find("DefBlock_1(Clone)");
        Stick(1f);
        Press("A_0");
        // At 1.8 s the collider is still off and after 0.3 s more (2.1 s in all) it is on, so the
        // build time ends between those two marks.
        EngineHost.Run(1.8f);
        Assert.False(block.collider2D.enabled);
        EngineHost.Run(0.3f);
        Assert.Equal(new Vector3(-0.5f, 1.5f, 0), block.transform.position);
        Assert.True(block.collider2D.enabled);
        Assert.False(block.rigidbody2D.isKinematic);
        // With a starting count of 20, as the resource test's counters imply, "18" means the block
        // cost two.
        Assert.Equal("18", Defense());

        Press("Y_0");
        Stick(-1f);
        Press("A_0");
        Assert.Equal(mid, At("BartItem0"));
        Press("A_0");
        Stick(1f);
        Press("A_0");
        // After the delete, the handle compares equal to null because Unity's overloaded equality
        // reports destroyed objects as null. The counter then goes from 18 to 19.
        EngineHost.Run(2.5f);
        Assert.True(block == null);
        Assert.Equal("19", Defense());

        // The character-change flag must be set before RB can hand the pad over to Clu; all later
        // presses still use pad 0.
        Level.GM.characterChangeControll = true;
        Press("RB_0");
        Press("Y_0");
        mid = GameObject.Find("CluSelectingMenu").transform.Find("Menu_Mid").position;
        Assert.Equal(mid, At("CluTrapType"));
        Press("A_0");
        Stick(1f);
        Press("A_0");
        GameObject trap = GameObject.Find("Trap_Slow(Clone)");
        Assert.False(trap.transform.Find("TrapTrigger").GetComponent<BoxCollider2D>().enabled);
        Press("A_0");
        EngineHost.Run(2.1f);
        Assert.True(trap.transform.Find("TrapTrigger").GetComponent<BoxCollider2D>().enabled);
        Assert.True(trap.GetComponent<Animator>().enabled);
        // The trap costs two as well, so the count goes from 19 to 17.
        Assert.Equal("17", Defense());

        // The amount -16 leaves defense below the trap's cost of two, whether it is added to 17
        // (giving 1) or stored as is.
        Level.GM.SetResourceAmount(e_resourceTypes.RESOURCE_DEFENSE, -16);
        Press("Y_0");
        Press("A_0");
        Stick(1f);
        // Only one Step follows here, unlike Press, so the red flash is seen in the frame it
        // appears; 0.25 s later the counter is white again.
        EngineHost.Press("A_0");
        EngineHost.Step();
        TextMesh counter = GameObject.Find("DefenseCount").GetComponent<TextMesh>();
        Assert.Equal(Color.red, counter.renderer.material.color);
        EngineHost.Run(0.25f);
        Assert.Equal(Color.white, counter.renderer.material.color);
        // A single trap clone means the unaffordable build made none, and Clu stays in the item
        // menu.
        Assert.Single(World.s_objects, o => o.name == "Trap_Slow(Clone)");
        Assert.Equal(e_playerStatus.ITEM_MENU, Level.Clu.heroStatus);
        Assert.Equal(0, Scene.Errors(log));
    }

    // From the starting tables Bart's turrets are locked and not offered; their category
    // unlocked alone opens nothing; X at a chest unlocks its node (category and turret) and the
    // menu offers it from then on.
    [Fact]
    public void ChestUnlocksTurretNodeInBartsMenu()
    {
        Build();
        // The starting tables are restored, so the turret entries begin locked whatever earlier
        // code set.
        Level.GM.ResetBUildingData();
        Scene.Obj("InstructChest");
        GameObject chest = Scene.Obj("Chest");
        // The tag, the trigger collider and Bart's own position put him inside the chest's trigger
        // from the first step.
        chest.tag = "HeroTrigger";
        chest.transform.position = Level.Bart.transform.position;
        chest.Add<BoxCollider2D>().isTrigger = true;
        chest.Add<SpriteRenderer>();
        chest.Add<Animator>();
        S_Chest c = chest.Add<S_Chest>();
        c.hero = e_heroTypes.BART;
        c.NodePosition = new[] { 1, 0 };
        int log = Debug.s_log.Count;
        EngineHost.Step();
        Press("Y_0");
        Vector3 mid = GameObject.Find("BartSelectingMenu").transform.Find("Menu_Mid").position;
        // With turrets locked, one move right lands on the modify type instead of the turret type,
        // and B closes the menu.
        Stick(1f);
        Assert.Equal(mid, At("BartModifyType"));
        Press("B_0");
        S_HerosBuildingData.S.UnlockNode(e_heroTypes.BART, new[] { 1 });
        Press("Y_0");
        Stick(1f);
        Press("A_0");
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);
        Assert.Equal(0, Scene.Errors(log));

        // X at the chest both fires the OpenChest trigger and rewrites Bart's building table; the
        // expected table is compared in full.
        Press("X_0");
        Assert.True(chest.GetComponent<Animator>().m_triggers.Contains("OpenChest"));
        Assert.Equal(new[] { 1, 1, 1, 0, 1, 1, 0, 0, 0, 1, 1, 1 }, Level.GM.bartBuildingData);
        Press("Y_0");
        Stick(1f);
        // After the unlock, one move right reaches the turret type. The first A lands on item 2,
        // and the second A spawns the turret clone.
        Assert.Equal(mid, At("BartTurretType"));
        Press("A_0");
        Assert.Equal(mid, At("BartItem2"));
        Press("A_0");
        Assert.NotNull(GameObject.Find("AutoTurret_1(Clone)"));
        Assert.Equal(0, Scene.Errors(log));
    }

    // A pickup touched by a "Player" adds one to its counter and goes; a flower grows to its
    // full stage over its spawn time, gives one when touched and grows again.
    [Fact]
    public void PickupAndGrownFlowerGiveOneResource()
    {
        EngineHost.Reset();
        Level.Build();
        GameObject pickup = Scene.Obj("Pickup");
        pickup.transform.position = new Vector3(-4f, 1.1f, 0);
        pickup.Add<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        pickup.Add<S_Resource>().resource = e_resourceTypes.RESOURCE_OFFENSE;
        GameObject flower = Scene.Obj("Flower");
        flower.transform.position = new Vector3(-7f, 1.1f, 0);
        flower.Add<BoxCollider2D>().isTrigger = true;
        SpriteRenderer sprite = flower.Add<SpriteRenderer>();
        flower.Add<AudioSource>();
        S_ResourceBaseFlower f = flower.Add<S_ResourceBaseFlower>();
        f.resource = e_resourceTypes.RESOURCE_DEFENSE;
        // With spawnTime 2, the sprite is manaSmall at 1.1 s and manaBig at 2.1 s, one check on
        // each side of the spawn time.
        f.spawnTime = 2;
        f.flowerBase = new Sprite();
        f.manaSmall = new Sprite();
        f.manaBig = new Sprite();
        int log = Debug.s_log.Count;
        EngineHost.Step();
        EngineHost.Run(1.1f);
        Assert.Same(f.manaSmall, sprite.sprite);
        EngineHost.Run(1f);
        Assert.Same(f.manaBig, sprite.sprite);

        // Holding the stick left moves player 0 over the pickup at x = -4 and then the flower at x
        // = -7.
        EngineHost.SetAxis("L_XAxis_0", -1f);
        EngineHost.Run(0.2f);
        Assert.True(pickup == null);
        Assert.Equal("21", GameObject.Find("OffenseCount").GetComponent<TextMesh>().text);
        EngineHost.Run(0.3f);
        EngineHost.SetAxis("L_XAxis_0", 0f);
        EngineHost.Step();
        Assert.Equal("21", GameObject.Find("DefenseCount").GetComponent<TextMesh>().text);
        // Collecting resets the flower to its base sprite. It is grown again 2.1 s later, yet the
        // counter stays at 21, so regrowing alone gives nothing.
        Assert.Same(f.flowerBase, sprite.sprite);
        EngineHost.Run(2.1f);
        Assert.Same(f.manaBig, sprite.sprite);
        Assert.Equal("21", GameObject.Find("DefenseCount").GetComponent<TextMesh>().text);
        Assert.Equal(0, Scene.Errors(log));
    }
}
