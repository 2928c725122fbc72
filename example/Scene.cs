/*
 * Builds the game's object tree in code and then drives it from typed commands. Build makes three
 * inactive roots and hangs every object under them. It fills the components' fields with the
 * children it creates, then switches on Main before UI Root, so Awake and OnEnable reach
 * System_Main first, and runs one frame. Prefabs is never switched on and is left out of roots, so
 * its BagItem template stays asleep and cannot be found by name. Command turns a line's first word
 * into an object from Find or into a class with a This method, and after every command but wait it
 * runs one frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scene built in code, as the scene file would hold it, and the typed commands that tap
/// through it.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The roots Find searches, Main before UI Root. The field is null until Build runs, so Find,
    /// and with it most commands, throw before then.
    /// </summary>
    static GameObject[] roots;

    /// <summary>
    /// With active false only this object's own flag is cleared, yet it and all its children stay
    /// asleep even after their root is switched on.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns the added component, not the object. Under an inactive root the component's Awake
    /// waits until that root is switched on.
    /// </summary>
    static T Child<T>(GameObject parent, string name, bool active = true) where T : Component, new()
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    /// <summary>
    /// A missing path gives null. An asset of another kind, such as an XML table, makes the cast
    /// throw.
    /// </summary>
    static Texture2D Tex(string path) { return (Texture2D)Resources.Load(path); }

    /// <summary>Builds every object under inactive roots, wakes System_Main first, then the rest, and runs a frame.</summary>
    public static void Build()
    {
        GameObject main = Child(null, "Main", false);
        GameObject prefabs = Child(null, "Prefabs", false);
        GameObject ui = Child(null, "UI Root", false);
        // Prefabs is left out, so neither Find nor show can reach BagItem or BackScissor.
        roots = new[] { main, ui };

        GameObject bagItem = Child(prefabs, "BagItem");
        bagItem.AddComponent<UIButton>();
        TN_Bag bag = bagItem.AddComponent<TN_Bag>();
        bag._IconTexture = Child<UITexture>(bagItem, "Icon");
        bag._IconAmount = Child<UILabel>(bagItem, "Amount");
        bag.Selected = Child(bagItem, "Selected", false);
        Child<Camera>(prefabs, "BackScissor");

        Child<Camera>(ui, "Camera");
        // Transform.Find looks only among the direct children of Prefabs, where BackScissor was
        // just made.
        Child<GameMgr>(ui, "GameMgr").m_objBackScissor = prefabs.transform.Find("BackScissor").gameObject;

        LayerControl lc = Child<LayerControl>(ui, "Character");
        lc.NullTex = Tex("character/empty");
        lc.HairTex = Tex("character/hair");
        lc.BodyTex = Tex("character/body");
        // The "00" format gives Layer_01 for i = 0 and Layer_15 for i = 14, so array slot i holds
        // layer i + 1.
        for (int i = 0; i < 15; i++) lc.LayerObject[i] = Child<UITexture>(lc.gameObject, "Layer_" + (i + 1).ToString("00")).gameObject;

        System_Main sm = main.AddComponent<System_Main>();
        sm.Lc = lc;
        main.AddComponent<AudioController>();
        Child<System_MainMenu>(ui, "MainMenu");

        System_InventoryGrid grid = Child<System_InventoryGrid>(ui, "Bag");
        grid.Grid = Child<UIGrid>(grid.gameObject, "Grid").transform;
        grid.UIProgressBar = Child<UIProgressBar>(grid.gameObject, "ScrollBar");
        grid.EffectSystem = Child(grid.gameObject, "EffectSystem", false);
        grid.bagUIBack = Child(grid.gameObject, "bagUIBack", false);
        grid.bagUIClothOff = Child(grid.gameObject, "bagUIClothOff", false);
        grid.bagUIBackOther = Child(grid.gameObject, "bagUIBackOther", false);
        grid.UIInvenPrefab = bagItem;
        grid.Lc = lc;

        System_SynthesisUI synthesis = Child<System_SynthesisUI>(ui, "Synthesis");
        GameObject[] icons = new GameObject[3];
        for (int i = 0; i < 3; i++)
            icons[i] = Child<UITexture>(Child(synthesis.gameObject, "icon_0" + (i + 1) + "_back"), "iconitem_0" + (i + 1), false).gameObject;
        synthesis.iconitem_01 = icons[0];
        synthesis.iconitem_02 = icons[1];
        synthesis.iconitem_03 = icons[2];

        System_ItemStore store = Child<System_ItemStore>(ui, "Shop");
        store.Subtitle_Labe_01 = Child<UILabel>(store.gameObject, "Subtitle_Labe_01").gameObject;
        foreach (string n in new[] { "01", "02", "03" })
        {
            GameObject slot = Child(store.gameObject, "Item_" + n);
            // Slot 01 gets UI_Label_01, UI_Item_Icon_01, UI_Ruby_01, UI_Ruby_Label_01 and
            // UI_ItemSoldOut_01. Only the sold-out marker starts hidden.
            foreach (string field in new[] { "UI_Label_", "UI_Item_Icon_", "UI_Ruby_", "UI_Ruby_Label_", "UI_ItemSoldOut_" })
            {
                GameObject go = Child(slot, field + n, field != "UI_ItemSoldOut_");
                // Matches both UI_Label_ and UI_Ruby_Label_, so both get a UILabel, while UI_Ruby_
                // gets no component.
                if (field.EndsWith("Label_")) go.AddComponent<UILabel>();
                if (field == "UI_Item_Icon_") go.AddComponent<UITexture>();
                // Each composed name must be a public field of System_ItemStore. Otherwise
                // GetField gives null and the SetValue call throws.
                typeof(System_ItemStore).GetField(field + n).SetValue(store, go);
            }
        }
        // Three draw entries: item ids 1, 2 and 3 with weights 10, 20 and 30.
        for (int i = 1; i <= 3; i++) store.ItemWeith.Add(new TN_DrawItem { ItemID = i, Weight = 10 * i });

        System_PopUp popUp = Child<System_PopUp>(ui, "PopUp");
        // Makes one hidden panel per POPUPTYPE, named after the value and stored at its integer
        // value. With five values that fills indexes 0 to 4 of PopupPanel.
        foreach (System_PopUp.POPUPTYPE type in Enum.GetValues(typeof(System_PopUp.POPUPTYPE)))
            popUp.PopupPanel[(int)type] = Child(popUp.gameObject, type.ToString(), false);

        UIGetItemDirection getItem = Child<UIGetItemDirection>(ui, "GetItem");
        FxEffect fx = Child<FxEffect>(getItem.gameObject, "EffectFX");
        fx.whiteEffectFx = Child<UITexture>(fx.gameObject, "whiteEffectFx", false).gameObject;
        fx.Job_01Fx = Child<UITexture>(fx.gameObject, "Job_01Fx", false).gameObject;
        fx.Job_02Fx = Child<UITexture>(fx.gameObject, "Job_02Fx", false).gameObject;
        fx.Job_03Fx = Child<UITexture>(fx.gameObject, "Job_03Fx", false).gameObject;
        fx.Job_04Fx = Child<UITexture>(fx.gameObject, "Job_04Fx", false).gameObject;
        getItem.EffectFX = fx.gameObject;
        // The box effect starts hidden. Its four frames come from effect/box_01 to effect/box_04,
        // and the same array is later given to Sprite.
        UISpriteDirection box = Child<UISpriteDirection>(getItem.gameObject, "BoxEffect", false);
        box._myTexture = box.gameObject.AddComponent<UITexture>();
        box._texture = Enumerable.Range(1, 4).Select(i => Tex("effect/box_0" + i)).ToArray();
        getItem.BoxEffect = box.gameObject;
        getItem.BackLight = Child(getItem.gameObject, "BackLight", false);
        getItem.BackBoard = Child(getItem.gameObject, "BackBoard", false);
        getItem.Button_Ok = Child(getItem.gameObject, "Button_Ok", false);
        getItem.BlackBack = Child(getItem.gameObject, "BlackBack", false);
        getItem.GetItemIcon = Child<UITexture>(getItem.gameObject, "GetItemIcon", false).gameObject;
        getItem.GetItemRuby = Child<UITexture>(getItem.gameObject, "GetItemRuby", false).gameObject;
        getItem.Label_Name_Obj = Child(getItem.gameObject, "Label_Name_Obj", false);
        getItem.Label_Item_Name = Child<UILabel>(getItem.Label_Name_Obj, "Label_Item_Name", false).gameObject;
        getItem.GetRubyIcon = Child(getItem.gameObject, "GetRubyIcon", false);
        getItem.Label_Ruby_Number = Child<UILabel>(getItem.GetRubyIcon, "Label_Ruby_Number", false).gameObject;

        // SaveMenu starts hidden, so it and every save slot under it get Awake only when it is
        // first shown.
        System_SaveMenu saveMenu = Child<System_SaveMenu>(ui, "SaveMenu", false);
        saveMenu.myGrid = Child<UIGrid>(saveMenu.gameObject, "SaveGrid");
        saveMenu.mLayerControl = lc;
        saveMenu.EffectFX = fx;
        // Makes eight slots, SaveUI_01 to SaveUI_08 with SlotNum 1 to 8, stored in SaveMenu at
        // index SlotNum - 1. Each slot has its own 15 layers, body_Layer_01 to body_Layer_15, and
        // LayerControl's three textures.
        for (int s = 0; s < 8; s++)
        {
            TN_CharacterObject slot = Child<TN_CharacterObject>(saveMenu.myGrid.gameObject, "SaveUI_0" + (s + 1));
            slot.SlotNum = s + 1;
            slot.NullTex = lc.NullTex;
            slot.HairTex = lc.HairTex;
            slot.BodyTex = lc.BodyTex;
            for (int i = 0; i < 15; i++) slot.LayerObject[i] = Child<UITexture>(slot.gameObject, "body_Layer_" + (i + 1).ToString("00")).gameObject;
            saveMenu.SaveMenu[s] = slot.gameObject;
        }

        System_TitleFont title = Child<System_TitleFont>(ui, "Title");
        title._Title = Child<UILabel>(title.gameObject, "_Title").gameObject;
        title._SubTitle = Child<UILabel>(title.gameObject, "_SubTitle").gameObject;
        title._SubTitle_back = Child(title.gameObject, "_SubTitle_back");
        title._Title_RubyShop = Child(title.gameObject, "_Title_RubyShop", false);
        title._Title_Jobs = Child(title.gameObject, "_Title_Jobs", false);
        title._Title_Gallery = Child(title.gameObject, "_Title_Gallery", false);
        title._Title_Market = Child(title.gameObject, "_Title_Market", false);
        GameObject fontLabel = Child(ui, "FontLabel");
        fontLabel.AddComponent<UILabel>();
        fontLabel.AddComponent<System_UIFont>().Font_id = 1;

        TutoManager tuto = Child<TutoManager>(ui, "Tutorial");
        // Each name is both the child's name and the public TutoManager field the hidden child is
        // stored in. A name without such a field makes GetField give null, and the call throws.
        foreach (string field in new[] { "back", "Tuto_01_01", "Tuto_01_02", "Tuto_01_03", "Tuto_02_01", "Tuto_02_02", "Tuto_02_03", "Tuto_03_01", "Tuto_03_02", "Tuto_04_01" })
            typeof(TutoManager).GetField(field).SetValue(tuto, Child(tuto.gameObject, field, false));

        UIIntroDirction intro = Child<UIIntroDirction>(ui, "Intro");
        intro.UITile = Child(intro.gameObject, "UITile");
        intro.UITitleMain = Child(intro.gameObject, "UITitleMain");
        intro.UIBlack = Child<UITexture>(intro.gameObject, "UIBlack").gameObject;
        intro.UICharacter = Child<UITitleDirction>(intro.gameObject, "UICharacter").gameObject;
        // Disabled before UI Root wakes, so its OnEnable, and with it the punch-scale move, does
        // not run when the scene starts. Enabling it later plays the move.
        intro.UICharacter.GetComponent<UITitleDirction>().enabled = false;

        Child<UITexture>(ui, "Flow").gameObject.AddComponent<UIFlowDircetion>().Speed = 0.1f;
        System_Sprite_UI sprite = Child<UITexture>(ui, "Sprite").gameObject.AddComponent<System_Sprite_UI>();
        sprite._myTexture = sprite.GetComponent<UITexture>();
        sprite._texture = box._texture;
        sprite._flagAni = true;

        Child<POPUP_HANDLER>(ui, "PopupHandler")._message = " accepted";
        Child<UIEVENT_HANDLER>(ui, "EventHandler");
        Child<SYSTEM_HANDLER>(ui, "SystemHandler");
        PopupManager popupManager = Child<PopupManager>(ui, "PopupManager");
        popupManager.PopupType_01 = Child(popupManager.gameObject, "PopupType_01", false);
        popupManager.Accept_Label = Child<UILabel>(popupManager.gameObject, "Accept_Label");
        popupManager.Canel_Label = Child<UILabel>(popupManager.gameObject, "Canel_Label");
        Child<System_ResetData>(ui, "ResetData", false);

        // Main is switched on first, so every behaviour under it gets Awake and OnEnable before
        // those under UI Root, which get theirs parent before child.
        main.SetActive(true);
        ui.SetActive(true);
        // Any positive time shorter than a frame still rounds up to one frame, which calls Start
        // and then Update. At 30 frames a second, 0.001 / (1/30) = 0.03, which rounds up to 1.
        PlayerLoop.Run(0.001f);
    }

    /// <summary>The first object of that name in the scene, active or not.</summary>
    public static GameObject Find(string name)
    {
        // Searches Main before UI Root, each depth-first with a parent ahead of its children, and
        // includes hidden objects. When a name repeats, the first in that order wins.
        return roots.Select(r => Find(r.transform, name)).FirstOrDefault(g => g != null);
    }

    static GameObject Find(Transform t, string name)
    {
        if (t.name == name) return t.gameObject;
        return t.Select(c => Find(c, name)).FirstOrDefault(g => g != null);
    }

    /// <summary>
    /// NAME METHOD [ARG], NAME SetActive true|false, CLASS METHOD [ARGS], wait SECONDS or show NAME;
    /// each command but wait is followed by one frame of the player loop.
    /// </summary>
    public static void Command(string line)
    {
        // Repeated spaces give no empty words. A blank line does nothing and runs no frame.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        if (w[0] == "wait")
        {
            // Runs the time as whole frames, rounded up: wait 1.5 at 30 frames a second runs 45
            // frames. No further frame follows.
            PlayerLoop.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
            return;
        }
        // show NAME takes the object's name from the second word; every other command takes it
        // from the first.
        string name = w[w[0] == "show" ? 1 : 0];
        GameObject go = Find(name);
        // Treats the first word as a class name in the game's assembly and looks for a public This
        // method there. A word that names no class leaves This null.
        MethodInfo This = typeof(System_GameData).Assembly.GetType(w[0])?.GetMethod("This");
        // An object of that name takes precedence, so a class is called only when no object in the
        // scene bears its name.
        if (go == null && This != null)
        {
            // Picks the method by name and by a parameter count equal to the number of remaining
            // words. First throws when none fits, and the error reaches the caller without the
            // frame below.
            MethodInfo m = This.DeclaringType.GetMethods().First(x => x.Name == w[1] && x.GetParameters().Length == w.Length - 2);
            // Converts each word to its parameter's type: an enum by member name through
            // Enum.Parse, anything else through Convert.ChangeType with the invariant culture. So
            // 3 fills an int parameter and true a bool one.
            object[] args = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, w[i + 2]) : Convert.ChangeType(w[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // This is called with no target to get the instance, and the chosen method runs on it.
            // An exception inside it arrives wrapped in TargetInvocationException.
            object result = m.Invoke(This.Invoke(null, null), args);
            // Prints only strings and value types; an object result or a void method prints
            // nothing.
            if (result != null && (result is string || result.GetType().IsValueType)) Console.WriteLine("=> " + result);
        }
        else if (go == null) Console.WriteLine("No object named " + name);
        else if (w[0] == "show") Show(go, "");
        else if (w[1] == "SetActive") go.SetActive(bool.Parse(w[2]));
        else if (w[1].StartsWith("Buy_Ruby_") && w[1].EndsWith("_Done")) Console.WriteLine(w[1] + " runs only on the store's paid answer");
        else go.SendMessage(w[1], w.Length > 2 ? Arg(w[2]) : null);
        // Advances one frame's worth of time, even after a missing-object message. At 60 frames a
        // second, 1/60 s gives exactly one frame.
        PlayerLoop.Run(1.0f / Application.targetFrameRate);
    }

    static object Arg(string s)
    {
        // Tries an integer first, so 1 goes as an int, never as true; then a bool; then the object
        // of that name. That object is null when none exists, and SendMessage then passes no
        // argument.
        if (int.TryParse(s, out int n)) return n;
        if (bool.TryParse(s, out bool b)) return b;
        return Find(s);
    }

    static void Show(GameObject go, string indent)
    {
        // activeSelf marks only objects switched off themselves; the child of a hidden object
        // prints without the mark.
        string line = indent + go.name + (go.activeSelf ? "" : " (inactive)");
        UILabel label = go.GetComponent<UILabel>();
        if (label != null) line += " label \"" + label.text + "\" " + label.color;
        UITexture texture = go.GetComponent<UITexture>();
        // Alpha is printed with one decimal, so 0.33 shows as 0.3. A texture with no image prints
        // none.
        if (texture != null) line += " texture " + (texture.mainTexture == null ? "none" : texture.mainTexture.name) + " alpha " + texture.alpha.ToString("0.0");
        Console.WriteLine(line);
        // Recurses into every child, hidden or not, adding two spaces of indent per level.
        foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
    }
}
