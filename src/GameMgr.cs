/*
 * Keeps one persistent manager that caps the frame rate at 60 and fits every camera to a 480 by
 * 800 design aspect. Awake and each later scene load call UpdateResolution, which compares screen
 * scale per axis, squeezes each camera's viewport into a centred band and instantiates two
 * m_objBackScissor copies to cover the margins.
 */
using UnityEngine;

public class GameMgr : MonoBehaviour {

    public static GameMgr self = null;
    /// <summary>
    /// Prefab that must carry a Camera component, because each resize pass copies it twice and sets
    /// the copy's Camera rect.
    /// </summary>
    public GameObject m_objBackScissor;

    void Awake ()
    {
        // Any later instance removes its component and object, so self keeps the first manager and
        // only that one persists across scenes.
        if ( self ) {
            Destroy ( this );
            Destroy ( gameObject );
            return;
        }
        self = this;
        DontDestroyOnLoad ( gameObject );

        Application.targetFrameRate = 60;

        UpdateResolution ();
    }

    /// <summary>
    /// Runs only on the kept instance; each load rescales the rects of the cameras present then and
    /// adds two more bars.
    /// </summary>
    void OnLevelWasLoaded ( int level )
    {
        if ( self == this )
        {
            UpdateResolution ();
        }
    }

    void UpdateResolution ()
    {
        Camera [] tCams = Camera.allCameras;

        float ratioW = Screen.width / 480.0f;
        float ratioH = Screen.height / 800.0f;

        if ( ratioW > ratioH )
        {
            float padding = ( ratioW - ratioH ) * 0.5f;
            // Dividing by ratioW turns the margin into a viewport fraction; (Screen.width *
            // padding) / Screen.width below reduces to padding.
            padding = padding / ratioW;

            foreach ( Camera i_cam in tCams )
            {
                i_cam.rect = new Rect (
                    ( Screen.width * padding ) / Screen.width + i_cam.rect.x * ( 1 - 2 * padding ),
                    i_cam.rect.y,
                    i_cam.rect.width * ( 1 - 2 * padding ),
                    i_cam.rect.height
                    );
            }
            GameObject tObj = Instantiate ( m_objBackScissor );
            tObj.GetComponent<Camera> ().rect = new Rect ( 0, 0, ( Screen.width * padding ) / Screen.width, 1 );
            GameObject tObj2 = Instantiate ( m_objBackScissor );
            tObj2.GetComponent<Camera> ().rect = new Rect ( ( Screen.width - Screen.width * padding ) / Screen.width, 0, ( Screen.width * padding ) / Screen.width, 1 );
        }
        else if ( ratioW < ratioH )
        {
            // Example: a 1080x1920 screen gives ratioW 2.25 and ratioH 2.4, so padding = 0.075 /
            // 2.4 = 0.03125, and cameras span y 0.03125 to 0.96875, leaving 1800 by 1080 pixels in
            // the 800:480 shape.
            float padding = ( ratioH - ratioW ) * 0.5f;
            padding = padding / ratioH;

            foreach ( Camera i_cam in tCams )
            {
                i_cam.rect = new Rect (
                    i_cam.rect.x,
                    ( Screen.height * padding ) / Screen.height + i_cam.rect.y * ( 1 - 2 * padding ),
                    i_cam.rect.width,
                    i_cam.rect.height * ( 1 - 2 * padding )
                    );
            }
            GameObject tObj = Instantiate ( m_objBackScissor );
            tObj.GetComponent<Camera> ().rect = new Rect ( 0, 0, 1, ( Screen.height * padding ) / Screen.height );
            GameObject tObj2 = Instantiate ( m_objBackScissor );
            tObj2.GetComponent<Camera> ().rect = new Rect ( 0, ( Screen.height - Screen.height * padding ) / Screen.height, 1, ( Screen.height * padding ) / Screen.height );
        }
        else
        {
            //디자인 비율과 일치
        }
    }



}
