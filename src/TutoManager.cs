/*
 * Runs a tutorial as a numbered state machine over four pages of panels. TutoNextTurn increments
 * TutoState, and TutoDo shows that step's panel with a scale punch. Steps 4, 8 and 11 hide the
 * current page and jump straight to the next page's first panel within the same call. Step 13
 * hides the last panel and the backdrop and resets the state to 0, so the next TutoNextTurn begins
 * again at step 1.
 */
using UnityEngine;


public class TutoManager : MonoBehaviour 
{
    static private TutoManager _instance = null;
    static public TutoManager Instance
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
    /// Keeps the first instance in the static field and destroys the GameObjects of later
    /// duplicates.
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

    public GameObject back;
    public GameObject Tuto_01_01;
    public GameObject Tuto_01_02;
    public GameObject Tuto_01_03;

    public GameObject Tuto_02_01;
    public GameObject Tuto_02_02;
    public GameObject Tuto_02_03;

    public GameObject Tuto_03_01;
    public GameObject Tuto_03_02;

    public GameObject Tuto_04_01;

    /// <summary>
    /// 0 means idle. TutoDo does nothing for 0 or for values above 13.
    /// </summary>
    public int TutoState;

    public void TutoNextTurn()
    {
        TutoState++;
        TutoDo();
    }

    /// <summary>
    /// The checks are sequential ifs, so a state rewritten inside one block is picked up by a later
    /// block in the same call. For example, going from 3 to 4 hides the page-one panels, sets the
    /// state to 5, and then the step-5 block shows Tuto_02_01 at once.
    /// </summary>
    public void TutoDo()
    {
        if (TutoState == 1)
        {
            // The backdrop is switched on only at step 1 and switched off only at step 13. It
            // stays up across all the pages.
            back.SetActive(true);
            Tuto_01_01.SetActive(true);
            iTween.PunchScale(Tuto_01_01, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }
        if (TutoState == 2)
        {
            Tuto_01_02.SetActive(true);
            iTween.PunchScale(Tuto_01_02, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }
        if (TutoState == 3)
        {
            Tuto_01_03.SetActive(true);
            iTween.PunchScale(Tuto_01_03, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }
        if (TutoState == 4)
        {
            Tuto_01_01.SetActive(false);
            Tuto_01_02.SetActive(false);
            Tuto_01_03.SetActive(false);
            // States 4, 8 and 11 never persist after TutoDo returns, because each is immediately
            // advanced to the first step of the next page.
            TutoState = 5;
        
        }
        if (TutoState == 5)
        {
            Tuto_02_01.SetActive(true);
            iTween.PunchScale(Tuto_02_01, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }
        if (TutoState == 6)
        {
            Tuto_02_02.SetActive(true);
            iTween.PunchScale(Tuto_02_02, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }
        if (TutoState == 7)
        {
            Tuto_02_03.SetActive(true);
            iTween.PunchScale(Tuto_02_03, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }
        if (TutoState == 8)
        {
            Tuto_02_01.SetActive(false);
            Tuto_02_02.SetActive(false);
            Tuto_02_03.SetActive(false);
            TutoState = 9;

        }

        if (TutoState == 9)
        {
            Tuto_03_01.SetActive(true);
            iTween.PunchScale(Tuto_03_01, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }
        if (TutoState == 10)
        {
            Tuto_03_02.SetActive(true);
            iTween.PunchScale(Tuto_03_02, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }
        if (TutoState == 11)
        {
            Tuto_03_01.SetActive(false);
            Tuto_03_02.SetActive(false);
            TutoState = 12;
        }

        if (TutoState == 12)
        {
            Tuto_04_01.SetActive(true);
            iTween.PunchScale(Tuto_04_01, new Vector3(1.1f, 1.1f, 1.1f), 1.0f);
        }

        // After this reset to 0, further calls count up from 1 again. A TutoState set above 13
        // from outside matches no block and shows nothing.
        if (TutoState == 13)
        {
            Tuto_04_01.SetActive(false);

            back.SetActive(false);
            TutoState = 0;
        }
    }

   
}
