/*
 * Checks the inventory's stacking, splitting, lookup and deletion rules. It then checks that the
 * name, job timers, shop state and slot flags survive a save, a fresh singleton and a reload, and
 * fall back to defaults when PlayerPrefs is empty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The bag's rules and the saves that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void BagMergesSplitsDeletesAndFinds()
    {
        System_Inventory bag = System_Inventory.This();
        bag.Add_Item(3, 2);
        // Adding an existing number merges into its stack: the returned item reports the 1 added,
        // and the stack becomes 2 + 1 = 3.
        Assert.Equal(1, bag.Add_Item(3, 1)._item_mount);
        bag.Add_Item(14, 1);
        Assert.Equal(new[] { 3, 1 }, Data._invenList.Select(i => i._item_mount));

        // Splitting takes 1 from index 0 into a new item and leaves 3 - 1 = 2.
        TN_Item part = bag.Separate_Item(0, 1);
        Assert.Equal((3, 1, 2), (part._item_number, part._item_mount, Data._invenList[0]._item_mount));
        Assert.NotSame(part, Data._invenList[0]);

        Assert.Equal(new[] { 3 }, bag.Get_Item_Type(TN_Item.ITEM_TYPE.SHOES).Select(i => i._item_number));
        Assert.Same(Data._invenList[1], bag.Check_Item(14));
        // An unknown number yields an item numbered 0, not null.
        Assert.Equal(0, bag.Check_Item(99)._item_number);

        bag.Delete_Item(3, 1);
        Assert.Equal(1, bag.Check_Item(3)._item_mount);
        // Deleting the last unit removes the entry, and the saved count drops to 1.
        bag.Delete_Item(3, 1);
        Assert.Equal(new[] { 14 }, Data._invenList.Select(i => i._item_number));
        Assert.Equal(1, PlayerPrefs.GetInt("_Inven_Count"));
    }

    [Fact]
    public void NameJobsShopAndSlotFlagsAreSaved()
    {
        Data.SaveMyName("Mina");
        DateTime checkTime = new DateTime(2026, 12, 1, 8, 30, 0);
        Data._jobcurrentTime[2] = 42;
        Data._jobcheckDateTime[3] = checkTime;
        Data.System_Job_Save();
        Data._ItemDateTime = checkTime;
        Data._ItemCurrent = 77;
        Data.ShopItem[2] = 9;
        Data.System_ItemDateTime_Save();
        Data.System_Data_Save(2);
        Data.System_SlotData_Delete(3);

        // A new singleton drops in-memory state, so the loads must read PlayerPrefs.
        System_GameData._singleton = new System_GameData();
        Data.System_Job_Load();
        Data.System_ItemDateTime_Load();
        Data.System_SlotData_Load();
        Assert.Equal("Mina", Data.LoadMyName());
        Assert.Equal((System_Job.JOBSTATE.STOP, 42, checkTime), (Data._ableState[2], Data._jobcurrentTime[2], Data._jobcheckDateTime[3]));
        Assert.Equal((checkTime, 77, 9), (Data._ItemDateTime, Data._ItemCurrent, Data.ShopItem[2]));
        Assert.Equal(0, Data.SlotData[2]);

        // With storage cleared, timers load as 0, the check time as now and the item time as
        // DateTime.MinValue.
        PlayerPrefs.DeleteAll();
        Data.System_Job_Load();
        Data.System_ItemDateTime_Load();
        Assert.Equal(0, Data._jobcurrentTime[2]);
        Assert.InRange(Data._jobcheckDateTime[3], DateTime.Now.AddMinutes(-1), DateTime.Now);
        Assert.Equal((DateTime.MinValue, 0), (Data._ItemDateTime, Data.ShopItem[2]));
    }
}
