/*
 * Serializable per-building level, layer list and capability flags, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class s_BuildingDetail {
	
	public int buildingLevel;
	public int[] buildingLayer;
	public bool canFlip;
	public bool canUpgrade;
	public bool canCustomize;
	public bool canUsed;
	public bool canDestruct;
	public bool canPush;
}
