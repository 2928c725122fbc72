/*
 * Manages the player's item stacks held in System_GameData's _invenList through a static
 * singleton. Adding merges by item number, and adding or deleting saves the whole list to
 * PlayerPrefs right away. Lookups and type filters return the list's own TN_Item objects, and
 * Get_Item_All returns the list itself, so callers' edits change live inventory.
 */
using System.Collections.Generic;
using UnityEngine;


public class System_Inventory
{
    public static System_Inventory _singleton = new System_Inventory ();

    public static System_Inventory This ()
    {
        return _singleton;
    }

    // 인벤의 자원을 특정 수량을 분리
    // index 아이템의 index , mount 분리할 수량
    public TN_Item Separate_Item ( int invenIndex , int mount )
    {
        // Builds a new item of the entry's number holding mount; the entry is reduced but never
        // removed or saved here, even at zero or below.
        TN_Item item = new TN_Item();
        item.Set_Item_Info ( System_GameData.This ()._invenList[ invenIndex ]._item_number );
        System_GameData.This ()._invenList[ invenIndex ]._item_mount -= mount;
        item._item_mount = mount;
        return item;
    }
    public TN_Item Add_Item(int itemNumber, int mount)
    {
        // The amount goes to the first entry with the same number; the returned item is then a
        // separate object not in the list, and only unmerged items are added.
        bool _merged = false;
        TN_Item item = new TN_Item();
        item.Set_Item_Info(itemNumber);
        item.Set_Item_mount(mount);
        for (int i = 0; i < System_GameData.This()._invenList.Count; i++)
        {
            if (System_GameData.This()._invenList[i]._item_number == itemNumber)
            {
                System_GameData.This()._invenList[i]._item_mount += mount;
                _merged = true;
                break;
            }
        }
        try
        {
            if (!_merged)
            {
                System_GameData.This()._invenList.Add(item);
            }
        }
        catch
        {
            Debug.Log("itemNumber " + itemNumber.ToString());
        }
        System_GameData.This().Inven_Data_Save();
        return item;
    }

    public void Delete_Item(int itemNumber, int mount)
    {
        // Walks from the end, reducing each matching entry until one drops to zero or below, which
        // is removed before the loop stops.
        for (int i = System_GameData.This()._invenList.Count - 1; i >= 0; i--)
        {
            if (System_GameData.This()._invenList[i]._item_number == itemNumber)
            {
                System_GameData.This()._invenList[i]._item_mount -= mount;
                if (System_GameData.This()._invenList[i]._item_mount <= 0)
                {
                    System_GameData.This()._invenList.Remove(System_GameData.This()._invenList[i]);
                    break;
                }
            }
        }
        System_GameData.This().Inven_Data_Save();
    }

    // 아이템이 있는지?
    public TN_Item Check_Item(int itemNumber)
    {
        // When nothing matches, a fresh TN_Item not in the list is returned; otherwise the list's
        // own entry.
        TN_Item item = new TN_Item();
        for (int i = 0; i < System_GameData.This()._invenList.Count; i++)
        {
            if (System_GameData.This()._invenList[i]._item_number == itemNumber)
            {
                item = System_GameData.This()._invenList[i];
                break;
            }
        }
        return item;
    }

    // 아이템 리스트를 불러옴
    public List<TN_Item> Get_Item_Type ( TN_Item.ITEM_TYPE type )
    {
        List<TN_Item> result_item_list = new List<TN_Item>();
        for (int i = 0; i < System_GameData.This()._invenList.Count; i++)
        {
            if (System_GameData.This()._invenList[i]._item_type == type)
                result_item_list.Add(System_GameData.This()._invenList[i]);
        }
        return result_item_list;
    }

    public List<TN_Item> Get_Item_All()
    {
        return System_GameData.This()._invenList;
    }
    
}
