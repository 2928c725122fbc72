using UnityEngine;

/// <summary>
/// Title character's move on the intro screen, played each time it is enabled.
/// </summary>
public class UITitleDirction : MonoBehaviour {

	void OnEnable () {
		iTween.PunchScale(gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
	}
}
