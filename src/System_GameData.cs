/*
 * Holds the game's player state in one eager singleton and writes it to and reads it from
 * PlayerPrefs by key. The inventory list is saved by System_Inventory after each change and
 * reloaded through its Add_Item, so the two classes share _invenList. The current outfit in
 * Equipped is copied into one of nine 15-entry slot arrays. SlotData flags which numbered slots
 * are used. Job timers and shop state are saved and restored as separate groups, with dates stored
 * as text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class System_GameData
{
    /// <summary>
    /// Stored by System_ItemDateTime_Save as DateTime.ToString text and read back with TryParse, so
    /// both sides depend on the current culture's date format.
    /// </summary>
    public DateTime _ItemDateTime;
    public int _ItemCurrent;
    public int _ruby;
    public string _myName;

    /// <summary>
    /// Current outfit; a null entry means an empty position, saved as item number 0.
    /// </summary>
    public TN_Item[] Equipped = new TN_Item[ 15 ];
    public List<TN_Item> _invenList = new List<TN_Item> ();

    #region Slot Job Data
    /// <summary>
    /// These three arrays are indexed together by job slot 0..3 and saved under keys suffixed with
    /// that index.
    /// </summary>
    public System_Job.JOBSTATE[] _ableState = new System_Job.JOBSTATE[ 4 ];
    public int[] _jobcurrentTime = new int[ 4 ];
    public DateTime[] _jobcheckDateTime = new DateTime[ 4 ];
    #endregion

    #region Slot Data
    /// <summary>
    /// Equipped_Slot_00 is used by the parameterless save and load; 01..08 by the numbered
    /// overloads.
    /// </summary>
    public TN_Item[] Equipped_Slot_00 = new TN_Item[ 15 ];
    public TN_Item[] Equipped_Slot_01 = new TN_Item[ 15 ];
    public TN_Item[] Equipped_Slot_02 = new TN_Item[ 15 ];
    public TN_Item[] Equipped_Slot_03 = new TN_Item[ 15 ];
    public TN_Item[] Equipped_Slot_04 = new TN_Item[ 15 ];
    public TN_Item[] Equipped_Slot_05 = new TN_Item[ 15 ];
    public TN_Item[] Equipped_Slot_06 = new TN_Item[ 15 ];
    public TN_Item[] Equipped_Slot_07 = new TN_Item[ 15 ];
    public TN_Item[] Equipped_Slot_08 = new TN_Item[ 15 ];
    /// <summary>
    /// Per slot flag: 1 means used, 0 free; index i is stored under "SlotData_" plus i + 1 in two
    /// digits.
    /// </summary>
    public int[] SlotData = new int[ 8 ];
    #endregion

    #region Shop Data
    public int[] ShopItem = new int[ 3 ];
    #endregion


    public static System_GameData _singleton = new System_GameData ();

    public static System_GameData This ()
    {
        return _singleton;
    }

    /// <summary>
    /// Keys carry a three-digit index; keys past the saved count stay in PlayerPrefs but loading
    /// reads only up to _Inven_Count.
    /// </summary>
    public void Inven_Data_Save ()
    {
        PlayerPrefs.SetInt ( "_Inven_Count" , _invenList.Count );
        for ( int i = 0 ; i < _invenList.Count ; i++ )
        {
            // Example: i = 7 writes "_Inven_Num_007" and "_Inven_Mount_007".
            PlayerPrefs.SetInt ( "_Inven_Num_" + i.ToString ( "000" ) , _invenList[ i ]._item_number );
            PlayerPrefs.SetInt ( "_Inven_Mount_" + i.ToString ( "000" ) , _invenList[ i ]._item_mount );
        }
    }
    /// <summary>
    /// The list is not cleared first: each entry goes through Add_Item, which adds its amount to an
    /// existing entry of the same number and saves the whole list after each item.
    /// </summary>
    public void Inven_Data_Load ()
    {
        // A missing count reads as 0, so the loop does not run.
        int inven_count = PlayerPrefs.GetInt ( "_Inven_Count" );

        // inven_count is read once, so the saves that Add_Item makes on each pass do not change the
        // loop bound.
        for ( int i = 0 ; i < inven_count ; i++ )
        {
            int item_number = PlayerPrefs.GetInt ( "_Inven_Num_" + i.ToString ( "000" ) );
            int item_mount = PlayerPrefs.GetInt ( "_Inven_Mount_" + i.ToString ( "000" ) );
            System_Inventory.This ().Add_Item ( item_number , item_mount );
        }
    }

    /// <summary>
    /// Stores into Equipped_Slot_00 the same TN_Item objects as Equipped, not copies, so later
    /// changes to those items show in both arrays.
    /// </summary>
    public void System_Data_Save ()
    {
        for ( int i = 0 ; i < 15 ; i++ )
        {
            Equipped_Slot_00[ i ] = Equipped[ i ];
            if ( Equipped_Slot_00[ i ] != null )
            {
                PlayerPrefs.SetInt ( "_Equipped_Slot_00_" + i.ToString () , Equipped_Slot_00[ i ]._item_number );
            }
            else
            {
                PlayerPrefs.SetInt ( "_Equipped_Slot_00_" + i.ToString () , 0 );
            }
        }
    }
    /// <summary>
    /// Every entry becomes a new TN_Item, even for number 0 or a missing key, so after loading no
    /// entry is null, unlike after saving.
    /// </summary>
    public void System_Data_Load ()
    {
        for ( int i = 0 ; i < 15 ; i++ )
        {
            int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_00_" + i.ToString () );
            TN_Item item = new TN_Item ();
            item.Set_Item_Info ( item_number );
            Equipped_Slot_00[ i ] = item;
        }
    }

    /// <summary>
    /// Takes slotNum 0..7 and writes Equipped_Slot_01.._08 and keys numbered slotNum + 1; any other
    /// value writes nothing. Example: slotNum 2 sets SlotData[2] to 1, stores "SlotData_03" and the
    /// "_Equipped_Slot_03_0".."_14" keys.
    /// </summary>
    public void System_Data_Save ( int slotNum )
    {
        if ( slotNum == 0 )
        {
            SlotData[ 0 ] = 1;
            PlayerPrefs.SetInt ( "SlotData_01" , SlotData[ 0 ] );
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_01[ i ] = null;
            }
            for ( int i = 0 ; i < 15 ; i++ )
            {
                // Entries are references shared with Equipped, as in the parameterless save.
                Equipped_Slot_01[ i ] = Equipped[ i ];
                if ( Equipped_Slot_01[ i ] != null )
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_01_" + i.ToString () , Equipped_Slot_01[ i ]._item_number );
                }
                else
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_01_" + i.ToString () , 0 );
                }
            }
        }
        if ( slotNum == 1 )
        {
            SlotData[ 1 ] = 1;
            PlayerPrefs.SetInt ( "SlotData_02" , SlotData[ 1 ] );
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_02[ i ] = null;
            }
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_02[ i ] = Equipped[ i ];
                if ( Equipped_Slot_02[ i ] != null )
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_02_" + i.ToString () , Equipped_Slot_02[ i ]._item_number );
                }
                else
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_02_" + i.ToString () , 0 );
                }
            }
        }
        if ( slotNum == 2 )
        {
            SlotData[ 2 ] = 1;
            PlayerPrefs.SetInt ( "SlotData_03" , SlotData[ 2 ] );
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_03[ i ] = null;
            }
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_03[ i ] = Equipped[ i ];
                if ( Equipped_Slot_03[ i ] != null )
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_03_" + i.ToString () , Equipped_Slot_03[ i ]._item_number );
                }
                else
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_03_" + i.ToString () , 0 );
                }
            }
        }
        if ( slotNum == 3 )
        {
            SlotData[ 3 ] = 1;
            PlayerPrefs.SetInt ( "SlotData_04" , SlotData[ 3 ] );
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_04[ i ] = null;
            }
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_04[ i ] = Equipped[ i ];
                if ( Equipped_Slot_04[ i ] != null )
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_04_" + i.ToString () , Equipped_Slot_04[ i ]._item_number );
                }
                else
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_04_" + i.ToString () , 0 );
                }
            }
        }
        if ( slotNum == 4 )
        {
            SlotData[ 4 ] = 1;
            PlayerPrefs.SetInt ( "SlotData_05" , SlotData[ 4 ] );
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_05[ i ] = null;
            }
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_05[ i ] = Equipped[ i ];
                if ( Equipped_Slot_05[ i ] != null )
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_05_" + i.ToString () , Equipped_Slot_05[ i ]._item_number );
                }
                else
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_05_" + i.ToString () , 0 );
                }
            }
        }
        if ( slotNum == 5 )
        {
            SlotData[ 5 ] = 1;
            PlayerPrefs.SetInt ( "SlotData_06" , SlotData[ 5 ] );
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_06[ i ] = null;
            }
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_06[ i ] = Equipped[ i ];
                if ( Equipped_Slot_06[ i ] != null )
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_06_" + i.ToString () , Equipped_Slot_06[ i ]._item_number );
                }
                else
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_06_" + i.ToString () , 0 );
                }
            }
        }
        if ( slotNum == 6 )
        {
            SlotData[ 6 ] = 1;
            PlayerPrefs.SetInt ( "SlotData_07" , SlotData[ 6 ] );
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_07[ i ] = null;
            }
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_07[ i ] = Equipped[ i ];
                if ( Equipped_Slot_07[ i ] != null )
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_07_" + i.ToString () , Equipped_Slot_07[ i ]._item_number );
                }
                else
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_07_" + i.ToString () , 0 );
                }
            }
        }
        if ( slotNum == 7 )
        {
            SlotData[ 7 ] = 1;
            PlayerPrefs.SetInt ( "SlotData_08" , SlotData[ 7 ] );
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_08[ i ] = null;
            }
            for ( int i = 0 ; i < 15 ; i++ )
            {
                Equipped_Slot_08[ i ] = Equipped[ i ];
                if ( Equipped_Slot_08[ i ] != null )
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_08_" + i.ToString () , Equipped_Slot_08[ i ]._item_number );
                }
                else
                {
                    PlayerPrefs.SetInt ( "_Equipped_Slot_08_" + i.ToString () , 0 );
                }
            }
        }
    }
    /// <summary>
    /// Returns the first free slot index 0..7, or -1 when all eight are used; the index can go
    /// straight to System_Data_Save(int). Example: SlotData {1,1,0,...} returns 2.
    /// </summary>
    public int System_Data_Check ()
    {
        int result = -1;
        for ( int i = 0 ; i < 8 ; i++ )
        {
            if ( SlotData[ i ] == 0 )
            {
                result = i;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Takes slotNum 1..8 and fills Equipped_Slot_01.._08 from keys of the same number; 0 and other
    /// values do nothing. So a slot written by System_Data_Save(k) is read back with k + 1.
    /// </summary>
    public void System_Data_Load ( int slotNum )
    {
        if ( slotNum == 1 )
        {
            for ( int i = 0 ; i < 15 ; i++ )
            {
                int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_01_" + i.ToString () );
                TN_Item item = new TN_Item ();
                item.Set_Item_Info ( item_number );
                Equipped_Slot_01[ i ] = item;
            }
        }
        if ( slotNum == 2 )
        {
            for ( int i = 0 ; i < 15 ; i++ )
            {
                int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_02_" + i.ToString () );
                TN_Item item = new TN_Item ();
                item.Set_Item_Info ( item_number );
                Equipped_Slot_02[ i ] = item;
            }
        }
        if ( slotNum == 3 )
        {
            for ( int i = 0 ; i < 15 ; i++ )
            {
                int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_03_" + i.ToString () );
                TN_Item item = new TN_Item ();
                item.Set_Item_Info ( item_number );
                Equipped_Slot_03[ i ] = item;
            }
        }
        if ( slotNum == 4 )
        {
            for ( int i = 0 ; i < 15 ; i++ )
            {
                int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_04_" + i.ToString () );
                TN_Item item = new TN_Item ();
                item.Set_Item_Info ( item_number );
                Equipped_Slot_04[ i ] = item;
            }
        }
        if ( slotNum == 5 )
        {
            for ( int i = 0 ; i < 15 ; i++ )
            {
                int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_05_" + i.ToString () );
                TN_Item item = new TN_Item ();
                item.Set_Item_Info ( item_number );
                Equipped_Slot_05[ i ] = item;
            }
        }
        if ( slotNum == 6 )
        {
            for ( int i = 0 ; i < 15 ; i++ )
            {
                int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_06_" + i.ToString () );
                TN_Item item = new TN_Item ();
                item.Set_Item_Info ( item_number );
                Equipped_Slot_06[ i ] = item;
            }
        }
        if ( slotNum == 7 )
        {
            for ( int i = 0 ; i < 15 ; i++ )
            {
                int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_07_" + i.ToString () );
                TN_Item item = new TN_Item ();
                item.Set_Item_Info ( item_number );
                Equipped_Slot_07[ i ] = item;
            }
        }
        if ( slotNum == 8 )
        {
            for ( int i = 0 ; i < 15 ; i++ )
            {
                int item_number = PlayerPrefs.GetInt ( "_Equipped_Slot_08_" + i.ToString () );
                TN_Item item = new TN_Item ();
                item.Set_Item_Info ( item_number );
                Equipped_Slot_08[ i ] = item;
            }
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name, so only PlayerPrefs is written and the
    /// _myName field keeps its value.
    /// </summary>
    public void SaveMyName ( string _myName )
    {
        PlayerPrefs.SetString ( "_myName" , _myName );
    }

    /// <summary>
    /// Returns PlayerPrefs' default string when no name was ever saved.
    /// </summary>
    public string LoadMyName ()
    {
        return PlayerPrefs.GetString ( "_myName" );
    }

    // 슬롯을 삭제함
    public void System_SlotData_Delete ( int slotNum )
    {
        // Takes a 1-based slot number. The cleared flag is stored; the outfit keys remain.
        for ( int i = 0 ; i < 8 ; i++ )
        {
            if ( slotNum == i + 1 )
            {
                SlotData[ i ] = 0;
                // Example: slotNum 3 matches at i = 2, sets SlotData[2] to 0 and writes
                // "SlotData_03", the same key System_Data_Save(2) set.
                PlayerPrefs.SetInt ( "SlotData_" + ( i + 1 ).ToString ( "00" ) , SlotData[ i ] );
                break;
            }
        }
    }

    // 슬롯 정보를 불러옴
    public void System_SlotData_Load ()
    {
        // Keys never written read as 0, so unsaved slots count as free for System_Data_Check.
        for ( int i = 0 ; i < 8 ; i++ )
        {
            SlotData[ i ] = PlayerPrefs.GetInt ( "SlotData_" + ( i + 1 ).ToString ( "00" ) );
        }
    }

    public void Ruby_Data_Load ()
    {
        // A missing key reads as 0.
        _ruby = PlayerPrefs.GetInt ( "_ruby" );
    }

    public void Ruby_Data_Save ()
    {
        PlayerPrefs.SetInt ( "_ruby" , _ruby );
    }

    public void System_Job_Save ()
    {
        for ( int i = 0 ; i < 4 ; i++ )
        {
            // The enum is stored as its int value and cast back on load.
            PlayerPrefs.SetInt ( "_ableState_" + i.ToString () , ( int )_ableState[ i ] );
            PlayerPrefs.SetInt ( "_jobcurrentTime_" + i.ToString () , _jobcurrentTime[ i ] );
            PlayerPrefs.SetString ( "_jobcheckDateTime_" + i.ToString () , _jobcheckDateTime[ i ].ToString () );
        }
    }

    public void System_Job_Load ()
    {
        for ( int i = 0 ; i < 4 ; i++ )
        {
            // Missing keys fall back to STOP and a time of 0 rather than PlayerPrefs' defaults.
            if ( PlayerPrefs.HasKey ( "_ableState_" + i.ToString () ) )
            {
                _ableState[ i ] = ( System_Job.JOBSTATE )PlayerPrefs.GetInt ( "_ableState_" + i.ToString () );
            }
            else
            {
                _ableState[ i ] = System_Job.JOBSTATE.STOP;
            }
            if ( PlayerPrefs.HasKey ( "_jobcurrentTime_" + i.ToString () ) )
            {
                _jobcurrentTime[ i ] = PlayerPrefs.GetInt ( "_jobcurrentTime_" + i.ToString () );
            }
            else
            {
                _jobcurrentTime[ i ] = 0;
            }
            // A missing or unparsable date falls back to the current time, so the job's elapsed
            // time starts from this load.
            if ( DateTime.TryParse ( PlayerPrefs.GetString ( "_jobcheckDateTime_" + i.ToString () ) , out _jobcheckDateTime[ i ] ) )
            {
            }
            else
            {
                _jobcheckDateTime[ i ] = DateTime.Now;
            }
        }
    }

    public void System_ItemDateTime_Save ()
    {
        PlayerPrefs.SetString ( "_ItemDateTime_" , _ItemDateTime.ToString () );
        PlayerPrefs.SetInt ( "_ItemCurrent" , _ItemCurrent );
        // Shop keys 01..03 hold ShopItem[0]..[2].
        PlayerPrefs.SetInt ( "_ShopItemSlot_01" , ShopItem[ 0 ] );
        PlayerPrefs.SetInt ( "_ShopItemSlot_02" , ShopItem[ 1 ] );
        PlayerPrefs.SetInt ( "_ShopItemSlot_03" , ShopItem[ 2 ] );
    }

    public void System_ItemDateTime_Load ()
    {
        _ItemCurrent = PlayerPrefs.GetInt ( "_ItemCurrent" );
        // If parsing fails, TryParse leaves _ItemDateTime at DateTime.MinValue.
        DateTime.TryParse ( PlayerPrefs.GetString ( "_ItemDateTime_" ) , out _ItemDateTime );
        ShopItem[ 0 ] = PlayerPrefs.GetInt ( "_ShopItemSlot_01" );
        ShopItem[ 1 ] = PlayerPrefs.GetInt ( "_ShopItemSlot_02" );
        ShopItem[ 2 ] = PlayerPrefs.GetInt ( "_ShopItemSlot_03" );

        Debug.Log ( _ItemDateTime );
    }
}
