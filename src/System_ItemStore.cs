/*
 * Runs a three-slot item shop paid in ruby, plus real-money ruby packs bought through
 * UM_InAppPurchaseManager. The chosen item numbers and the refresh timer live in System_GameData,
 * so the shop survives restarts: Awake loads the saved timestamp, and the first Update adds the
 * time spent away. Every second Update advances _ItemCurrent, saves the timestamp and redraws the
 * countdown. Past ItemShopResetTime it rerolls the slots through ResetIcons. Buy_01–03 only pick a
 * slot and open a confirm popup, and Buy_Accept later charges for TempItem.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class System_ItemStore : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so the first Update applies the offline elapsed time exactly once, then
    /// cleared.
    /// </summary>
    private bool presscheck = false;

    private static System_ItemStore _instance = null;

    public DateTime _loginTime;
    public DateTime _pressTime;
    public float _updateTime = 0;
    public int ViewResetTime = 0;
    public int ItemCurrentTime = 0;

    public GameObject Subtitle_Labe_01;

    /// <summary>
    /// Slot i matches the UI_*_0(i+1) widget group and System_GameData.ShopItem[i].
    /// </summary>
    public TN_Item[] ShopItem = new TN_Item[3];
    /// <summary>
    /// Item picked by the last Buy_0N call and charged later by Buy_Accept.
    /// </summary>
    public TN_Item TempItem = new TN_Item();
    public List<TN_DrawItem> ItemWeith = new List<TN_DrawItem>();

    public GameObject UI_Label_01;
    public GameObject UI_Item_Icon_01;
    public GameObject UI_Ruby_01;
    public GameObject UI_Ruby_Label_01;
    public GameObject UI_ItemSoldOut_01;

    public GameObject UI_Label_02;
    public GameObject UI_Item_Icon_02;
    public GameObject UI_Ruby_02;
    public GameObject UI_Ruby_Label_02;
    public GameObject UI_ItemSoldOut_02;

    public GameObject UI_Label_03;
    public GameObject UI_Item_Icon_03;
    public GameObject UI_Ruby_03;
    public GameObject UI_Ruby_Label_03;
    public GameObject UI_ItemSoldOut_03;

    /// <summary>
    /// Zero means no slot picked yet; 1–3 is the slot chosen by Buy_01–Buy_03. It is not cleared
    /// after Buy_Accept.
    /// </summary>
    public int SoldOutStation = 0;

    /// <summary>
    /// Refresh period in seconds, compared against System_GameData._ItemCurrent.
    /// </summary>
    private int ItemShopResetTime = 1800; // 24時間 = 86400 , 12시간 = 43200 ,6시간 = 21600,1시간 = 3600  30분 = 1800

    public static System_ItemStore Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError(@"System_InventoryGrid == null");
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
        // Loads _ItemDateTime before the first Update subtracts it from the current time.
        System_GameData.This().System_ItemDateTime_Load();
        presscheck = true;
        // Handlers are attached before Connect so the connection result is not missed.
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
    }

    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
        if (result.isSuccess)
        {

        }
        else
        {
            Debug.Log("Failed to connect");
        }
    }

    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        // The handler removes itself before crediting, so later purchase results reach it only if
        // it is subscribed again.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        if (result.isSuccess)
        {
            if (result.product.id == "ruby_1")
            {
                Buy_Ruby_Type1_Done();
            }
            if (result.product.id == "ruby_2")
            {
                Buy_Ruby_Type2_Done();
            }
            if (result.product.id == "ruby_3")
            {
                Buy_Ruby_Type3_Done();
            }

            // Consumed after crediting so the same ruby pack can be bought again.
            UM_InAppPurchaseManager.Client.Consume(result.product.id);
        }
        else
        {
        }
    }


    void OnEnable()
    {
        // Each time the shop object is enabled, the slots are redrawn from the saved item numbers.
        ITemViewSet();
    }

    public void ITemViewSet()
    {
        Load_From_Data_Shop();
    }

    public void LoadItem()
    {
        
    }

    /// <summary>
    /// Rerolls all three slots, saves the new item numbers in System_GameData.ShopItem and redraws
    /// them. It does not touch the timer; Update has already wrapped it.
    /// </summary>
    public void ResetIcons()
    {
        for (int i = 0; i < 3; i++)
        {
            int sumDrawWeight = 0;
            int tempSumDrawWeight = 0;
            int randomNum = 0;
            int selectItem = 0;
            
            for (int j = 0; j < ItemWeith.Count; j++)
            {
                sumDrawWeight += ItemWeith[j].Weight;
            }

            tempSumDrawWeight = sumDrawWeight;
            randomNum = Random.Range(1, sumDrawWeight);

            for (int j = 0; j < ItemWeith.Count; j++)
            {
                tempSumDrawWeight -= ItemWeith[j].Weight;
                if (tempSumDrawWeight <= randomNum)
                {
                    selectItem = j;
                    break;
                }
            }
            TN_Item newTItem = new TN_Item();
            // Random.Range with ints excludes the upper bound, so with itemMaxNumber 264 this
            // gives 1 to 264 inclusive. Duplicates across slots are possible.
            int randomItemNum = Random.Range(1, System_Main.Instance.itemMaxNumber + 1);
            // Stored in System_GameData so Load_From_Data_Shop can rebuild the same slots later.
            System_GameData.This().ShopItem[i] = randomItemNum;
            newTItem.Set_Item_Info(randomItemNum);
            ShopItem[i] = newTItem;
        }
        UI_Item_Icon_01.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[0]._item_icon_path);
        UI_Label_01.GetComponent<UILabel>().text = ShopItem[0]._item_name;
        UI_Ruby_Label_01.GetComponent<UILabel>().text = ShopItem[0]._item_value.ToString();
        UI_Item_Icon_02.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[1]._item_icon_path);
        UI_Label_02.GetComponent<UILabel>().text = ShopItem[1]._item_name;
        UI_Ruby_Label_02.GetComponent<UILabel>().text = ShopItem[1]._item_value.ToString();
        UI_Item_Icon_03.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[2]._item_icon_path);
        UI_Label_03.GetComponent<UILabel>().text = ShopItem[2]._item_name;
        UI_Ruby_Label_03.GetComponent<UILabel>().text = ShopItem[2]._item_value.ToString();
        // Redraws again from System_GameData, which now holds the same numbers.
        ITemViewSet();
    }

    /// <summary>
    /// Rebuilds the three TN_Item objects from the saved item numbers and pushes icon, name and
    /// price to the UI. System_GameData.ShopItem needs at least three entries.
    /// </summary>
    public void Load_From_Data_Shop()
    {
        for (int i = 0; i < 3; i++)
        {
            TN_Item newTItem = new TN_Item();
            newTItem.Set_Item_Info(System_GameData.This().ShopItem[i]);
            ShopItem[i] = newTItem;
        }
        // Resources.Load returns null for a path with no asset, and the cast then passes null to
        // the texture.
        UI_Item_Icon_01.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[0]._item_icon_path);
        UI_Label_01.GetComponent<UILabel>().text = ShopItem[0]._item_name;
        UI_Ruby_Label_01.GetComponent<UILabel>().text = ShopItem[0]._item_value.ToString();
        UI_Item_Icon_02.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[1]._item_icon_path);
        UI_Label_02.GetComponent<UILabel>().text = ShopItem[1]._item_name;
        UI_Ruby_Label_02.GetComponent<UILabel>().text = ShopItem[1]._item_value.ToString();
        UI_Item_Icon_03.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[2]._item_icon_path);
        UI_Label_03.GetComponent<UILabel>().text = ShopItem[2]._item_name;
        UI_Ruby_Label_03.GetComponent<UILabel>().text = ShopItem[2]._item_value.ToString();
    }


    /// <summary>
    /// Paid manual reroll costing 100 ruby. With 99 or fewer, only the not-enough popup opens.
    /// </summary>
    public void Ruby_Reseticon()
    {
        if (System_GameData.This()._ruby >= 100)
        {
            for (int i = 0; i < 3; i++)
            {
                int sumDrawWeight = 0;
                int tempSumDrawWeight = 0;
                int randomNum = 0;
                int selectItem = 0;

                for (int j = 0; j < ItemWeith.Count; j++)
                {
                    sumDrawWeight += ItemWeith[j].Weight;
                }

                tempSumDrawWeight = sumDrawWeight;
                randomNum = Random.Range(1, sumDrawWeight);

                for (int j = 0; j < ItemWeith.Count; j++)
                {
                    tempSumDrawWeight -= ItemWeith[j].Weight;
                    if (tempSumDrawWeight <= randomNum)
                    {
                        selectItem = j;
                        break;
                    }
                }
                TN_Item newTItem = new TN_Item();
                int randomItemNum = Random.Range(1, System_Main.Instance.itemMaxNumber + 1);
                System_GameData.This().ShopItem[i] = randomItemNum;
                newTItem.Set_Item_Info(randomItemNum);
                ShopItem[i] = newTItem;
            }
            UI_Item_Icon_01.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[0]._item_icon_path);
            UI_Label_01.GetComponent<UILabel>().text = ShopItem[0]._item_name;
            UI_Ruby_Label_01.GetComponent<UILabel>().text = ShopItem[0]._item_value.ToString();
            UI_Item_Icon_02.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[1]._item_icon_path);
            UI_Label_02.GetComponent<UILabel>().text = ShopItem[1]._item_name;
            UI_Ruby_Label_02.GetComponent<UILabel>().text = ShopItem[1]._item_value.ToString();
            UI_Item_Icon_03.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ShopItem[2]._item_icon_path);
            UI_Label_03.GetComponent<UILabel>().text = ShopItem[2]._item_name;
            UI_Ruby_Label_03.GetComponent<UILabel>().text = ShopItem[2]._item_value.ToString();

            // Restarts the refresh timer, so a paid reroll also gives a full new period before the
            // automatic one.
            System_GameData.This()._ItemCurrent = 0;
            System_GameData.This()._ruby -= 100;
            // Only the ruby total is saved here. The new slot numbers stay in System_GameData.
            System_GameData.This().Ruby_Data_Save();
            ITemViewSet();
        }        
        else
        {
            System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.NOT_ENOUGH_RUBY);
        }
    }

    /// <summary>
    /// Formats seconds as a text entry from the font sheet followed by HH:MM:SS. For 3725: hour 1,
    /// minute (3725−3600)/60 = 2, second 3725 % 60 = 5, giving "01:02:05". Hours do not wrap at 24,
    /// so 90000 shows hour 90.
    /// </summary>
    public string inttoTimeString(int myTime)
    {
        string strTime = string.Empty;
        int hour = myTime / 3600;
        int minute = (myTime - hour * 3600) / 60;
        int second = myTime % 60;

        // Row 11 of the first font sheet gives the localized prefix, so that sheet needs at least
        // 12 rows.
        Font_Data.Param font = System_ExcelData.This().data_Font_Data.sheets[0].list[11];
        strTime = font.text + "  " + hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
        return strTime;
    }

    void Update()
    {
        if (presscheck == true)
        {
            // Time away is measured against the timestamp saved on every tick of the one-second
            // block below.
            _loginTime = DateTime.Now;
            TimeSpan _elapsedTime = _loginTime - System_GameData.This()._ItemDateTime;
            // Example: _ItemCurrent 500 and 4000 seconds away gives 4500.
            System_GameData.This()._ItemCurrent += (int)_elapsedTime.TotalSeconds;

            // A clock set back makes the elapsed time negative, and the counter is clamped at
            // zero.
            if (System_GameData.This()._ItemCurrent < 0)
            {
                System_GameData.This()._ItemCurrent = 0;
            }
            if (System_GameData.This()._ItemCurrent > ItemShopResetTime) // 24時間 = 86400 , 12시간 = 43200 ,6시간 = 21600,1시간 = 3600  30분 = 1800
            {
                // From the example, 4500 % 1800 = 900. The shop rerolls once however many periods
                // passed, and the remainder carries into the new period.
                System_GameData.This()._ItemCurrent = System_GameData.This()._ItemCurrent % ItemShopResetTime;
                ResetitemShop();
            }

            presscheck = false;
        }
        // Collects frame time so the block below runs about once a second. Resetting to 0 drops
        // the fraction over one second.
        _updateTime += Time.deltaTime;
        if (_updateTime >= 1)
        {
            System_GameData.This()._ItemCurrent += 1;
            _updateTime = 0;

            // Saved every second so the next launch can measure time away from here.
            System_GameData.This()._ItemDateTime = System.DateTime.Now;

            

            System_GameData.This().System_ItemDateTime_Save();
            // Runs before ViewResetTime is recomputed below, so the label shows the value from the
            // previous second.
            ViewShopTime();

            if (System_GameData.This()._ItemCurrent > ItemShopResetTime) // 24時間 = 86400 , 12시간 = 43200 ,6시간 = 21600,1시간 = 3600  30분 = 1800
            {
                System_GameData.This()._ItemCurrent = System_GameData.This()._ItemCurrent % ItemShopResetTime;
                ResetitemShop();
            }
            
            // Seconds left until the next automatic reroll, e.g. 1800 − 900 = 900, shown as
            // 00:15:00.
            ViewResetTime = ItemShopResetTime - System_GameData.This()._ItemCurrent;
            ItemCurrentTime = System_GameData.This()._ItemCurrent;
        }
    }

    public void ViewShopTime()
    {
        Subtitle_Labe_01.GetComponent<UILabel>().text = inttoTimeString(ViewResetTime);
    }

    public void ResetitemShop()
    {
        ResetIcons();
    }

    /// <summary>
    /// Opens the refresh popup with this object attached.
    /// </summary>
    public void ResetitemButton()
    {
        System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.REFRESH_ITEM, this.gameObject);
    }

    /// <summary>
    /// Only checks that ruby covers the price, then records slot 1 and its item. No ruby is taken
    /// until Buy_Accept.
    /// </summary>
    public void Buy_01()
    {
        if (System_GameData.This()._ruby >= ShopItem[0]._item_value)
        {
            SoldOutStation = 1;
            System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.BUY_ITEM_ASK, this.gameObject);
            TempItem = ShopItem[0];
            System_GameData.This().Inven_Data_Save();
        }
        else
        {
            System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.NOT_ENOUGH_RUBY);
        }
    }
    public void Buy_02()
    {
        if (System_GameData.This()._ruby >= ShopItem[1]._item_value)
        {
            SoldOutStation = 2;
            System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.BUY_ITEM_ASK, this.gameObject);
            TempItem = ShopItem[1];
            System_GameData.This().Inven_Data_Save();
        }
        else
        {
            System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.NOT_ENOUGH_RUBY);
        }
    }
    public void Buy_03()
    {
        if (System_GameData.This()._ruby >= ShopItem[2]._item_value)
        {
            SoldOutStation = 3;
            System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.BUY_ITEM_ASK, this.gameObject);
            TempItem = ShopItem[2];
            System_GameData.This().Inven_Data_Save();
        }
        else
        {
            System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.NOT_ENOUGH_RUBY);
        }
    }
    /// <summary>
    /// Charges TempItem's price, plays the item-get effect, adds one to the inventory and saves,
    /// but only when SoldOutStation is 1–3. When it is 0, only the ruby save runs.
    /// </summary>
    public void Buy_Accept()
    {
        if (SoldOutStation == 1)
        {
            System_GameData.This()._ruby -= TempItem._item_value;
            UIGetItemDirection.Instance.GetItem(TempItem, 1);
            System_Inventory.This().Add_Item(TempItem._item_number, 1);
            System_GameData.This().Inven_Data_Save();
        } 
        if (SoldOutStation == 2)
        {
            System_GameData.This()._ruby -= TempItem._item_value;
            UIGetItemDirection.Instance.GetItem(TempItem, 1);
            System_Inventory.This().Add_Item(TempItem._item_number, 1);
            System_GameData.This().Inven_Data_Save();
        } 
        if (SoldOutStation == 3)
        {
            System_GameData.This()._ruby -= TempItem._item_value;
            UIGetItemDirection.Instance.GetItem(TempItem, 1);
            System_Inventory.This().Add_Item(TempItem._item_number, 1);
            System_GameData.This().Inven_Data_Save();
        }
        // Runs even when no slot branch did, so the ruby total is always saved.
        System_GameData.This().Ruby_Data_Save();
    }

    /// <summary>
    /// Only starts the store purchase. The ruby is credited later in OnPurchaseFlowFinishedAction
    /// through Buy_Ruby_Type1_Done.
    /// </summary>
    public void Buy_Ruby_Type1()
    {
        UM_InAppPurchaseManager.Client.Purchase("ruby_1");
    }

    public void Buy_Ruby_Type1_Done()
    {
        // Adds the pack's ruby and saves at once.
        System_GameData.This()._ruby += 10000;
        System_GameData.This().Ruby_Data_Save();
        // Passes ShopItem[0] with 21 to the item-get effect, as do the other packs with 22 and 23.
        UIGetItemDirection.Instance.GetItem(ShopItem[0], 21);
    }

    public void Buy_Ruby_Type2()
    {
        UM_InAppPurchaseManager.Client.Purchase("ruby_2");
    }

    public void Buy_Ruby_Type2_Done()
    {
        System_GameData.This()._ruby += 80000;
        System_GameData.This().Ruby_Data_Save();
        UIGetItemDirection.Instance.GetItem(ShopItem[0], 22);
    }

    public void Buy_Ruby_Type3()
    {
        UM_InAppPurchaseManager.Client.Purchase("ruby_3");
    }

    public void Buy_Ruby_Type3_Done()
    {
        // Largest pack: 450000 ruby, against 10000 and 80000 for the other two.
        System_GameData.This()._ruby += 450000;
        System_GameData.This().Ruby_Data_Save();
        UIGetItemDirection.Instance.GetItem(ShopItem[0], 23);
    }
}
