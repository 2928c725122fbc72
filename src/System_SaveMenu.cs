/*
 * Shows eight save slot previews and handles deleting or loading a slot. Each slot's in-use flag
 * lives in PlayerPrefs under SlotData_01 to SlotData_08 and is mirrored in
 * System_GameData.SlotData. Slot objects are renamed SaveUI_0n when used and XSaveUI_0n when
 * empty, and the delete and load handlers match on those names, so an empty slot's object never
 * matches. ReadyUI reloads the flags and slot data, then redraws each slot through
 * TN_CharacterObject.LoadData.
 */
using UnityEngine;
using System.Collections;


public class System_SaveMenu : MonoBehaviour {

	public UIGrid myGrid;
	public LayerControl mLayerControl;

	public GameObject SaveTemp;
	/// <summary>
	/// Indexed 0 to 7 for slots 1 to 8.
	/// </summary>
	public GameObject[] SaveMenu = new GameObject[8];

	public FxEffect EffectFX;

	/// <summary>
	/// Ruby data is reloaded each time the menu is enabled.
	/// </summary>
	void OnEnable () {
			
        System_GameData.This().Ruby_Data_Load();
		
	}

    public void ReadyUI() {
		LoadSlotDataType();

		// Slot data is loaded for all eight slots here, including the empty ones.
		for(int i=0;i<8;i++) {
			System_GameData.This().System_Data_Load(i + 1);
		}


		LoadData();
        myGrid.Reposition();
        myGrid.transform.localPosition = new Vector3(0, myGrid.transform.localPosition.y, 0);

    }
	private void LoadData() {
		System_GameData.This().System_SlotData_Load();
		for(int j=0;j<8;j++) {
            // Flag 0 hides the slot and gives it the X-prefixed name, while any other value shows
            // it. Only flag 1 reloads the slot's data before its preview is drawn.
            if(System_GameData.This().SlotData[j] == 0) {
				SaveMenu[j].SetActive(false);
				SaveMenu[j].name = "XSaveUI_0" + (j + 1).ToString();
			}
			else {
				SaveMenu[j].SetActive(true);
				SaveMenu[j].name = "SaveUI_0" + (j + 1).ToString();
			}


			if(SaveMenu[j] != null) {
                if (System_GameData.This().SlotData[j] == 1) {
					System_GameData.This().System_Data_Load(j + 1);
				}

				SaveMenu[j].GetComponent<TN_CharacterObject>().LoadData();
			}
		}
		
	}
	
    /// <summary>
    /// Redraws the slots, waits the 2.5 s inside DrawSlotsCoroutine, and only then re-enables the
    /// grid.
    /// </summary>
    private IEnumerator ReloadSlotsCoroutine() {
		System_GameData.This().System_SlotData_Load();
		
       	yield return StartCoroutine(DrawSlotsCoroutine());
		
		myGrid.enabled = true;
	}
	
	 private IEnumerator DrawSlotsCoroutine()
    {

		for(int j=0;j<8;j++) {
            if(System_GameData.This().SlotData[j] == 0) {
				SaveMenu[j].SetActive(false);
				SaveMenu[j].name = "XSaveUI_0" + (j + 1).ToString();
			}
			else {
				SaveMenu[j].SetActive(true);
				SaveMenu[j].name = "SaveUI_0" + (j + 1).ToString();
			}


			if(SaveMenu[j] != null) {
                if (System_GameData.This().SlotData[j] == 1) {
					System_GameData.This().System_Data_Load(j + 1);
				}

				SaveMenu[j].GetComponent<TN_CharacterObject>().LoadData();
			}
		}
        yield return new WaitForSeconds(2.5f);
    }

