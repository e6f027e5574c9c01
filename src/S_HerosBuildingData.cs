/*
 * Builds two fixed menu trees of s_buildingNode, one per hero (BART and CLU), whose leaves hold a
 * prefab or scene object, GUI transforms and a cost. Start links the nodes, then overwrites every
 * node's unlock flag from S_GameManager's int arrays. Those arrays list the nodes in depth-first
 * order, parent before children, with the root left out. Callers address a node by a path of child
 * indices from the root: the getters return the child list at a path, CheckAbility reads one flag,
 * and UnlockNode sets flags along a path and writes 1 into the matching array slots.
 * ResetBuildingNode reapplies the arrays after they change.
 */
using UnityEngine;
using System.Collections.Generic;

public class S_HerosBuildingData : MonoBehaviour
{
    //Managers
    protected S_GameManager m_game;

    //建築結構

    public static S_HerosBuildingData S;
    /// <summary>
    /// Cursors used while building: Start points them at whichever category node is being filled.
    /// The Root fields keep the tops of the trees.
    /// </summary>
    private s_buildingNode bartBuildingData;
    private s_buildingNode cluBuildingData;

    /// <summary>
    /// Tree tops, where every path lookup starts. The root itself has no slot in the unlock arrays.
    /// </summary>
    public s_buildingNode bartBuildingDataRoot;
    public s_buildingNode cluBuildingDataRoot;

    /// <summary>
    /// Read position in an unlock array during InitialBuildingNode. The recursion shares it, so it
    /// must be zeroed before each tree.
    /// </summary>
    private int arrayCount = 0;

    
    private void Awake()
    {
        // Set in Awake so that S is available to other scripts by the time their Start runs.
        S = this;
    }
	
