/*
 * Drives the game through its scene as a player would, one test per job. Each test seeds the save
 * or the bag, sends commands through Do, then reads back active flags, labels, textures and saved
 * values. Restart rebuilds the singletons and the scene on the same PlayerPrefs, so any assert
 * made after it checks what was saved, not what was held in memory. The tests share static state
 * and rely on the assembly-wide setting that runs them one at a time, after the base constructor
 * has cleared PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job, through the example's scene as a player taps it.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Returns the names of the named object's direct children in transform order, so asserts on
    /// the result also check their order; Select works because a Transform enumerates its children.
    /// </summary>
    static string[] Children(string name)
    {
        return Find(name).transform.Select(c => c.name).ToArray();
    }

    /// <summary>
    /// Pads the layer to two digits, so layer 5 looks for body_Layer_05. A missing child, UITexture
    /// or texture throws here, unlike the base Texture helper, which returns null for a missing
    /// texture.
    /// </summary>
    static string SlotLayer(string slot, int layer)
    {
        return Find(slot).transform.Find("body_Layer_" + layer.ToString("00")).GetComponent<UITexture>().mainTexture.name;
    }

    [Fact]
    public void StartLoadsTablesMusicAndTheSavedBag()
    {
        Assert.Equal(264, System_ExcelData.This().data_Item_info.sheets[0].list.Count);
        Assert.Equal("Ruby Shop", Font(5));
        Assert.Contains("playing playlist MyMusic (loop)", log.ToString());
        // A second copy, as when the scene loads again, is destroyed and reloads nothing.
        Entity_Item_Info table = System_ExcelData.This().data_Item_info;
        new GameObject("Main").AddComponent<System_Main>();
        Assert.Same(table, System_ExcelData.This().data_Item_info);
        Assert.Single(Regex.Matches(log.ToString(), "playing playlist"));

        // Ruby is saved through Ruby_Data_Save, but the bag is saved by Add_Item alone, so the bag
        // assert below also checks that Add_Item writes through.
        System_Inventory.This().Add_Item(5, 2);
        Data._ruby = 300;
        Data.Ruby_Data_Save();
        Restart();
        Assert.Equal(300, Data._ruby);
        // This item is added after a restart, so the expected 5x2 then 6x1 shows the bag was
        // reloaded and then appended to in order.
        System_Inventory.This().Add_Item(6, 1);
        Restart();
        Assert.Equal(new[] { "5x2", "6x1" }, Data._invenList.Select(i => i._item_number + "x" + i._item_mount));
    }

    /// <summary>
    /// Expected rects for a 480 by 800 target. A 960x800 screen is twice as wide as that shape, so
    /// the main camera gets width 0.5 at x 0.25 with full height. A 480x1600 screen is twice as
    /// tall, so it gets height 0.5 at y 0.25 with full width.
    /// </summary>
    [Theory]
    [InlineData(960, 800, 0.25f, 0.0f, 0.5f, 1.0f)]
    [InlineData(480, 1600, 0.0f, 0.25f, 1.0f, 0.5f)]
    public void LetterboxFitsTheCamerasTo480x800(int width, int height, float x, float y, float w, float h)
    {
        Screen.SetResolution(width, height, true);
        Restart();
        Rect main = Find("Camera").GetComponent<Camera>().rect;
        Assert.Equal(new[] { x, y, w, h }, new[] { main.x, main.y, main.width, main.height });
        // Skip(1) relies on the main camera coming first in allCameras. The bars and the main area
        // must cover the whole screen: with main at 0.5 of the area, the two bars share the other
        // 0.5.
        Rect[] bars = Camera.allCameras.Skip(1).Select(c => c.rect).ToArray();
        Assert.Equal(2, bars.Length);
        Assert.Equal(1.0f, bars.Sum(b => b.width * b.height) + w * h, 3);

        // A second OnLevelWasLoaded fits the already fitted rect again, so the area goes from w*h
        // to its square: 0.5 squared is 0.25 in both cases. It also adds two more bar cameras,
        // three becoming five.
        Do("GameMgr OnLevelWasLoaded 1");
        Assert.Equal(w * w * h * h, Find("Camera").GetComponent<Camera>().rect.width * Find("Camera").GetComponent<Camera>().rect.height, 3);
        Assert.Equal(5, Camera.allCameras.Length);
    }

    /// <summary>
    /// Two distinct items give two grid rows named by a zero-padded index. A count of one is shown
    /// in white and a larger count in yellow.
    /// </summary>
    [Fact]
    public void BagGridListsEveryItemWithItsCount()
    {
        System_Inventory.This().Add_Item(1, 1);
        System_Inventory.This().Add_Item(2, 3);
        Do("MainMenu Menu_Synthesis", "wait 0.2");
        Assert.Equal(new[] { "Menu_00000", "Menu_00001" }, Children("Grid"));
        Assert.True(Active("bagUIBackOther"));
        UILabel one = Find("Menu_00000").GetComponent<TN_Bag>()._IconAmount, three = Find("Menu_00001").GetComponent<TN_Bag>()._IconAmount;
        Assert.Equal(("1", Color.white), (one.text, one.color));
        Assert.Equal(("3", Color.yellow), (three.text, three.color));
        Assert.Equal("hair", Find("Menu_00001").GetComponent<TN_Bag>()._IconTexture.mainTexture.name);
    }

    [Fact]
    public void DressingEquipsSavesAndTakesOff()
    {
        System_Inventory.This().Add_Item(6, 1);
        System_Inventory.This().Add_Item(16, 1);
        // The cloth menu with argument 6 lists both items, with grid names starting at Menu_00001.
        // Reopening it after equipping renumbers from Menu_00000 and marks item 16 as selected.
        Do("MainMenu Menu_Cloth 6");
        Assert.Equal(new[] { "Menu_00001", "Menu_00002" }, Children("Grid"));
        Do("Menu_00002 OnClick");
        Assert.Equal("top", Texture("Layer_05"));
        Assert.True(Active("EffectSystem"));

        Do("MainMenu Menu_Cloth 6");
        Assert.Equal(new[] { "Menu_00000", "Menu_00001" }, Children("Grid"));
        Assert.Equal(16, Find("Menu_00000").GetComponent<TN_Bag>()._Item._item_number);
        Assert.True(Find("Menu_00000").GetComponent<TN_Bag>().Selected.activeSelf);

        // After the restart both layer 5 and layer 12 come back from the save. DressOff then sets
        // layer 5 to the texture named empty, and that state is saved too.
        Restart();
        Assert.Equal("top", Texture("Layer_05"));
        Assert.Equal("hair", Texture("Layer_12"));
        Do("MainMenu Menu_Cloth 6", "Bag DressOff");
        Assert.Equal("empty", Texture("Layer_05"));
        Restart();
        Assert.Equal("empty", Texture("Layer_05"));
    }

    [Fact]
    public void SavedOutfitsSaveShowDeleteAndLoad()
    {
        System_Inventory.This().Add_Item(1, 1);
        // One save with item 1 worn and five with nothing worn fill slots 1 to 6. After the
        // restart one more save fills slot 7, and the save with item 6 worn fills slot 8, so all
        // eight SlotData entries are 1.
        Do("MainMenu Menu_Cloth 1", "Menu_00001 OnClick", "MainMenu Menu_Save", "Bag DressOff");
        for (int i = 0; i < 5; i++) Do("MainMenu Menu_Save");
        // The save menu has not opened since the restart: the next free slot is 7, not 1.
        Restart();
        Do("MainMenu Menu_Save");
        System_Inventory.This().Add_Item(6, 1);
        Do("MainMenu Menu_Cloth 6", "Menu_00001 OnClick", "MainMenu Menu_Save", "Bag DressOff");
        Assert.Equal(Enumerable.Repeat(1, 8), Data.SlotData);

        Restart();
        // The save menu is opened by activating it and calling ReadyUI. Each slot preview then
        // shows its stored layers, such as hat in slot 1 and nothing on layer 5 of slot 7.
        Do("SaveMenu SetActive true", "SaveMenu ReadyUI");
        Assert.True(Enumerable.Range(1, 8).All(n => Active("SaveUI_0" + n)));
        Assert.Equal(("hat", "empty", "top", "body"), (SlotLayer("SaveUI_01", 1), SlotLayer("SaveUI_07", 5), SlotLayer("SaveUI_08", 5), SlotLayer("SaveUI_08", 13)));

        // Loading applies the outfit at once and shows a message that is gone after waiting 1.1.
        Do("SaveMenu LoadSaveData SaveUI_08");
        Assert.True(Active("LoadingMessage"));
        Assert.Equal("top", Texture("Layer_05"));
        Do("wait 1.1");
        Assert.False(Active("LoadingMessage"));

        // Deleting needs confirmation through the pop-up. Accepting hides the confirm box and the
        // slot's XSaveUI_01 object and starts the white flash.
        Do("SaveMenu SaveDataDelete SaveUI_01");
        Assert.True(Active("ConfirmMessage"));
        Do("PopUp Button_Accept");
        Assert.False(Active("ConfirmMessage") || Active("XSaveUI_01"));
        Assert.True(Active("whiteEffectFx"));

        // The outfit loaded from slot 8 survives the restart, slot 1 stays deleted and slot 8 is
        // kept.
        Restart();
        Assert.Equal("top", Texture("Layer_05"));
        Do("SaveMenu SetActive true", "SaveMenu ReadyUI");
        Assert.False(Active("XSaveUI_01"));
        Assert.True(Active("SaveUI_08"));
    }

    [Fact]
    public void SynthesisTakesThreeMaterialsForANewItem()
    {
        System_Inventory.This().Add_Item(1, 4);
        System_Inventory.This().Add_Item(2, 1);
        System_Inventory.This().Add_Item(3, 2);
        Do("MainMenu Menu_Synthesis", "wait 0.2", "Menu_00001 OnClick");
        Assert.Null(System_Synthesis.This().Synthesis_material[0]);
        Assert.Equal(101, System_Synthesis.This().Add_SynthesisItem(1));

        // Three clicks fill the three material icons with hat, hat and shoes. Taking the second
        // one out empties iconitem_02; clicking Menu_00002 leaves it empty, while clicking
        // Menu_00000 fills it again.
        Do("Menu_00000 OnClick", "Menu_00000 OnClick", "Menu_00002 OnClick");
        Assert.Equal(new[] { "hat", "hat", "shoes" }, new[] { "iconitem_01", "iconitem_02", "iconitem_03" }.Select(Texture));
        Do("Synthesis Out_SynthesisItem icon_02_back");
        Assert.False(Active("iconitem_02"));
        Do("Menu_00002 OnClick");
        Assert.False(Active("iconitem_02"));
        Do("Menu_00000 OnClick");
        Assert.True(Active("iconitem_02"));

        // The bag starts with 4, 1 and 2 of items 1, 2 and 3, and hat, hat and shoes are used, so
        // 2, 1 and 1 should remain. The made item's id is looked up by the name on the result
        // label, and GetValueOrDefault also covers a made item that is one of the materials.
        Do("Synthesis ButtonMessage");
        var expected = new Dictionary<int, int> { { 1, 2 }, { 2, 1 }, { 3, 1 } };
        int made = System_ExcelData.This().data_Item_info.sheets[0].list.First(p => p.item_name == Label("Label_Item_Name")).id;
        expected[made] = expected.GetValueOrDefault(made) + 1;
        Assert.Equal(expected.OrderBy(e => e.Key), Data._invenList.ToDictionary(i => i._item_number, i => i._item_mount).OrderBy(e => e.Key));
        Assert.False(Active("iconitem_01"));
        Assert.True(Active("BoxEffect"));
        // After 2.5 the box effect has ended, the reward board is shown and the grid has been
        // rebuilt with one row per bag entry.
        Do("wait 2.5");
        Assert.False(Active("BoxEffect"));
        Assert.True(Active("BackBoard") && Active("GetItemIcon"));
        Assert.Equal(Data._invenList.Count, Find("Grid").transform.childCount);
    }

    [Fact]
    public void ItemDrawingAddsAnItemAndShowsIt()
    {
        // The drawn id must lie within the item table's 264 rows, and the saved _Inven_Count of 1
        // shows the draw was stored.
        Do("System_ItemCore ItemDrawing", "wait 0.5");
        TN_Item item = Assert.Single(Data._invenList);
        Assert.InRange(item._item_number, 1, 264);
        Assert.Equal(1, item._item_mount);
        Assert.Equal(item._item_name, Label("Label_Item_Name"));
        Assert.True(Active("GetItemIcon") && Active("Button_Ok") && !Active("BoxEffect"));
        Assert.Equal(1, PlayerPrefs.GetInt("_Inven_Count"));
    }

    [Fact]
    public void ShopRestocksAndSellsForRubies()
    {
        Assert.Equal(System_ItemStore.Instance.ShopItem[0]._item_name, Label("UI_Label_01"));
        Do("wait 1.1");
        Assert.StartsWith("Restock in  00:", Label("Subtitle_Labe_01"));

        // The shop slots are seeded with items 5, 6 and 7, dated ten minutes back. Those items
        // stay, and _ItemCurrent reads about 600, the seconds since that time. At thirty-one
        // minutes back the shop restocks and reads about 60.
        PlayerPrefs.SetInt("_ShopItemSlot_01", 5);
        PlayerPrefs.SetInt("_ShopItemSlot_02", 6);
        PlayerPrefs.SetInt("_ShopItemSlot_03", 7);
        PlayerPrefs.SetInt("_ItemCurrent", 0);
        PlayerPrefs.SetString("_ItemDateTime_", DateTime.Now.AddMinutes(-10).ToString());
        Restart();
        Assert.Equal(("Pants 005", "100", "Glasses 007"), (Label("UI_Label_01"), Label("UI_Ruby_Label_01"), Label("UI_Label_03")));
        Assert.InRange(Data._ItemCurrent, 600, 602);

        PlayerPrefs.SetString("_ItemDateTime_", DateTime.Now.AddMinutes(-31).ToString());
        Restart();
        Assert.NotEqual(new[] { 5, 6, 7 }, Data.ShopItem);
        Assert.InRange(Data._ItemCurrent, 60, 62);

        int[] before = Data.ShopItem.ToArray();
        Data._ruby = 150;
        // A refresh costs 100 rubies once accepted: 150 becomes 50, both in memory and in the
        // save.
        Do("Shop ResetitemButton");
        Assert.True(Active("REFRESH_ITEM"));
        Do("PopUp Button_Accept");
        Assert.Equal((50, 50), (Data._ruby, PlayerPrefs.GetInt("_ruby")));
        Assert.NotEqual(before, Data.ShopItem);
        Assert.Equal(System_ItemStore.Instance.ShopItem[1]._item_name, Label("UI_Label_02"));

        Data._ruby = 1000;
        // Cancelling leaves the bag empty. Accepting Buy_01 adds ShopItem[0] and saves the rubies
        // less its value.
        Do("Shop Buy_03", "PopUp Button_Cancel");
        Assert.False(Active("BUY_ITEM_ASK"));
        Assert.Empty(Data._invenList);
        Do("Shop Buy_01");
        Assert.True(Active("BUY_ITEM_ASK"));
        Do("PopUp Button_Accept");
        TN_Item bought = System_ItemStore.Instance.ShopItem[0];
        Assert.Equal(bought._item_number, Assert.Single(Data._invenList)._item_number);
        Assert.Equal(1000 - bought._item_value, PlayerPrefs.GetInt("_ruby"));

        // With no rubies the not-enough message opens instead of the buy prompt.
        Data._ruby = 0;
        Do("Shop Buy_02");
        Assert.True(Active("NOT_ENOUGH_RUBY"));
        Assert.False(Active("BUY_ITEM_ASK"));
    }

    [Fact]
    public void RubyPacksPayOnlyWhenPaid()
    {
        // Without an answer from the store nothing is paid, and no _ruby key is ever written.
        Do("Shop Buy_Ruby_Type1", "wait 0.5");
        Assert.Equal(0, Data._ruby);
        Assert.False(Active("GetItemRuby") || PlayerPrefs.HasKey("_ruby"));

        // The store answers once per start: its handler unsubscribes after any answer.
        Restart();
        // A paid answer for ruby_2 adds 80000 rubies, saves them and shows the ruby reward art
        // with that amount.
        UM_InAppPurchaseManager.Client.AnswerPaid("ruby_2");
        Do("wait 0.5");
        Assert.Equal((80000, 80000), (Data._ruby, PlayerPrefs.GetInt("_ruby")));
        Assert.Equal(("get_ruby02", "80000"), (Texture("GetItemRuby"), Label("Label_Ruby_Number")));
        Assert.True(Active("GetItemRuby") && Active("Label_Ruby_Number"));
    }

    [Fact]
    public void TitlesShowTheirArtAndRows()
    {
        var states = new[] { (1, "_Title_RubyShop", 5), (2, "_Title_Market", 22), (3, "_Title_Jobs", 20), (4, "_Title_Gallery", 24) };
        foreach (var (state, art, row) in states)
        {
            // Resetting to state 0 first means only the new state's art may be active. Title and
            // subtitle come from font rows row and row+1.
            Do("Title ChangeTitle 0", "Title ChangeTitle " + state);
            Assert.Equal(new[] { art }, states.Select(s => s.Item2).Where(Active));
            Assert.True(Active("_Title") && Active("_SubTitle"));
            Assert.Equal((Font(row), Font(row + 1)), (Label("_Title"), Label("_SubTitle")));
        }
        // State 0 hides the title parts, empties both labels and sets FontLabel to font row 0.
        Do("Title ChangeTitle 0");
        Assert.False(Active("_Title") || Active("_SubTitle") || Active("_SubTitle_back") || Active("_Title_Gallery"));
        Assert.Equal("", Label("_Title") + Label("_SubTitle"));
        Assert.Equal(Font(0), Label("FontLabel"));
    }

    [Fact]
    public void TutorialGoesThroughItsThirteenSteps()
    {
        string[] expected = {
            "back Tuto_01_01", "back Tuto_01_01 Tuto_01_02", "back Tuto_01_01 Tuto_01_02 Tuto_01_03",
            "back Tuto_02_01", "back Tuto_02_01 Tuto_02_02", "back Tuto_02_01 Tuto_02_02 Tuto_02_03",
            "back Tuto_03_01", "back Tuto_03_01 Tuto_03_02", "back Tuto_04_01", "" };
        // Ten taps step through states 1 to 12, skipping 4, 8 and 11, then back to 0 with every
        // child hidden. The back object stays active on every step.
        int[] states = { 1, 2, 3, 5, 6, 7, 9, 10, 12, 0 };
        for (int i = 0; i < expected.Length; i++)
        {
            Do("Tutorial TutoNextTurn");
            Assert.Equal(expected[i], string.Join(" ", Children("Tutorial").Where(Active)));
            Assert.Equal(states[i], TutoManager.Instance.TutoState);
        }
    }

    [Fact]
    public void IntroTakesTheTouchAfterTwoAndAHalfSeconds()
    {
        // The first start with a wait of 5.5 leaves the title direction disabled and the tile and
        // black screen shown.
        Do("Intro OnButtonStart", "wait 5.5");
        Assert.True(Active("UITile") && Active("UIBlack"));
        Assert.False(Find("UICharacter").GetComponent<UITitleDirction>().enabled);

        // A second start enables the title direction, and the black screen is at alpha 0 after 2.
        // The title parts are hidden 2.5 later, and the black screen 1 after that.
        Do("Intro OnButtonStart", "wait 2");
        Assert.True(Find("UICharacter").GetComponent<UITitleDirction>().enabled);
        Assert.Equal(0.0f, Find("UIBlack").GetComponent<UITexture>().alpha);
        Do("wait 2.5");
        Assert.False(Active("UITile") || Active("UITitleMain") || Active("UICharacter"));
        Assert.True(Active("UIBlack"));
        Do("wait 1");
        Assert.False(Active("UIBlack"));
    }

    [Fact]
    public void RewardPopUpShowsItemsAndPacks()
    {
        UIGetItemDirection get = UIGetItemDirection.Instance;
        TN_Item item = new TN_Item();
        item.Set_Item_Info(7);
        // Closing before the animation ends, then waiting 2.5, leaves neither the board nor the
        // black back shown.
        get.GetItem(item, 0);
        get.CloseGetItem();
        Do("wait 2.5");
        Assert.False(Active("BackBoard") || Active("BlackBack"));

        get.GetItem(item, 0);
        Assert.True(Active("BoxEffect") && Active("whiteEffectFx"));
        Do("wait 2.2");
        Assert.True(Active("BackBoard") && Active("Button_Ok") && Active("GetItemIcon") && Active("BackLight"));
        Assert.Equal(("glasses", "Glasses 007"), (Texture("GetItemIcon"), Label("Label_Item_Name")));
        Assert.False(Active("BoxEffect") || Active("GetItemRuby"));
        Do("GetItem CloseGetItem");
        Assert.False(Active("BackBoard") || Active("Button_Ok") || Active("GetItemIcon") || Active("BlackBack") || Active("BackLight"));

        // Each pack type maps to a ruby art and a fixed amount. The item icon and box effect stay
        // hidden after 0.5.
        var packs = new[] { (21, "get_ruby01", "10000"), (23, "get_ruby03", "450000"), (42, "get_ruby02", "250"), (44, "get_ruby03", "3800") };
        foreach (var (type, art, amount) in packs)
        {
            get.GetItem(item, type);
            Do("wait 0.5");
            Assert.True(Active("GetItemRuby") && Active("Label_Ruby_Number") && !Active("GetItemIcon") && !Active("BoxEffect"));
            Assert.Equal((art, amount), (Texture("GetItemRuby"), Label("Label_Ruby_Number")));
            get.CloseGetItem();
        }

        // A string amount with type 32 shows that amount as given and hides the name object.
        get.GetItem("777", 32);
        Do("wait 0.5");
        Assert.Equal(("get_ruby02", "777"), (Texture("GetItemRuby"), Label("Label_Ruby_Number")));
        Assert.False(Active("Label_Name_Obj"));
    }

    [Fact]
    public void EffectsFadeAndTexturesMove()
    {
        // The white flash is about half faded after 0.5 and gone by 1.2. Starting job effect 5
        // hides job effect 3, and job effect 1 is not shown.
        Do("EffectFX whiteEffectStart", "wait 0.5");
        Assert.InRange(Find("whiteEffectFx").GetComponent<UITexture>().alpha, 0.45f, 0.65f);
        Do("wait 0.7");
        Assert.False(Active("whiteEffectFx"));
        Do("EffectFX JobEffectStart 3");
        Assert.True(Active("Job_03Fx"));
        Do("wait 0.3", "EffectFX JobEffectStart 5");
        Assert.False(Active("Job_03Fx") || Active("Job_01Fx"));

        UITexture flow = Find("Flow").GetComponent<UITexture>();
        float x = flow.uvRect.x;
        Do("wait 2");
        // An offset of 0.2 after 2 and 0.1 after 11 fits a scroll of 0.1 per second that wraps at
        // 1, so 1.1 becomes 0.1.
        Assert.Equal(x + 0.2f, flow.uvRect.x, 2);
        Do("wait 9");
        Assert.Equal(x + 0.1f, flow.uvRect.x, 2);

        var seen = new HashSet<string>();
        // Forty steps of 0.1 must show all four box frames.
        for (int i = 0; i < 40; i++)
        {
            Do("wait 0.1");
            seen.Add(Texture("Sprite"));
        }
        Assert.Equal(new[] { "box_01", "box_02", "box_03", "box_04" }, seen.OrderBy(s => s));
    }

    [Fact]
    public void PopUpAcceptReachesTheEventHandler()
    {
        // Accepting on the PopupHandler object writes "PopupHandler accepted" to the captured
        // console.
        Do("PopupHandler Button_Accept");
        Assert.Contains("PopupHandler accepted", log.ToString());
    }

    [Fact]
    public void ResetDataWipesTheSave()
    {
        // The added item writes _Inven_Count, so its absence after ResetData is activated shows
        // the save was wiped.
        System_Inventory.This().Add_Item(3, 1);
        Do("ResetData SetActive true");
        Assert.False(PlayerPrefs.HasKey("_Inven_Count"));
    }
}
