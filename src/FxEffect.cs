/*
 * Fades UI textures out as short visual effects: one white flash and four numbered job effects.
 * Each fade coroutine turns its object on, sets the object's UITexture alpha to 1, lowers it in
 * ten steps of 0.1 and then turns the object off. Fades are started and stopped by coroutine name,
 * so starting one again cancels the run in progress before it restarts. The white flash keeps its
 * current alpha in the public whiteEffectFxAlpha. JobEffectClose turns off all four job objects at
 * once but does not stop their coroutines.
 */
using UnityEngine;
using System.Collections;

public class FxEffect : MonoBehaviour 
{



    /// <summary>
    /// Every effect object here needs a UITexture, because each fade looks the component up on
    /// every step.
    /// </summary>
    public GameObject whiteEffectFx;
	public GameObject Job_01Fx;
	public GameObject Job_02Fx;
	public GameObject Job_03Fx;
	public GameObject Job_04Fx;

    /// <summary>
    /// The value set in the inspector is overwritten with 1 whenever the white fade starts. During
    /// the fade it holds the current step.
    /// </summary>
    public float whiteEffectFxAlpha;

   

    public void whiteEffectStart()
    {
        // Started by name so a repeat call stops the running fade and starts it again.
        StopCoroutine("whiteEffectFxCoroutine");
        StartCoroutine("whiteEffectFxCoroutine");
        
    }
	
	//스킬OFF
	public void JobEffectClose(){
		Job_01Fx.SetActive(false);
		Job_02Fx.SetActive(false);
		Job_03Fx.SetActive(false);
		Job_04Fx.SetActive(false);
	}
	
	/// <summary>
	/// Only 1 to 4 do anything; other values are ignored. Each number restarts only its own
	/// coroutine, so fades of different jobs can run at the same time.
	/// </summary>
	public void JobEffectStart(int num){
		if(num == 1){
			StopCoroutine("JobEffectFxCoroutine1");
        	// The string overload passes the GameObject as the coroutine's single argument.
        	// Starting by name is what lets StopCoroutine with the same name cancel it.
        	StartCoroutine("JobEffectFxCoroutine1",Job_01Fx);
		}
		if(num == 2){
			StopCoroutine("JobEffectFxCoroutine2");
        	StartCoroutine("JobEffectFxCoroutine2",Job_02Fx);
		}
		if(num == 3){
			StopCoroutine("JobEffectFxCoroutine3");
        	StartCoroutine("JobEffectFxCoroutine3",Job_03Fx);
		}
		if(num == 4){
			StopCoroutine("JobEffectFxCoroutine4");
        	StartCoroutine("JobEffectFxCoroutine4",Job_04Fx);
		}
	}
	

	
	/// <summary>
	/// Each wait is 0.001 s, which is shorter than a frame at usual frame rates. Each step
	/// therefore lasts about one frame, and the whole fade takes about eleven frames.
	/// </summary>
	IEnumerator JobEffectFxCoroutine1(GameObject temp)
    {
		temp.SetActive(true);
        float EffectFxAlpha = 1.0f;
        temp.GetComponent<UITexture>().alpha = EffectFxAlpha;
        yield return new WaitForSeconds(0.001f);
        for (int i = 0; i < 10; i++)
        {
            // Repeatedly subtracting 0.1 from a float gives 0.9, 0.8 and so on, ending near 0 but
            // not exactly 0. Deactivating afterwards hides the object anyway.
            EffectFxAlpha -= 0.1f;
            temp.GetComponent<UITexture>().alpha = EffectFxAlpha;
            yield return new WaitForSeconds(0.001f);
        }

        temp.SetActive(false);


    
    }
	
	IEnumerator JobEffectFxCoroutine2(GameObject temp)
    {
		temp.SetActive(true);
        float EffectFxAlpha = 1.0f;
        temp.GetComponent<UITexture>().alpha = EffectFxAlpha;
        yield return new WaitForSeconds(0.001f);
        for (int i = 0; i < 10; i++)
        {
            EffectFxAlpha -= 0.1f;
            temp.GetComponent<UITexture>().alpha = EffectFxAlpha;
            yield return new WaitForSeconds(0.001f);
        }

        temp.SetActive(false);


    
    }
	
	IEnumerator JobEffectFxCoroutine3(GameObject temp)
    {
		temp.SetActive(true);
        float EffectFxAlpha = 1.0f;
        temp.GetComponent<UITexture>().alpha = EffectFxAlpha;
        yield return new WaitForSeconds(0.001f);
        for (int i = 0; i < 10; i++)
        {
            EffectFxAlpha -= 0.1f;
            temp.GetComponent<UITexture>().alpha = EffectFxAlpha;
            yield return new WaitForSeconds(0.001f);
        }

        temp.SetActive(false);


    
    }
	
	IEnumerator JobEffectFxCoroutine4(GameObject temp)
    {
		temp.SetActive(true);
        float EffectFxAlpha = 1.0f;
        temp.GetComponent<UITexture>().alpha = EffectFxAlpha;
        yield return new WaitForSeconds(0.001f);
        for (int i = 0; i < 10; i++)
        {
            EffectFxAlpha -= 0.1f;
            temp.GetComponent<UITexture>().alpha = EffectFxAlpha;
            yield return new WaitForSeconds(0.001f);
        }

        temp.SetActive(false);


    
    }

    
    /// <summary>
    /// There are eleven waits of 0.1 s, so the flash stays visible for about 1.1 s before it is
    /// hidden.
    /// </summary>
    IEnumerator whiteEffectFxCoroutine()
    {
        whiteEffectFx.SetActive(true);
        whiteEffectFxAlpha = 1.0f;
        whiteEffectFx.GetComponent<UITexture>().alpha = whiteEffectFxAlpha; 
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < 10; i++)
        {
            whiteEffectFxAlpha -= 0.1f;
           whiteEffectFx.GetComponent<UITexture>().alpha = whiteEffectFxAlpha; 
            yield return new WaitForSeconds(0.1f);
        }

        whiteEffectFx.SetActive(false);


    
    }
}
