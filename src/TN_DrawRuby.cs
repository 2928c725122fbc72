/*
 * Serializable entry of an item id, a ruby count and a weight.
 */
using UnityEngine;

[System.Serializable]
public class TN_DrawRuby {
	public int ItemID;
	public int RubyNum;
	public int Weight;
}
