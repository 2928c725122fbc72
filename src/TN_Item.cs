/*
 * Item record filled from the item info sheet, with its stack count kept separately.
 */
using UnityEngine;

public class TN_Item {

	/// <summary>
	/// The numeric values also index the equipped arrays, so they are set explicitly: GLASSES is 7,
	/// ETC 10, BACKGROUND 11 and BODY 13.
	/// </summary>
	public enum ITEM_TYPE {
		NONE = 0,
		HAT,            // 모자 1
		HAIR,           // 머리 2
		SHOES,          // 신발 3
		STOCKING,       // 스타킹 4
		PANTS	,       // 하의 5
		TOP,            // 상의 6
		GLASSES,        // 안경 7
        ETC = 10,       // 기타
		BACKGROUND,     // 배경  
		BODY = 13
	}

    // Public ========
    public int _item_number;
    public int _layer_number;

    public int _item_mount;
    public int _item_value;

	public ITEM_TYPE _item_type;

    public string _item_texture_path;
    public string _item_icon_path;

    public string _item_name;
	

    // Public Method ========
	public void Set_Item_Info(int id) {

		// Id 0 leaves the fields untouched. Otherwise the row at id - 1 of the first sheet is
		// copied and the stack count is reset to 0.
		if(id != 0) {
			Entity_Item_Info.Param eip = System_ExcelData.This().data_Item_info.sheets[0].list[id - 1];
			this._item_number = eip.id;
			this._layer_number = eip.layer;
			this._item_mount = 0;
			this._item_value = eip.item_value;
			this._item_type = (ITEM_TYPE)eip.item_type;
			this._item_texture_path = eip.texture_path;
			this._item_icon_path = eip.icon_path;
			this._item_name = eip.item_name;
		}
	}

    /// <summary>
    /// Adds count to the stack, so a negative count lowers it.
    /// </summary>
    public void Set_Item_mount(int count)
    {
        _item_mount += count;
    }
}
