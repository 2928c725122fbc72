using UnityEngine;

public class UIEVENT_HANDLER : MonoBehaviour
{
    static UIEVENT_HANDLER _instance = null;

    public static UIEVENT_HANDLER Instance
    {
        get
        {
            // Before any Awake has run, this logs an error and still returns null.
            if ( _instance == null )
            {
                Debug.LogError ( "UIEVENT_HANDLER == null" );
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Every instance subscribes, including a duplicate that is then destroyed below; OnDestroy
        // takes the handler off again.
        POPUP_HANDLER.OnClick += new POPUP_HANDLER.OnClickEvent ( OnClick );

        if ( _instance == null )
        {
            _instance = this;
        }
        else if ( _instance != this )
        {
            Destroy ( this.gameObject );
        }
    }

    void OnDestroy()
    {
        POPUP_HANDLER.OnClick -= new POPUP_HANDLER.OnClickEvent ( OnClick );
    }

    // OnClick event 관련하여 사용
    void OnClick ( GameObject g , string Message )
    {
        // Logs the object name followed directly by the message, with no separator.
        Debug.Log ( g.name + Message );
    }
}
