using UnityEngine;

/// <summary>
/// The dressed character on the main screen, drawn over 15 texture layers from
/// System_GameData.Equipped; the current outfit is kept in Slot_00.
/// </summary>
public class LayerControl : MonoBehaviour {

	public Texture2D NullTex;
	public Texture2D BodyTex;
	public Texture2D HairTex;

	public GameObject[] LayerObject = new GameObject[15];

	void Start () {
		System_GameData.This().System_Data_Load();
		System_GameData.This().Equipped_Slot_00.CopyTo(System_GameData.This().Equipped, 0);
		DrawLayer();
	}

	public void LayerEquipCloth(TN_Item item) {
		System_GameData.This().Equipped[(int)item._item_type] = item;
		DrawLayer();
		System_GameData.This().System_Data_Save();
	}

	public void DressOff(TN_Item.ITEM_TYPE type) {
		System_GameData.This().Equipped[(int)type] = null;
		DrawLayer();
		System_GameData.This().System_Data_Save();
	}

	/// <summary>
	/// slotNum 1 to 8: that slot's saved outfit becomes the equipped one.
	/// </summary>
	public void LoadSaveData(int slotNum) {
		TN_Item[][] slots = {
			System_GameData.This().Equipped_Slot_01, System_GameData.This().Equipped_Slot_02,
			System_GameData.This().Equipped_Slot_03, System_GameData.This().Equipped_Slot_04,
			System_GameData.This().Equipped_Slot_05, System_GameData.This().Equipped_Slot_06,
			System_GameData.This().Equipped_Slot_07, System_GameData.This().Equipped_Slot_08
		};
		System_GameData.This().System_Data_Load(slotNum);
		slots[slotNum - 1].CopyTo(System_GameData.This().Equipped, 0);
		DrawLayer();
	}

	// 빈 텍스처로 초기화 후 머리(11), 몸(12) 기본, 장착 아이템은 _layer_number - 1 에 그림
	private void DrawLayer() {
		for (int i = 0; i < 15; i++) {
			LayerObject[i].GetComponent<UITexture>().mainTexture = NullTex;
		}
		LayerObject[11].GetComponent<UITexture>().mainTexture = HairTex;
		LayerObject[12].GetComponent<UITexture>().mainTexture = BodyTex;

		foreach (TN_Item temp in System_GameData.This().Equipped) {
			// 아이템 번호 0 은 장착 없음
			if (temp != null && temp._item_number != 0) {
				LayerObject[temp._layer_number - 1].GetComponent<UITexture>().mainTexture = Resources.Load(temp._item_texture_path) as Texture2D;
			}
		}
	}
}
