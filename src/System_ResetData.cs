using UnityEngine;

public class System_ResetData : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Deletes every PlayerPrefs key each time this is enabled. Values already loaded into the
    /// singletons stay in memory.
    /// </summary>
    void OnEnable()
    {
        PlayerPrefs.DeleteAll();
    }
}