	private void Start ()
    {
        // The tree shape built below fixes the array layout. Bart has 3 categories with 3, 4 and 2
        // entries, 12 slots in all; Clu has 2 categories with 3 and 0 entries, 5 slots.
        m_game = S_GameManager.S;

        bartBuildingData = new s_buildingNode();
        cluBuildingData = new s_buildingNode();

        bartBuildingDataRoot = bartBuildingData;//Temp var,for reset array data;
        cluBuildingDataRoot = cluBuildingData;

        //bartData 基本結構

        s_buildingNode rootSecond = new s_buildingNode();

        //第一層
        rootSecond = new s_buildingNode();
        // The isUnlocked values set here are replaced by InitialBuildingNode at the end of Start.
        rootSecond.isUnlocked = true;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartBlockType").transform;
        // itemNormalGUI is the child named GUI_Item under the detail transform.
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartBlockType").transform;
        // Category nodes get no item or cost; only their child entries carry those.
        bartBuildingData.nextLayerBuilding.Add(rootSecond);
         
        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = false;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartTurretType").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartTurretType").transform;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartModifyType").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartModifyType").transform;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);


        //第二層
        bartBuildingData = bartBuildingDataRoot.nextLayerBuilding[0];

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        // Leaf entries load a prefab from Resources and set which resource type they cost and how
        // much.
        rootSecond.buildingMenu.item = Resources.Load("R_Blocks/DefBlock_1") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartItem1").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartItem1").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_DEFENSE;
        rootSecond.buildingMenu.itemCostAmount = 2;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        rootSecond.buildingMenu.item = Resources.Load("R_Blocks/FloatingBlock_1") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartItem3").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartItem3").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_DEFENSE;
        rootSecond.buildingMenu.itemCostAmount = 3;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        rootSecond.buildingMenu.item = Resources.Load("R_Blocks/DefBlock_Spike_1") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartSpikeBlock").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_SpikeBlock").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_DEFENSE;
        rootSecond.buildingMenu.itemCostAmount = 3;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);



        //第二層
        bartBuildingData = bartBuildingDataRoot.nextLayerBuilding[1];

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = false;
        rootSecond.buildingMenu.item = Resources.Load("R_Turret/AutoTurret_1") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartItem2").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartItem2").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_OFFENSE;
        rootSecond.buildingMenu.itemCostAmount = 2;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);
       

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = false;
        rootSecond.buildingMenu.item = Resources.Load("R_Turret/LaserTurret_1") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartItem4").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartItem4").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_OFFENSE;
        rootSecond.buildingMenu.itemCostAmount = 3;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = false;
        rootSecond.buildingMenu.item = Resources.Load("R_Turret/FlameTurret_1") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartFlameTurret").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartFlameTurret").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_OFFENSE;
        rootSecond.buildingMenu.itemCostAmount = 3;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);
        
        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = false;
        rootSecond.buildingMenu.item = Resources.Load("R_Turret/AutoTurret_2") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartAutoTurret2").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartAutoTurret2").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_OFFENSE;
        rootSecond.buildingMenu.itemCostAmount = 3;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);
      

        //第二層
        bartBuildingData = bartBuildingDataRoot.nextLayerBuilding[2];

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        // These two entries point at scene objects instead of prefabs. They set buildType to
        // DESTRUCT or FLIP and set no cost.
        rootSecond.buildingMenu.item = GameObject.Find("DeleteBlock");
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartItem0").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_DeleteBlock").transform;
        rootSecond.buildType = e_buildingType.DESTRUCT;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        rootSecond.buildingMenu.item = GameObject.Find("FlipBlock");
        rootSecond.buildingMenu.itemDetail = GameObject.Find("BartItemFlip").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_BartItemFlip").transform;
        rootSecond.buildType = e_buildingType.FLIP;
        bartBuildingData.nextLayerBuilding.Add(rootSecond);

        //cluData 基本結構
        //第一層
        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("CluTrapType").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_CluTrapType").transform;
        cluBuildingData.nextLayerBuilding.Add(rootSecond);
         
        // Clu's second category is given no children, so it takes a single slot in the Clu array.
        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = false;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("CluWeaponType").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_CluWeaponType").transform;
        cluBuildingData.nextLayerBuilding.Add(rootSecond);
	

        //第二層
        cluBuildingData = cluBuildingData.nextLayerBuilding[0];

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        rootSecond.buildingMenu.item = Resources.Load("R_Traps/Trap_Snare") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("CluItem0").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_CluItem0").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_OFFENSE;
        rootSecond.buildingMenu.itemCostAmount = 1;
        cluBuildingData.nextLayerBuilding.Add(rootSecond);

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = true;
        rootSecond.buildingMenu.item = Resources.Load("R_Traps/Trap_Slow") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("CluItem2").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_CluItem2").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_DEFENSE;
        rootSecond.buildingMenu.itemCostAmount = 2;
        cluBuildingData.nextLayerBuilding.Add(rootSecond);

        rootSecond = new s_buildingNode();
        rootSecond.isUnlocked = false;
        rootSecond.buildingMenu.item = Resources.Load("R_Traps/Trap_Explosive") as GameObject;
        rootSecond.buildingMenu.itemDetail = GameObject.Find("CluItem1").transform;
        rootSecond.buildingMenu.itemNormalGUI = rootSecond.buildingMenu.itemDetail.Find("GUI_Item");
        rootSecond.buildingMenu.itemSmallGUI = GameObject.Find("GUI_CluItem1").transform;
        rootSecond.buildingMenu.itemCostType = e_resourceTypes.RESOURCE_DEFENSE;
        rootSecond.buildingMenu.itemCostAmount = 1;
        cluBuildingData.nextLayerBuilding.Add(rootSecond);

        // Clu is read first, then Bart, each from slot 0. AssignBuildingData is called only after
        // both trees hold their flags.
        arrayCount = 0;
        InitialBuildingNode(cluBuildingDataRoot, m_game.cluBuildingData);
        arrayCount = 0;
        InitialBuildingNode(bartBuildingDataRoot, m_game.bartBuildingData);
        m_game.AssignBuildingData();
    }

    //開放初始建築
    private void InitialBuildingNode(s_buildingNode node,int[] nodeArray)
    {
        // Pre-order walk: each child takes the next array value, where 1 unlocks and any other
        // value locks. Its own children are read before its next sibling, so for Bart slot 0 is
        // the block category, slots 1 to 3 are its blocks, and slot 4 is the turret category. The
        // array must hold at least as many values as the tree has nodes below the root.
        s_buildingNode root = node;
        for (int i = 0; i < root.nextLayerBuilding.Count; i++)
        {
            if (nodeArray[arrayCount] == 1)
            {
                root.nextLayerBuilding[i].isUnlocked = true;
            }
            else
            {
                root.nextLayerBuilding[i].isUnlocked = false;
            }
            arrayCount++;
            if (root.nextLayerBuilding[i].nextLayerBuilding.Count != 0)
            {
                InitialBuildingNode(root.nextLayerBuilding[i],nodeArray); 
            }
            
        }
    }

    //重置所有建築結構，在新增解鎖建築後須呼叫重置function
    public void ResetBuildingNode()
    {
        // Call this after the game manager's arrays change so the flags follow them.
        arrayCount = 0;
        InitialBuildingNode(cluBuildingDataRoot, m_game.cluBuildingData);
        arrayCount = 0;
        InitialBuildingNode(bartBuildingDataRoot, m_game.bartBuildingData);
    }

    //取得角色相對應位置的建築結構所有資料
    public List<s_buildingNode> getBartBuildingData(int[] path)
    {
        // Takes one child index per path step and returns the reached node's own child list, so
        // changing the list changes the tree. An empty path gives the categories; {1} gives Bart's
        // four turret entries.
        s_buildingNode root = bartBuildingDataRoot;
        for (int i = 0; i < path.Length; i++)
        {
            root = root.nextLayerBuilding[path[i]];
        }
        return root.nextLayerBuilding;
    }

    public List<s_buildingNode> getCluBuildingData(int[] path)
    {
        // Same walk as getBartBuildingData, over the Clu tree.
        s_buildingNode root = cluBuildingDataRoot;
        for (int i = 0; i < path.Length; i++)
        {
            root = root.nextLayerBuilding[path[i]];
        }
        return root.nextLayerBuilding;
    }

    public void UnlockNode(e_heroTypes hero,int[] path)
    {
        s_buildingNode root = new s_buildingNode();
        int num = 0;
        if (hero == e_heroTypes.BART)
        {
            root = bartBuildingDataRoot;
        }
        else if (hero == e_heroTypes.CLU)
        {
            root = cluBuildingDataRoot;
        }
        for (int i = 0; i < path.Length; i++)
        {
            root.nextLayerBuilding[path[i]].isUnlocked = true;
            // num carries the parent's 1-based slot down the path, and countArrayNum turns it into
            // the child's slot; num - 1 is the array index. Example, Bart path {1, 2}: step one
            // gives 5 (the block category and its 3 items come first), so slot 4. Step two gives
            // 8, so slot 7, the flame turret.
            num = countArrayNum(root, path[i], num);
            if (hero == e_heroTypes.BART)
            {
                m_game.bartBuildingData[num - 1] = 1;
            }
            else if (hero == e_heroTypes.CLU)
            {
                m_game.cluBuildingData[num - 1] = 1;
            }
            root = root.nextLayerBuilding[path[i]];
        }
    }

    public void LockNode(int[] path)
    {

    }

    /// <summary>
    /// Returns the 1-based pre-order slot of child targegNum, given num as the parent's slot (0 for
    /// the root). Each earlier sibling adds its whole subtree: a leaf adds 1, and a node with
    /// children recurses over all of them, where the final increment counts that node itself. The
    /// last increment here counts the target.
    /// </summary>
    private int countArrayNum(s_buildingNode node, int targegNum, int num)
    {
        s_buildingNode root = node;
        for (int j = 0; j < targegNum; j++)
        {
            if (root.nextLayerBuilding[j].nextLayerBuilding.Count != 0)
            {
                num = countArrayNum(root.nextLayerBuilding[j], root.nextLayerBuilding[j].nextLayerBuilding.Count, num);
            }
            else
            {
                num++;
            }
        }
        num++;
        return num;
    }

    /// <summary>
    /// Returns the flag of the node at the end of the path. An empty path reads the root's own
    /// flag, which InitialBuildingNode never sets.
    /// </summary>
    public bool CheckAbility(e_heroTypes hero,int[] path)
    {
        s_buildingNode root = new s_buildingNode();
        if (hero == e_heroTypes.BART)
        {
            root = bartBuildingDataRoot;
        }
        else if (hero == e_heroTypes.CLU)
        {
            root = cluBuildingDataRoot;
        }
        for (int i = 0; i < path.Length; i++)
        {
            root = root.nextLayerBuilding[path[i]];
        }

        return root.isUnlocked;
    }
}
