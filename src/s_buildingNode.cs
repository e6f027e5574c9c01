/*
 * Tree node for buildings: unlock state, object, menu, type, and child nodes in nextLayerBuilding.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_buildingNode {
	
	public bool isUnlocked;
	public GameObject buildingObject;
	public s_heroMenuSet buildingMenu;
	public e_buildingType buildType;
	public List<s_buildingNode> nextLayerBuilding = new List<s_buildingNode>();

}
