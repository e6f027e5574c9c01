// Replacement for the iTween tween helper: only ValueTo, which tweens a value from "from" to "to"
// over "time" scaled seconds, calls "onupdate" by name with each value and "oncomplete" at the end.
// Written from the game's calls; no iTween code.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none }

    public enum EaseType { linear }

    Hashtable m_args;
    float m_elapsed;

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Hashtable keys = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) keys[e.Key] = e.Value;
        ((iTween)target.AddComponent("iTween")).m_args = keys;
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        float duration = m_args.ContainsKey("time") ? System.Convert.ToSingle(m_args["time"]) : 1f;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(m_elapsed / duration);
        object value = Lerp(m_args["from"], m_args["to"], t);
        Send("onupdate", value);
        if (t >= 1f)
        {
            Destroy(this);
            Send("oncomplete", null);
        }
    }

    static object Lerp(object from, object to, float t)
    {
        if (from is Color) return Color.Lerp((Color)from, (Color)to, t);
        return Mathf.Lerp(System.Convert.ToSingle(from), System.Convert.ToSingle(to), t);
    }

    void Send(string key, object value)
    {
        string method = m_args[key] as string;
        if (method != null) gameObject.SendMessage(method, value);
    }
}
