using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty save and the example's scene; Restart starts the game again on the
/// same save, as a new process would.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Screen.SetResolution(720, 1280, true);
        Restart();
    }

    protected void Restart()
    {
        PlayerLoop.Reset();
        System_GameData._singleton = new System_GameData();
        System_Inventory._singleton = new System_Inventory();
        System_Synthesis._singleton = new System_Synthesis();
        System_ExcelData._singleton = new System_ExcelData();
        UM_InAppPurchaseManager.Client = new UM_InAppPurchaseManager();
        Scene.Build();
    }

    public void Dispose() { Console.SetOut(console); }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Scene.Command(command);
    }

    protected static System_GameData Data { get { return System_GameData.This(); } }
    protected static GameObject Find(string name) { return Scene.Find(name); }
    protected static bool Active(string name) { return Find(name).activeSelf; }
    protected static string Label(string name) { return Find(name).GetComponent<UILabel>().text; }

    protected static string Texture(string name)
    {
        Texture texture = Find(name).GetComponent<UITexture>().mainTexture;
        return texture == null ? null : texture.name;
    }

    protected static string Font(int row) { return System_ExcelData.This().data_Font_Data.sheets[0].list[row].text; }
}
