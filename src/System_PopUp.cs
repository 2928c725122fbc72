using UnityEngine;

/// <summary>
/// Singleton pop-up panels. Accept closes the panel and sends the object that opened it the
/// confirmed action; cancel only closes. The loading message closes by itself.
/// </summary>
public class System_PopUp : MonoBehaviour {

	public enum POPUPTYPE {
		NOT_ENOUGH_RUBY,
		REFRESH_ITEM,
		BUY_ITEM_ASK,
		ConfirmMessage,
		LoadingMessage,
	}

	public static System_PopUp Instance
	{
		get
		{
			if (_instance == null) Debug.LogError("System_PopUp == null");

			return _instance;
		}
	}

	private static System_PopUp _instance = null;

	private void Awake() {
		if (_instance == null) {
			_instance = this;
		}
		else if (_instance != this) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// One panel per POPUPTYPE, in its order.
	/// </summary>
	public GameObject[] PopupPanel = new GameObject[5];

	public POPUPTYPE _popupType;
	public GameObject _target;

	public void OpenPopup(POPUPTYPE type) {
		OpenPopup(type, null);
	}

	public void OpenPopup(POPUPTYPE type, GameObject target) {
		_popupType = type;
		_target = target;
		PopupPanel[(int)type].SetActive(true);

		if (type == POPUPTYPE.LoadingMessage) {
			Invoke("LoadingClose", 1.0f);
		}
	}

	public void Button_Accept() {
		PopupPanel[(int)_popupType].SetActive(false);

		if (_target == null) {
			return;
		}
		if (_popupType == POPUPTYPE.BUY_ITEM_ASK) {
			_target.SendMessage("Buy_Accept");
		}
		if (_popupType == POPUPTYPE.REFRESH_ITEM) {
			_target.SendMessage("Ruby_Reseticon");
		}
		if (_popupType == POPUPTYPE.ConfirmMessage) {
			_target.SendMessage("SaveDataDeleteAccept");
		}
	}

	public void Button_Cancel() {
		PopupPanel[(int)_popupType].SetActive(false);
	}

	private void LoadingClose() {
		PopupPanel[(int)POPUPTYPE.LoadingMessage].SetActive(false);
	}
}
