/*
 * Draws one random item with an id from 1 to itemMaxNumber inclusive, adds it to the inventory,
 * shows the pickup direction and saves the inventory.
 */
using UnityEngine;
using System;

public class System_ItemCore {

    public static System_ItemCore _singleton = new System_ItemCore();

	public static System_ItemCore This() {
		return _singleton;
	}

	public TN_Item ItemDrawing() {
        int itemId = UnityEngine.Random.Range(1,System_Main.Instance.itemMaxNumber + 1);
        TN_Item temp = System_Inventory.This().Add_Item(itemId, 1);

		UIGetItemDirection.Instance.GetItem(temp,1);

        System_GameData.This().Inven_Data_Save();

        return temp;

	}



    
}
