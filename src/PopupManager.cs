/*
 * Holds a single PopupManager in a static Instance, along with inspector references to one popup
 * object and its accept and cancel labels.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour 
{

    static private PopupManager _instance = null;
    static public PopupManager Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("PopupManager == null");
            }
            return _instance;
        }
    }
    /// <summary>
    /// The first copy to wake claims the instance. Any later copy destroys its whole GameObject,
    /// not only the component. Until then, Instance logs an error and returns null.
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
    public GameObject PopupType_01;
    public UILabel Accept_Label;
    public UILabel Canel_Label;

    
    private void OpenPopup(GameObject _gameObject, int Type)
    {

       
       
    }
  
	
}
