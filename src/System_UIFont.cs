/*
 * Fills this object's UILabel once at Start with the font-table text for Font_id. Font_id counts
 * from 1, so Font_id 1 reads list index 0.
 */
using UnityEngine;

public class System_UIFont : MonoBehaviour {

    public int Font_id;
    public string myText;

	// Use this for initialization
	void Start () {

        myText = System_ExcelData.This().data_Font_Data.sheets[0].list[Font_id - 1].text;
        this.gameObject.GetComponent<UILabel>().text = myText;
	
	}
	
	
}
