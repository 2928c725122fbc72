/*
 * Relays popup button presses: accepting raises the static OnClick event with this popup object
 * and its _message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Xml.Serialization;

public class POPUP_HANDLER : MonoBehaviour
{
    public string _message;
    public enum POPUPMESSAGETYPE
    {
        BASIC = 0
    }

    public static event OnClickEvent OnClick;
    public delegate void OnClickEvent ( GameObject g , string Message );

    public void Button_Accept ()
    {
        // Throws if no handler is subscribed to OnClick.
        OnClick ( gameObject , _message );
    }

    public void Button_Cencel ()
    {
    }
}
