/*
 * Scrolls a UITexture's UV rectangle every frame so its image appears to flow. The offset grows by
 * deltaTime × Speed × direction on each axis.
 */
using UnityEngine;

public class UIFlowDircetion : MonoBehaviour {

    public UITexture myTexture;
    public Rect rect;

    public float Speed;
    public int offect_x = 1;
    public int Offect_y = 1;

	// Use this for initialization
	void Start () 
    {
        myTexture = this.gameObject.GetComponent<UITexture>();
        rect.x = 0;
        rect.y = 0;
        rect.width = 1.0f;
        rect.height = 1.0f;
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        rect.x += Time.deltaTime * Speed * offect_x;
        rect.y += Time.deltaTime * Speed * Offect_y;

        // Subtracting 1 instead of resetting to 0 keeps the overshoot. For example, x at 1.03
        // becomes 0.03, so the motion stays smooth.
        if (rect.x >= 1)
        {
            rect.x--;
        }
         if (rect.y >= 1)
        { 
             rect.y--;
        }

         myTexture.uvRect = rect;


	
	}
}
