/*
 * Serializable pair of an item id and its weight.
 */
using UnityEngine;

[System.Serializable]
public class TN_DrawItem {
	public int ItemID;
	public int Weight;
}
