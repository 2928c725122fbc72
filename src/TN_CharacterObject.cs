/*
 * Draws a saved character preview for one save slot by layering textures on 15 child UITexture
 * objects.
 */
using UnityEngine;

public class TN_CharacterObject : MonoBehaviour {
	
	public int SlotNum;

	public Texture2D NullTex;
	public Texture2D BodyTex;
	public Texture2D HairTex;

	public GameObject[] LayerObject = new GameObject[15];

	// Use this for initialization
	void Start () {
        // Child body_Layer_01 fills LayerObject[0], and so on up to body_Layer_15 in
        // LayerObject[14].
        for (int i = 0; i < 15; i++) {
			Transform child = transform.Find("body_Layer_" + (i + 1).ToString("00"));
			LayerObject[i] = child.gameObject;
		}
	}

	public void LoadData () {
		TN_Item[] tempEquipped = new TN_Item[15];
		// SlotNum selects that slot's equipped array. Any value outside 1 to 8 leaves an empty
		// array, so only the base layers are drawn.
		if(SlotNum == 1) {
			tempEquipped = System_GameData.This().Equipped_Slot_01;
		}
		if(SlotNum == 2) {
			tempEquipped = System_GameData.This().Equipped_Slot_02;
		}
		if(SlotNum == 3) {
			tempEquipped = System_GameData.This().Equipped_Slot_03;
		}
		if(SlotNum == 4) {
			tempEquipped = System_GameData.This().Equipped_Slot_04;
		}
		if(SlotNum == 5) {
			tempEquipped = System_GameData.This().Equipped_Slot_05;
		}
		if(SlotNum == 6) {
			tempEquipped = System_GameData.This().Equipped_Slot_06;
		}
		if(SlotNum == 7) {
			tempEquipped = System_GameData.This().Equipped_Slot_07;
		}
		if(SlotNum == 8) {
			tempEquipped = System_GameData.This().Equipped_Slot_08;
		}

        // Every layer is reset to NullTex, then index 11 (body_Layer_12) gets the hair and index
        // 12 (body_Layer_13) the body. Failures are only logged.
        for (int i = 0; i < 15; i++) {
			try {
				LayerObject[i].GetComponent<UITexture>().mainTexture = NullTex; 
			}
			catch {
				Debug.Log("SlotNum : " + SlotNum.ToString() + "/" + i.ToString());
			}
			if(i== 11) {
				try {                
					LayerObject[i].GetComponent<UITexture>().mainTexture = HairTex;
				}
				catch {
					Debug.Log("SlotNum : " + SlotNum.ToString() + "/" + i.ToString());
				}
			}
		if(i== 12) {
				try {                
					LayerObject[i].GetComponent<UITexture>().mainTexture = BodyTex;
				}
				catch {
					Debug.Log("SlotNum : " + SlotNum.ToString() + "/" + i.ToString());
				}
			}
		}

		for(int i=0;i<15;i++) {
			TN_Item temp = tempEquipped[i];
			if(temp != null) {
                try
                {
                    // An item's layer number is one-based, so layer 6 draws on LayerObject[5]. Any
                    // failure here is ignored.
                    LayerObject[temp._layer_number - 1].GetComponent<UITexture>().mainTexture = Resources.Load(temp._item_texture_path) as Texture2D;
                }
                catch
                {

                }
				
			}
		}
	}
}
