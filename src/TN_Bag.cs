/*
 * One inventory grid cell: its icon, amount label, the item it shows and its selection marker.
 */
using UnityEngine;

public class TN_Bag : MonoBehaviour {
	
	public UITexture _IconTexture;
	public UILabel _IconAmount;
	public TN_Item _Item;
	public GameObject Selected;

	public void SelectedOn() {
		Selected.SetActive(true);
	}
	public void SelectedOff() {
		Selected.SetActive(false);
	}
}
