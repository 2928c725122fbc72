/*
 * Plays the reward reveal popup for either an item or an amount of rubies. GetItem records the
 * type, fires the white flash on EffectFX, fills the icon or ruby texture and the labels, and then
 * starts one of two reveal coroutines by name. Both coroutines read the shared type field after
 * their waits: values below 20 take the item layout, and 20 or above take the ruby layout.
 * CloseGetItem stops both reveals and hides the board, button, backdrop, icons and name labels.
 */
using UnityEngine;
using System.Collections;

public class UIGetItemDirection : MonoBehaviour 
{

    static private UIGetItemDirection _instance = null;
    static public UIGetItemDirection Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("System_InventoryGrid == null");
            }
            return _instance;
        }
    }
    /// <summary>
    /// The first instance to wake stays in the static field, and later duplicates destroy their
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this ;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    public GameObject BackLight;
    public GameObject BackBoard;
    public GameObject Button_Ok;
    public GameObject EffectFX;
    public GameObject BoxEffect;
    public GameObject BlackBack;
    public GameObject GetItemIcon;

	//루비
    public GameObject GetItemRuby;
	public GameObject Label_Name_Obj;
	public GameObject Label_Item_Name;
	public GameObject GetRubyIcon;
	public GameObject Label_Ruby_Number;
	/// <summary>
	/// Set by each GetItem call and read by the running reveal after its waits. A second GetItem
	/// during a reveal can therefore switch that reveal's branch midway.
	/// </summary>
	public int type;
    /// <summary>
    /// mtype 0 reveals an item with the box animation, and 1 reveals it without. The values 21–23,
    /// 31–33 and 41–44 show a ruby texture and a fixed amount string. Any other value only stores
    /// the type. For example, 42 loads get_ruby02 and shows "250".
    /// </summary>
    public void GetItem(TN_Item temp,int mtype)
    {
        type = mtype;
        if (mtype == 0)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();
            // Resources.Load returns null when nothing exists at that path, which leaves the icon
            // without a texture.
            GetItemIcon.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(temp._item_icon_path);
            // The coroutine starts without stopping any earlier one, so a repeat call runs a
            // second reveal alongside the first.
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(false);
            Label_Item_Name.GetComponent<UILabel>().text = temp._item_name;

            

        }
        if (mtype == 1)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();
            GetItemIcon.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(temp._item_icon_path);
            StartCoroutine("GetItemDirction_Type_02");
            GetRubyIcon.SetActive(false);
            Label_Item_Name.GetComponent<UILabel>().text = temp._item_name;
        }
		
		 if (mtype == 21)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			// Ruby cases set GetItemRuby rather than GetItemIcon and leave the item name label as
			// it was.
			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby01");
            StartCoroutine("GetItemDirction_Type_01");
            
			// The icon and amount label are shown before the reveal finishes its opening steps.
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "10000";

            

        }
			 if (mtype == 22)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby02");
            StartCoroutine("GetItemDirction_Type_01");
            
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "80000";

            

        }
		 if (mtype == 23)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
            StartCoroutine("GetItemDirction_Type_01");
            
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "450000";

            

        }


				 // 31–33 use the same textures and amounts as 21–23.
				 if (mtype == 31)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby01");
            StartCoroutine("GetItemDirction_Type_01");
            
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "10000";

            

        }
			 if (mtype == 32)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby02");
            StartCoroutine("GetItemDirction_Type_01");
            
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "80000";

            

        }
		 if (mtype == 33)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
            StartCoroutine("GetItemDirction_Type_01");
            
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "450000";

            

        }



		// The 41–44 series uses smaller amounts, and 44 reuses the get_ruby03 texture that 43 also
		// uses.
		if (mtype == 41)
	    {
	        EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby01");
	        StartCoroutine("GetItemDirction_Type_01");
	        
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "20";
	
	        
	
	    }
		 if (mtype == 42)
	    {
	        EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby02");
	        StartCoroutine("GetItemDirction_Type_01");
	        
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "250";
	
	        
	
	    }
		 if (mtype == 43)
	    {
	        EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
	        StartCoroutine("GetItemDirction_Type_01");
	        
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "1000";
	
	        
	
	    }
		if (mtype == 44)
	    {
	        EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
	        StartCoroutine("GetItemDirction_Type_01");
	        
			GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "3800";
	
	        
	
	    }





    }
	
	 /// <summary>
	 /// The string overload handles only 31–33 and shows temp as the amount instead of a fixed
	 /// value. Unlike the item overload, it also hides Label_Name_Obj. Any other mtype only stores
	 /// the type.
	 /// </summary>
	 public void GetItem(string temp, int mtype)
    {
        type = mtype;
		
		
		if (mtype == 31)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby01");
            StartCoroutine("GetItemDirction_Type_01");
            
			GetRubyIcon.SetActive(true);
			Label_Name_Obj.SetActive(false);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = temp;

            

        }
			 if (mtype == 32)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby02");
            StartCoroutine("GetItemDirction_Type_01");
            
			GetRubyIcon.SetActive(true);
			Label_Name_Obj.SetActive(false);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = temp;

            

        }
		 if (mtype == 33)
        {
            EffectFX.GetComponent<FxEffect>().whiteEffectStart();

			GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
            StartCoroutine("GetItemDirction_Type_01");
            
			GetRubyIcon.SetActive(true);
			Label_Name_Obj.SetActive(false);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = temp;

            

        }
	
	}
	/// <summary>
	/// For items, the box animation runs for 1.8 s and then four 0.1 s waits follow, about 2.2 s in
	/// total. Rubies skip the box and finish in about 0.4 s.
	/// </summary>
	IEnumerator GetItemDirction_Type_01()
    {
        BlackBack.SetActive(true);
        if (type < 20)
        {
            BoxEffect.SetActive(true);
            // BoxEffect must carry a UISpriteDirection component.
            BoxEffect.GetComponent<UISpriteDirection>().SpriteStart();
            yield return new WaitForSeconds(1.8f);
            BoxEffect.SetActive(false);
        }
        BackBoard.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        // Each piece is switched on first and punched one wait later, which staggers the pieces as
        // they pop in.
        iTween.PunchScale(BackBoard, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
        Button_Ok.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        iTween.PunchScale(Button_Ok, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);

        if (type < 20)
        {
			
			Label_Name_Obj.SetActive(true);
			Label_Item_Name.SetActive(true);
			GetItemRuby.SetActive(false);
			GetRubyIcon.SetActive(false);
			
			GetItemIcon.SetActive(true);
            
        }
		else{
		
			
			// The ruby layout leaves Label_Name_Obj as it is, so the string overload hides that
			// label itself beforehand.
			GetItemRuby.SetActive(true);
			GetRubyIcon.SetActive(true);
            GetItemIcon.SetActive(false);
		}
        yield return new WaitForSeconds(0.1f);
        // Both icons are punched whichever branch ran. Only the one switched on is visible.
        iTween.PunchScale(GetItemIcon, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		iTween.PunchScale(GetItemRuby, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
        BackLight.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        iTween.PunchScale(BackLight, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);


    
    }
    /// <summary>
    /// Here the board appears at once and the OK button comes last with no wait. Only mtype 1
    /// starts this reveal, so it takes the item branch unless type changes mid-run.
    /// </summary>
    IEnumerator GetItemDirction_Type_02()
    {

        BlackBack.SetActive(true);
        BackBoard.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        iTween.PunchScale(BackBoard, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);

        if (type < 20)
        {
            Label_Name_Obj.SetActive(true);
			Label_Item_Name.SetActive(true);
			GetItemRuby.SetActive(false);
			GetRubyIcon.SetActive(false);
			
			GetItemIcon.SetActive(true);
        }

		else{
		
			
			GetItemRuby.SetActive(true);
			GetRubyIcon.SetActive(true);
            GetItemIcon.SetActive(false);
		}
        yield return new WaitForSeconds(0.1f);
        iTween.PunchScale(GetItemIcon, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		iTween.PunchScale(GetItemRuby, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
        BackLight.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        iTween.PunchScale(BackLight, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);

        Button_Ok.SetActive(true);
        iTween.PunchScale(Button_Ok, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);


    
    }
    /// <summary>
    /// Stopping first keeps a pending step of either reveal from switching a piece back on after it
    /// has been hidden.
    /// </summary>
    public void CloseGetItem()
    {
        StopCoroutine("GetItemDirction_Type_01");
        StopCoroutine("GetItemDirction_Type_02");

        BackLight.SetActive(false);
        BackBoard.SetActive(false);
        Button_Ok.SetActive(false);
        GetItemIcon.SetActive(false);
        BlackBack.SetActive(false);

        Label_Name_Obj.SetActive(false);
		Label_Item_Name.SetActive(false);
        GetRubyIcon.SetActive(false);
        GetItemRuby.SetActive(false);
    }
}
