/*
 * Displays the three synthesis material slots and forwards slot clicks and the synthesize button
 * to System_Synthesis. The material array is held by the System_Synthesis singleton, so the icons
 * change only when iconUIUpdate is called after a change.
 */
using UnityEngine;

public class System_SynthesisUI : MonoBehaviour {

	public GameObject iconitem_01;	
	public GameObject iconitem_02;	
	public GameObject iconitem_03;

    public static System_SynthesisUI Instance
    {
        get
        {
            if (_instance == null) Debug.LogError("System_InventoryGrid == null");

            return _instance;
        }

    }
    private static System_SynthesisUI _instance = null;

	/// <summary>
	/// Uses the same single-instance rule as the inventory grid, and draws the icons at once from
	/// whatever materials are already placed.
	/// </summary>
	private void Awake() {
		if (_instance == null) {
			_instance = this;
		}
		else if (_instance != this) {
			Destroy(gameObject);
		}
		iconUIUpdate();
	}

	/// <summary>
	/// Each icon is shown with its item's icon texture when its slot holds a material, and hidden
	/// when the slot is empty.
	/// </summary>
	public void iconUIUpdate() {
        
		if(System_Synthesis.This().Synthesis_material[0] != null) { 
			iconitem_01.SetActive(true);
            iconitem_01.GetComponent<UITexture>().mainTexture = Resources.Load(System_Synthesis.This().Synthesis_material[0]._item_icon_path) as Texture2D;				
		}
		else {
			iconitem_01.SetActive(false);
		}
		
		
		if(System_Synthesis.This().Synthesis_material[1] != null) {
			iconitem_02.SetActive(true);
            iconitem_02.GetComponent<UITexture>().mainTexture = Resources.Load(System_Synthesis.This().Synthesis_material[1]._item_icon_path) as Texture2D;				
		}
		else {
			iconitem_02.SetActive(false);
		}
		
		if(System_Synthesis.This().Synthesis_material[2] != null) { 
			iconitem_03.SetActive(true);
            iconitem_03.GetComponent<UITexture>().mainTexture = Resources.Load(System_Synthesis.This().Synthesis_material[2]._item_icon_path) as Texture2D;				
		}
		else {
			iconitem_03.SetActive(false);
		}
		

	}

	/// <summary>
	/// Maps the back objects icon_01_back to icon_03_back onto slots 0 to 2; any other name does
	/// nothing.
	/// </summary>
	public void Out_SynthesisItem(GameObject temp) {
		if(temp.name == "icon_01_back") {
			
			System_Synthesis.This().Out_SynthesisItem(0);
		}
		if(temp.name == "icon_02_back") {
			
			System_Synthesis.This().Out_SynthesisItem(1);
		}
		if(temp.name == "icon_03_back") {
			
			System_Synthesis.This().Out_SynthesisItem(2);
		}
	}
	
	public void Out_UI() {
		
		System_Synthesis.This().Out_SynthesisItem(0);
		System_Synthesis.This().Out_SynthesisItem(1);
		System_Synthesis.This().Out_SynthesisItem(2);
	}
	
	/// <summary>
	/// On success it shows the new item, rebuilds the full inventory grid and saves; a null result
	/// changes nothing.
	/// </summary>
	public void ButtonMessage() {

        TN_Item temp = System_Synthesis.This().Do_SynthesisItem();

        if (temp != null) {
            UIGetItemDirection.Instance.GetItem(temp, 0);

            System_InventoryGrid.Instance.Set_Inven_Type();

            System_GameData.This().Inven_Data_Save();
        }

	}
}
