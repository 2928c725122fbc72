/*
 * Switches the top-bar title between four screens or hides it. NONE turns off every title object
 * and clears both texts. Each other case turns on the shared title, the subtitle and its backing,
 * plus one screen icon. It punches their scale and fills both labels from fixed rows of sheet 0 in
 * the font table. The screen cases only turn objects on, so the previous screen's icon stays
 * visible unless NONE is applied between two screens.
 */
using UnityEngine;

public class System_TitleFont : MonoBehaviour
{

    public string _title_text;
    public string _subtitle_text;
    public GameObject _Title;
    public GameObject _SubTitle;
    public GameObject _SubTitle_back;

    public GameObject _Title_RubyShop;
    public GameObject _Title_Jobs;
    public GameObject _Title_Gallery;
    public GameObject _Title_Market;

    /// <summary>
    /// Byte-backed values 0 to 4 in declaration order. ITEMCHANGE is the case that shows the
    /// _Title_Market icon.
    /// </summary>
    public enum TITLESTATE : byte
    {
        NONE = 0,

        //상단바 타이틀
        RUBY_SHOP ,
        ITEMCHANGE ,
        JOB,
        GALLERY,
    };

    static private System_TitleFont _instance = null;
    static public System_TitleFont Instance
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
    /// The first instance to wake is kept, and later duplicates destroy their GameObject. Any
    /// caller of Instance before Awake gets null after an error log.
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

    /// <summary>
    /// The cases are separate if blocks rather than else-if, but mCase holds one value, so exactly
    /// one block runs. An undefined byte value runs none.
    /// </summary>
    public void ChangeTitle(TITLESTATE mCase)
    {
        if (mCase == TITLESTATE.NONE)
        {
            _title_text = string.Empty;
            _subtitle_text = string.Empty;

            _Title.SetActive(false);
            _SubTitle.SetActive(false);

            _SubTitle_back.SetActive(false);
            _Title_RubyShop.SetActive(false);
            _Title_Jobs.SetActive(false);
            _Title_Gallery.SetActive(false);

            _Title_Market.SetActive(false);

            // The labels are emptied here. Every screen case writes its own text again before
            // showing them.
            _Title.GetComponent<UILabel>().text = _title_text;
            _SubTitle.GetComponent<UILabel>().text = _subtitle_text;
        }


        if (mCase == TITLESTATE.RUBY_SHOP)
        {
            _Title_RubyShop.SetActive(true);

            _Title.SetActive(true);
	        // PunchScale with amount 1 makes the object bounce in scale and settle back. The
	        // subtitle's 0.7 s punch outlasts the title's 0.5 s one, so the subtitle settles last.
	        iTween.PunchScale(_Title,new Vector3(1.0f,1.0f,1.0f),0.5f);

            _SubTitle.SetActive(true);
            _SubTitle_back.SetActive(true);

            iTween.PunchScale(_SubTitle, new Vector3(1.0f, 1.0f, 1.0f), 0.7f);

            // The list index is zero-based. Row 5 here is the entry that System_UIFont reaches
            // with Font_id 6. The other screens read rows 22/23, 20/21 and 24/25.
            _title_text = System_ExcelData.This().data_Font_Data.sheets[0].list[5].text;
            _subtitle_text = System_ExcelData.This().data_Font_Data.sheets[0].list[6].text;
            _Title.GetComponent<UILabel>().text = _title_text;
            _SubTitle.GetComponent<UILabel>().text = _subtitle_text;


        }

        if (mCase == TITLESTATE.ITEMCHANGE)
        {
            _Title_Market.SetActive(true);
            _Title.SetActive(true);
            iTween.PunchScale(_Title, new Vector3(1.0f, 1.0f, 1.0f), 0.5f);

            _SubTitle.SetActive(true);
            _SubTitle_back.SetActive(true);

            iTween.PunchScale(_SubTitle, new Vector3(1.0f, 1.0f, 1.0f), 0.7f);

            _title_text = System_ExcelData.This().data_Font_Data.sheets[0].list[22].text;
            _subtitle_text = System_ExcelData.This().data_Font_Data.sheets[0].list[23].text;
            _Title.GetComponent<UILabel>().text = _title_text;
            _SubTitle.GetComponent<UILabel>().text = _subtitle_text;

        }
        if (mCase == TITLESTATE.JOB)
        {
            _Title_Jobs.SetActive(true);
            _Title.SetActive(true);
            iTween.PunchScale(_Title, new Vector3(1.0f, 1.0f, 1.0f), 0.5f);

            _SubTitle.SetActive(true);
            _SubTitle_back.SetActive(true);

            iTween.PunchScale(_SubTitle, new Vector3(1.0f, 1.0f, 1.0f), 0.7f);

            _title_text = System_ExcelData.This().data_Font_Data.sheets[0].list[20].text;
            _subtitle_text = System_ExcelData.This().data_Font_Data.sheets[0].list[21].text;
            _Title.GetComponent<UILabel>().text = _title_text;
            _SubTitle.GetComponent<UILabel>().text = _subtitle_text;

        }
        if (mCase == TITLESTATE.GALLERY)
        {
            _Title_Gallery.SetActive(true);
            _Title.SetActive(true);
            iTween.PunchScale(_Title, new Vector3(1.0f, 1.0f, 1.0f), 0.5f);

            _SubTitle.SetActive(true);
            _SubTitle_back.SetActive(true);

            iTween.PunchScale(_SubTitle, new Vector3(1.0f, 1.0f, 1.0f), 0.7f);

            _title_text = System_ExcelData.This().data_Font_Data.sheets[0].list[24].text;
            _subtitle_text = System_ExcelData.This().data_Font_Data.sheets[0].list[25].text;
            _Title.GetComponent<UILabel>().text = _title_text;
            _SubTitle.GetComponent<UILabel>().text = _subtitle_text;
            
        }
    }
}
