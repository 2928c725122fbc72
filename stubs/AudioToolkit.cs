// Stand-in for the audio toolkit. Audio is a device and is not rebuilt: the controller logs the
// playlist that it would play.
using System.Linq;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    /// <summary>The scene's instance, found even before its Awake has run.</summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = GameObject.all.SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
            return _instance;
        }
    }
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public bool loopPlaylist;

    public static void PlayMusicPlaylist(string playlistName)
    {
        Debug.Log("AudioController: playing playlist " + playlistName + (Instance.loopPlaylist ? " (loop)" : ""));
    }
}
