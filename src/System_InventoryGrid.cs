/*
 * Builds the scrolling inventory grid of item cells and routes each cell click either to the
 * synthesis slots or to dressing the character, depending on _gridState. Set_Menu_Type fills the
 * grid at once with the items of one type, putting the equipped one first. Set_Inven_Type clears
 * the grid and builds every item after a short delay through Set_Inven_Make. Both keep
 * _ListInventoryItems and _ListSelectInventoryItems in step, so the cell and the item at the same
 * index belong together. Every cell's button is wired through AddUIButtonEvent to CheckItemButton,
 * which reads the cell's name or its TN_Bag item.
 */
using UnityEngine;
using System.Collections.Generic;

public class System_InventoryGrid : MonoBehaviour {

    /// <summary>
    /// Logs an error when no instance has woken yet but still returns null, so callers that run
    /// before Awake get null.
    /// </summary>
    public static System_InventoryGrid Instance
    {
        get
        {
            if (_instance == null) Debug.LogError("System_InventoryGrid == null");

            return _instance;
        }
    }

	public GameObject EffectSystem;

	private static System_InventoryGrid _instance = null;

	/// <summary>
	/// Keeps the first instance; a later duplicate destroys its whole GameObject.
	/// </summary>
	private void Awake() {
		if (_instance == null) {
			_instance = this;
		}
		else if (_instance != this) {
			Destroy(gameObject);
		}
	}

	public enum INVENTORYSTATE {
		ALL,
		SYNTHESIS,
		EQUIPCLOTH,
	}
	
	public GameObject UIInvenPrefab;

	public UIProgressBar UIProgressBar;
	public Transform Grid;

	public List<GameObject> _ListInventoryItems = new List<GameObject>();
	public List<TN_Item> _ListSelectInventoryItems = new List<TN_Item>();

	public INVENTORYSTATE _gridState = INVENTORYSTATE.SYNTHESIS;

	public int InventCount = 16;

	public LayerControl Lc;

	public GameObject bagUIBack;
	public GameObject bagUIClothOff;
	public GameObject bagUIBackOther;

	public void Set_Menu_Type( TN_Item.ITEM_TYPE type) {
		
		bagUIBack.SetActive(true);
		bagUIClothOff.SetActive(true);
		bagUIBackOther.SetActive(false);

		// Old cells are destroyed and both lists emptied before anything is rebuilt, so repeated
		// calls do not stack cells.
		if(_ListInventoryItems.Count > 0) {
			for(int i=0;i<= _ListInventoryItems.Count - 1;i++) {
				Destroy(_ListInventoryItems[i]);
			}
		}
		_ListSelectInventoryItems.Clear();
		_ListInventoryItems.Clear();
		
		List<TN_Item> ItemTemp = System_Inventory.This().Get_Item_Type(type);
		// The equipped array is indexed by the item type value, so HAIR reads Equipped[2].
		TN_Item EquippedTemp = System_GameData.This().Equipped[(int)type];

		// An equipped item with number 0 counts as nothing equipped. Otherwise it gets the first
		// cell, named Menu_00000, drawn as selected and with no amount text.
		if(EquippedTemp != null && EquippedTemp._item_number != 0) {
			GameObject temp_1 = Instantiate(UIInvenPrefab,Grid);
            temp_1.name = "Menu_" + 0.ToString("00000");
            temp_1.transform.parent = Grid;
            temp_1.transform.localScale = new Vector3(1, 1, 1);

            temp_1.GetComponent<TN_Bag>()._IconTexture.mainTexture = Resources.Load(EquippedTemp._item_icon_path) as Texture2D;
            temp_1.GetComponent<TN_Bag>()._Item = EquippedTemp;
			temp_1.GetComponent<TN_Bag>().SelectedOn();

			temp_1.GetComponent<TN_Bag>()._IconAmount.text = string.Empty;

			
			this.AddUIButtonEvent(temp_1);

			_ListSelectInventoryItems.Add(EquippedTemp);
			_ListInventoryItems.Add(temp_1);
		}


		for(int i=0;i<ItemTemp.Count;i++) {
			if(EquippedTemp != null) {
				// The equipped item is skipped here so it shows only once. The other cells keep
				// the name i + 1, which leaves a gap in the numbering: items 4, 9 and 12 with 9
				// equipped give Menu_00000 for 9, then Menu_00001 and Menu_00003.
				if(EquippedTemp._item_number != ItemTemp[i]._item_number) {
					GameObject temp_2 = Instantiate(UIInvenPrefab,Grid);
					temp_2.name = "Menu_" + (i + 1).ToString("00000");
					temp_2.transform.parent = Grid;
					temp_2.transform.localScale = new Vector3(1, 1, 1);
					
					temp_2.GetComponent<TN_Bag>()._IconTexture.mainTexture = Resources.Load(ItemTemp[i]._item_icon_path) as Texture2D;
					temp_2.GetComponent<TN_Bag>()._Item = ItemTemp[i];
					temp_2.GetComponent<TN_Bag>()._IconAmount.text = string.Empty;
					
					this.AddUIButtonEvent(temp_2);

					_ListSelectInventoryItems.Add(ItemTemp[i]);
					_ListInventoryItems.Add(temp_2);
				}
			}
			else {
				GameObject temp_2 = Instantiate(UIInvenPrefab,Grid);
				temp_2.name = "Menu_" + (i + 1).ToString("00000");
				temp_2.transform.parent = Grid;
				temp_2.transform.localScale = new Vector3(1, 1, 1);

				temp_2.GetComponent<TN_Bag>()._IconTexture.mainTexture = Resources.Load(ItemTemp[i]._item_icon_path) as Texture2D;
				temp_2.GetComponent<TN_Bag>()._Item = ItemTemp[i];
				temp_2.GetComponent<TN_Bag>()._IconAmount.text = string.Empty;
				
				this.AddUIButtonEvent(temp_2);

				_ListSelectInventoryItems.Add(ItemTemp[i]);
				_ListInventoryItems.Add(temp_2);
			}
		}
		// Lays the new cells out and scrolls back to the start.
		Grid.gameObject.GetComponent<UIGrid>().Reposition();
		UIProgressBar.value = 0.0f;

		
	}

