/*
 * Runs the title-screen intro. Touches are ignored for the first 2.5 s. After that, the first
 * OnButtonStart enables the character's UITitleDirction component and waits 3 s. It then fades the
 * black cover in over ten 0.1 s steps, hides the title pieces, and fades the cover back out before
 * switching it off.
 */
using UnityEngine;
using System.Collections;

public class UIIntroDirction : MonoBehaviour {

    public GameObject UITile;
    public GameObject UITitleMain;
    public GameObject UIBlack;
    public GameObject UICharacter;
    public bool TitleTouch;

    public bool Titleflag;
    public float Blackaplha;
    public float TileDeal;

	// Use this for initialization
	void Start () 
    {
        UIBlack.GetComponent<UITexture>().alpha = Blackaplha;
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        TileDeal += Time.deltaTime;

        // Clamping keeps TileDeal at 2.5 so it stops growing once touches are allowed.
        if (TileDeal >= 2.5f)
        {
            TitleTouch = true;
            TileDeal = 2.5f;
        }
	}

    public void OnButtonStart()
    {
        // Titleflag stays true afterwards, so the intro runs only once per component.
        if (Titleflag == false &&TitleTouch == true)
        {
            Titleflag = true;

            StartCoroutine("TitleDirctionEffect");
        }
        
    }

    IEnumerator TitleDirctionEffect()
    {

        UICharacter.GetComponent<UITitleDirction>().enabled = true;

        yield return new WaitForSeconds(3.0f);

        for (int i = 0; i < 10; i++)
        {
            // i / 10.0 runs from 0.0 to 0.9. The loop never reaches full black itself, so full
            // alpha is set after the title pieces are hidden.
            Blackaplha = i / 10.0f;
            UIBlack.GetComponent<UITexture>().alpha = Blackaplha;
            yield return new WaitForSeconds(0.1f);
        }
        UITile.SetActive(false);
        UITitleMain.SetActive(false);
        UICharacter.SetActive(false);
        UIBlack.GetComponent<UITexture>().alpha = 1.0f;
        
        yield return new WaitForSeconds(0.1f);

        UIBlack.GetComponent<UITexture>().alpha = 1.0f;
        for (int i = 0; i < 10; i++)
        {
            // The fade-out goes from 1.0 down to 0.1 and then hands over to deactivating the
            // cover.
            Blackaplha = 1.0f-i / 10.0f;
            UIBlack.GetComponent<UITexture>().alpha = Blackaplha;
            yield return new WaitForSeconds(0.1f);
        }
        UIBlack.SetActive(false);

    }
}