	/// <summary>
	/// SaveTemp keeps the chosen slot object for SaveDataDeleteAccept while the confirm popup is
	/// open.
	/// </summary>
	public void SaveDataDelete(GameObject temp) {
		SaveTemp = temp;
        System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.ConfirmMessage,gameObject);
		
	}


	public void LoadSlotDataType() {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a slot that was never saved reads as
        // empty.
        System_GameData.This().SlotData[0] = PlayerPrefs.GetInt("SlotData_01");
        System_GameData.This().SlotData[1] = PlayerPrefs.GetInt("SlotData_02");
        System_GameData.This().SlotData[2] = PlayerPrefs.GetInt("SlotData_03");
        System_GameData.This().SlotData[3] = PlayerPrefs.GetInt("SlotData_04");
        System_GameData.This().SlotData[4] = PlayerPrefs.GetInt("SlotData_05");
        System_GameData.This().SlotData[5] = PlayerPrefs.GetInt("SlotData_06");
        System_GameData.This().SlotData[6] = PlayerPrefs.GetInt("SlotData_07");
        System_GameData.This().SlotData[7] = PlayerPrefs.GetInt("SlotData_08");
	}

	/// <summary>
	/// Clears the flag of the slot named by SaveTemp, writes it to PlayerPrefs and plays the white
	/// flash, then rebuilds the whole menu with ReadyUI. A name outside SaveUI_01 to SaveUI_08
	/// changes nothing but still triggers the rebuild.
	/// </summary>
	public void SaveDataDeleteAccept() {

		if(SaveTemp.name == "SaveUI_01") {	
            System_GameData.This().SlotData[0] = 0;
            PlayerPrefs.SetInt("SlotData_01",System_GameData.This().SlotData[0]);
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
		}
		if(SaveTemp.name == "SaveUI_02") {
            System_GameData.This().SlotData[1] = 0;
            PlayerPrefs.SetInt("SlotData_02",System_GameData.This().SlotData[1]);
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
		}
		if(SaveTemp.name == "SaveUI_03") {
            System_GameData.This().SlotData[2] = 0;
            PlayerPrefs.SetInt("SlotData_03",System_GameData.This().SlotData[2]);
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
		}
		if(SaveTemp.name == "SaveUI_04") {
            System_GameData.This().SlotData[3] = 0;
            PlayerPrefs.SetInt("SlotData_04",System_GameData.This().SlotData[3]);
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
		}
		if(SaveTemp.name == "SaveUI_05") {
            System_GameData.This().SlotData[4] = 0;
            PlayerPrefs.SetInt("SlotData_05",System_GameData.This().SlotData[4]);
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
		}
		if(SaveTemp.name == "SaveUI_06") {
            System_GameData.This().SlotData[5] = 0;
            PlayerPrefs.SetInt("SlotData_06",System_GameData.This().SlotData[5]);
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
		}
		if(SaveTemp.name == "SaveUI_07") {
            System_GameData.This().SlotData[6] = 0;
            PlayerPrefs.SetInt("SlotData_07",System_GameData.This().SlotData[6]);
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
		}
		if(SaveTemp.name == "SaveUI_08") {
            System_GameData.This().SlotData[7] = 0;
            PlayerPrefs.SetInt("SlotData_08",System_GameData.This().SlotData[7]);
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
		}

		ReadyUI();
	}

	/// <summary>
	/// Opens the loading popup, passes the slot number 1 to 8 taken from the object's name to
	/// LayerControl, then saves system data. An unmatched name skips the load but still saves.
	/// </summary>
	public void LoadSaveData(GameObject Temp) {
		System_PopUp.Instance.OpenPopup(System_PopUp.POPUPTYPE.LoadingMessage);

		if(Temp.name == "SaveUI_01") {	
			mLayerControl.LoadSaveData(1);
		}
		if(Temp.name == "SaveUI_02") {
			mLayerControl.LoadSaveData(2);
		}
		if(Temp.name == "SaveUI_03") {
			mLayerControl.LoadSaveData(3);
		}
		if(Temp.name == "SaveUI_04") {
			mLayerControl.LoadSaveData(4);
		}
		if(Temp.name == "SaveUI_05") {
			mLayerControl.LoadSaveData(5);
		}
		if(Temp.name == "SaveUI_06") {
			mLayerControl.LoadSaveData(6);
		}
		if(Temp.name == "SaveUI_07") {
			mLayerControl.LoadSaveData(7);
		}
		if(Temp.name == "SaveUI_08") {
			mLayerControl.LoadSaveData(8);
		}

		System_GameData.This().System_Data_Save();
	}
}
