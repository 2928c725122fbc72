// Stand-in for the NGUI widgets that the game's screens use. It draws nothing: each widget keeps the
// state that the scripts set (text, colour, texture, alpha, positions) so that it can be read back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
    public float alpha = 1.0f;
    public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    /// <summary>Lays the active children out in a row, in the order of their names.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform.Where(c => c.gameObject.activeSelf).OrderBy(c => c.name, StringComparer.Ordinal))
            child.localPosition = new Vector3(cellWidth * i++, 0, 0);
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>The message a tap sends.</summary>
    void OnClick()
    {
        foreach (EventDelegate del in onClick.ToList()) del.Execute();
    }
}

public class EventDelegate
{
    public class Parameter
    {
        public UnityEngine.Object obj;
        public Type expectedType;
    }

    MonoBehaviour target;
    MethodInfo method;
    public Parameter[] parameters;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        method = MonoBehaviour.Methods(target.GetType(), methodName)[0];
        parameters = new Parameter[method.GetParameters().Length];
    }

    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        list.Add(del);
    }

    public bool Execute()
    {
        if (target == null) return false;
        method.Invoke(target, parameters.Select(p => (object)p.obj).ToArray());
        return true;
    }
}
