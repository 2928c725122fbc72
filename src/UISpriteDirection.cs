using UnityEngine;

/// <summary>
/// Box-opening frames on the reward pop-up.
/// </summary>
public class UISpriteDirection : System_Sprite_UI {

	public void SpriteStart() {
		_flagAni = true;
	}
}
