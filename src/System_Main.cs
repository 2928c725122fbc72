/*
 * Persistent singleton that sets frame rate, screen sleep and background running, loads the item
 * table and starts the music playlist in Awake. Start then loads inventory, ruby and slot save
 * data. Awake runs before Start, so the item table is loaded before the save data.
 */
using UnityEngine;

public class System_Main : MonoBehaviour
{
    private static System_Main _instance = null;

    public LayerControl Lc;
    
    /// <summary>
    /// Upper bound, inclusive, for the random shop item numbers drawn in System_ItemStore.
    /// </summary>
    public int itemMaxNumber = 264;

    public static System_Main Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError(@"System_Main == null");
            }
            return _instance;
        }
    }

    void Awake()
    {
        QualitySettings.vSyncCount = 0;  // VSync를 끈다
        Application.targetFrameRate = 30; // FPS를 30으로 설정
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
            // Returns so the duplicate does not repeat setup or reach DontDestroyOnLoad.
            return;
        }

        // Keeps this object, and the instance, across scene loads.
        DontDestroyOnLoad(gameObject);
        System_ExcelData.This().LoadItemData();
        SingletonMonoBehaviour<AudioController>.Instance.loopPlaylist = true;
        AudioController.PlayMusicPlaylist("MyMusic");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
    }

    void Start()
    {
        System_GameData.This().Inven_Data_Load();
        System_GameData.This().Ruby_Data_Load();
        System_GameData.This().System_SlotData_Load();
    }
}
