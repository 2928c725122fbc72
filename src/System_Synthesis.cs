/*
 * Holds three synthesis material slots, shared through a static instance. Filling all three and
 * synthesizing consumes one of each material and yields a random new item.
 */
using UnityEngine;
using System;


public class System_Synthesis {

	public TN_Item[] Synthesis_material = new TN_Item[3];

    public static System_Synthesis _singleton = new System_Synthesis();

	public static System_Synthesis This() {
		return _singleton;
	}

	/// <summary>
	/// Returns 101 when the pick would use up the last copy. With a stack of 2 and none placed, 2
	/// &lt;= 1 fails and the item goes in; a second pick gives 2 &lt;= 2 and is refused. Otherwise
	/// it returns 0 when a free slot took the item, or 3 when all slots were full.
	/// </summary>
	public int Add_SynthesisItem(int InventoryNum) {

        TN_Item temp = System_GameData.This()._invenList[InventoryNum];

        int temp_count = 0;
		for(int i=0;i<3;i++) {
			if(Synthesis_material[i] != null && Synthesis_material[i]._item_number == temp._item_number) {
				temp_count++;
			}
		}

		if(temp._item_mount <= 1 + temp_count) {
			return 101;
		}

		int ok = 0;
		for(int i=0;i<3;i++) {
			if(Synthesis_material[i] == null) {
				Synthesis_material[i] = temp;
				ok = 0;
				break;
			}
			else {
				ok++;
			}
		}

		System_SynthesisUI.Instance.iconUIUpdate();
		return ok;
	}

	public void Out_SynthesisItem(int number) {

		if(Synthesis_material[number] != null) {
			Synthesis_material[number] = null;
			System_SynthesisUI.Instance.iconUIUpdate();
            System_GameData.This().Inven_Data_Save();
		}
	}

	/// <summary>
	/// Returns null unless all three slots are filled; the new id is drawn from 1 to itemMaxNumber
	/// inclusive.
	/// </summary>
	public TN_Item Do_SynthesisItem() {
		int filled_count = 0;
		for(int i=0;i<3;i++) {
			if(Synthesis_material[i] != null) {
				filled_count++;
			}
		}

		if(filled_count == 3) {
			for(int i=0;i<3;i++) {
				System_Inventory.This().Delete_Item(Synthesis_material[i]._item_number,1);
			}

            int itemId = UnityEngine.Random.Range(1,System_Main.Instance.itemMaxNumber + 1);
			TN_Item temp = System_Inventory.This().Add_Item(itemId, 1);

			for(int i=0;i<3;i++) {
				Synthesis_material[i]= null;
			}

            System_SynthesisUI.Instance.iconUIUpdate();
            System_GameData.This().Inven_Data_Save();
            return temp;
		}
        return null;
		
	}
    

    
}
