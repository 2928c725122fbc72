using UnityEngine;

/// <summary>
/// Main-menu buttons: the clothes list of one type, the synthesis bag and saving the outfit.
/// </summary>
public class System_MainMenu : MonoBehaviour {

	public static System_MainMenu Instance
	{
		get
		{
			if (_instance == null) Debug.LogError("System_MainMenu == null");

			return _instance;
		}
	}

	private static System_MainMenu _instance = null;

	private void Awake() {
		if (_instance == null) {
			_instance = this;
		}
		else if (_instance != this) {
			Destroy(gameObject);
		}
	}

	public TN_Item.ITEM_TYPE itemMenuType;

	public void Menu_Cloth(TN_Item.ITEM_TYPE type) {
		itemMenuType = type;
		System_InventoryGrid.Instance._gridState = System_InventoryGrid.INVENTORYSTATE.EQUIPCLOTH;
		System_InventoryGrid.Instance.Set_Menu_Type(type);
	}

	public void Menu_Synthesis() {
		System_InventoryGrid.Instance._gridState = System_InventoryGrid.INVENTORYSTATE.SYNTHESIS;
		System_InventoryGrid.Instance.Set_Inven_Type();
	}

	// 비어있는 첫 슬롯에 현재 코디를 저장
	public void Menu_Save() {
		int slotNum = System_GameData.This().System_Data_Check();
		if (slotNum != -1) {
			System_GameData.This().System_Data_Save(slotNum);
		}
	}
}
