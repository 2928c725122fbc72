using UnityEngine;

/// <summary>
/// Pushes the current frame into the NGUI texture every frame while _flagAni is set.
/// </summary>
public class System_Sprite_UI : System_Sprite {

    public UITexture _myTexture;

	// Update is called once per frame
	void Update () 
    {
        if (_flagAni == true)
        {
            _myTexture.mainTexture = Do_Animation();
        }
	
	}
}
