// Stand-in for the iTween tweening plug-in: PunchScale alone, which really punches the object's
// localScale over the time given and leaves it as it was.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 start;
    Vector3 amount;
    float time;
    float elapsed;

    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
            tween.start = target.transform.localScale;
        }
        tween.amount = amount;
        tween.time = time;
        tween.elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= time)
        {
            transform.localScale = start;
            Destroy(this);
            return;
        }
        // A shake that swings twice and dies away over the time.
        float t = elapsed / time;
        transform.localScale = start + amount * ((float)Math.Sin(t * Math.PI * 4) * (1 - t));
    }
}