    /// <summary>
    /// Lays the grid out after 0.1 s and resets the scroll after 0.2 s, so the reset comes after
    /// the new layout.
    /// </summary>
    public void RepositionSet() {
        Invoke("RepositionSec", 0.1f);
		Invoke("RepositionProgressBar", 0.2f);
        
    }

    public void RepositionSec() {
        Grid.gameObject.GetComponent<UIGrid>().Reposition();

    }
    public void RepositionProgressBar() {
        UIProgressBar.value = 0.0f;

    }

	public void Set_Inven_Type() {

		if(_ListInventoryItems.Count > 0) {
			for(int i=0;i<= _ListInventoryItems.Count - 1;i++) {
				Destroy(_ListInventoryItems[i]);
			}
		}		
		_ListSelectInventoryItems.Clear();
		_ListInventoryItems.Clear();

		// These bag UI toggles are the inverse of the ones in Set_Menu_Type.
		bagUIBack.SetActive(false);
		bagUIClothOff.SetActive(false);
		bagUIBackOther.SetActive(true);

		// Building waits 0.1 s because Unity destroys objects only at the end of the frame, so the
		// old cells are gone before the new grid is laid out.
		Invoke("Set_Inven_Make",0.1f);
	}

	private void Set_Inven_Make() {
		List<TN_Item> ItemTemp = System_Inventory.This().Get_Item_All();

		for(int i=0;i<ItemTemp.Count;i++) {
			GameObject temp = Instantiate(UIInvenPrefab,Grid);
			// Names run from Menu_00000 upward by list position with no gaps, and CheckItemButton
			// turns them back into an index.
			temp.name = "Menu_" + i.ToString("00000");
			temp.transform.parent = Grid;
			temp.transform.localScale = new Vector3(1, 1, 1);
			
            temp.GetComponent<TN_Bag>()._IconTexture.mainTexture = Resources.Load(ItemTemp[i]._item_icon_path) as Texture2D;
			temp.GetComponent<TN_Bag>()._IconAmount.text = ItemTemp[i]._item_mount.ToString();
			// Stacks of more than one show their count in yellow, single items in white.
			if(ItemTemp[i]._item_mount > 1) {
				temp.GetComponent<TN_Bag>()._IconAmount.color = Color.yellow;
			}
			else {
				temp.GetComponent<TN_Bag>()._IconAmount.color = Color.white;
			}

			temp.GetComponent<TN_Bag>()._Item = ItemTemp[i];

			this.AddUIButtonEvent(temp);

			_ListSelectInventoryItems.Add(ItemTemp[i]);
			_ListInventoryItems.Add(temp);
		}
		Grid.gameObject.GetComponent<UIGrid>().Reposition();
		UIProgressBar.value = 0.0f;
		}


	/// <summary>
	/// In the ALL state a click does nothing.
	/// </summary>
	private void CheckItemButton(GameObject obj) {

		if(_gridState == INVENTORYSTATE.SYNTHESIS) {
			// Characters 5 to 9 of "Menu_00003" are the five digits, giving 3, which
			// Add_SynthesisItem uses as an index into the saved inventory list.
			int num = int.Parse(obj.name.Substring(5,5));
            Debug.Log(num);
            System_Synthesis.This().Add_SynthesisItem(num);
		}
		else if(_gridState >= INVENTORYSTATE.EQUIPCLOTH ) {

			// Only the clicked cell stays marked as selected, and its item is dressed through Lc.
			for(int i=0;i<_ListInventoryItems.Count;i++) {
				_ListInventoryItems[i].GetComponent<TN_Bag>().SelectedOff();
			}
			
			TN_Item item = obj.GetComponent<TN_Bag>()._Item;
			obj.GetComponent<TN_Bag>().SelectedOn();
			
			Lc.LayerEquipCloth(item);
			// Turning the effect off and on again restarts it for each change.
			EffectSystem.SetActive(false);
			EffectSystem.SetActive(true);
			
		}
	}

	/// <summary>
	/// Removes the piece for the current menu type from the character, but only in the dressing
	/// state.
	/// </summary>
	public void DressOff() {
		if(_gridState >= INVENTORYSTATE.EQUIPCLOTH ) {
			
			EffectSystem.SetActive(false);
			EffectSystem.SetActive(true);
			Lc.DressOff(System_MainMenu.Instance.itemMenuType);
		}
	}
	
	private void AddUIButtonEvent(GameObject target) {
        // Registers CheckItemButton by name on the cell's NGUI onClick and binds the cell itself
        // as its one GameObject argument, so the handler knows which cell fired.
        EventDelegate eventCheckItem = new EventDelegate(GetComponent<System_InventoryGrid>(), "CheckItemButton");
		// 파라미터값을 넘겨줘야 한다면... ( 사용하지 않을 파라미터도 반드시 값을 넘겨줘야 한다. )

		EventDelegate.Parameter param1 = new EventDelegate.Parameter();
		param1.obj = target;
		param1.expectedType = typeof(GameObject);
        eventCheckItem.parameters[0] = param1;
        EventDelegate.Add(target.GetComponent<UIButton>().onClick, eventCheckItem);
	}


    
}
