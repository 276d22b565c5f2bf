// Stand-in for the iTween animation library (global iTween) — headless; not the real library. Each call
// adds an iTween component to the target that, after `delay`, moves the value to its target over `time`
// on game time and then sends `oncomplete` (with `oncompleteparams`) by name to `oncompletetarget` or the
// tweened object. Punch and shake tweens return to where they started, so they only take their time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
        easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic,
        easeInOutElastic, punch
    }

    enum Kind { MoveTo, MoveAdd, ScaleTo, ScaleAdd, RotateBy, FadeTo, Still }

    Kind m_Kind;
    Hashtable m_Args;
    float m_Delay;
    float m_Duration;
    float m_Elapsed;
    bool m_Begun;
    [NonSerialized] bool m_Ticking; // not copied by Instantiate: a copy is not subscribed
    EaseType m_Ease = EaseType.easeOutExpo;
    bool m_Local;
    Vector3 m_From;
    Vector3 m_To;
    float m_AlphaTo;
    SpriteRenderer[] m_Fade;
    float[] m_FadeFrom;

    /// <summary>Headless: which tween this component runs ("MoveTo", "ScaleTo", "PunchScale", ...).</summary>
    public string method { get; private set; } = "";
    public bool isRunning { get; private set; }

    // ---- arguments -------------------------------------------------------------------------------

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    static Hashtable Normal(Hashtable args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        if (args != null)
            foreach (DictionaryEntry e in args)
                table[e.Key is string ? ((string)e.Key).ToLowerInvariant() : e.Key] = e.Value;
        return table;
    }

    static Hashtable Args(string key, object value, float time)
    {
        return Hash(key, value, "time", time);
    }

    // ---- public calls --------------------------------------------------------------------------------

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Args("position", position, time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo, "MoveTo"); }
    public static void MoveAdd(GameObject target, Vector3 amount, float time) { MoveAdd(target, Args("amount", amount, time)); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveAdd, "MoveAdd"); }
    public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveAdd(target, Args("amount", amount, time)); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Args("scale", scale, time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo, "ScaleTo"); }
    public static void ScaleAdd(GameObject target, Vector3 amount, float time) { ScaleAdd(target, Args("amount", amount, time)); }
    public static void ScaleAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleAdd, "ScaleAdd"); }
    public static void RotateBy(GameObject target, Vector3 amount, float time) { RotateBy(target, Args("amount", amount, time)); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy, "RotateBy"); }
    public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Args("alpha", alpha, time)); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.FadeTo, "FadeTo"); }
    public static void PunchPosition(GameObject target, Vector3 amount, float time) { Launch(target, Args("amount", amount, time), Kind.Still, "PunchPosition"); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, Args("amount", amount, time), Kind.Still, "PunchScale"); }
    public static void PunchRotation(GameObject target, Vector3 amount, float time) { Launch(target, Args("amount", amount, time), Kind.Still, "PunchRotation"); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Args("amount", amount, time), Kind.Still, "ShakePosition"); }
    public static void ShakeScale(GameObject target, Vector3 amount, float time) { Launch(target, Args("amount", amount, time), Kind.Still, "ShakeScale"); }
    public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Launch(target, Args("amount", amount, time), Kind.Still, "ShakeRotation"); }

    /// <summary>Stops and removes every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null)
            return;
        foreach (iTween t in target.GetComponents<iTween>())
            t.Finish(false);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, string method)
    {
        if (target == null)
            return;
        // The new component runs beside any tween already on the object; real iTween first stops
        // conflicting tweens of the same type on the target.
        iTween t = target.AddComponent<iTween>();
        t.m_Kind = kind;
        t.method = method;
        t.m_Args = Normal(args);
        // Only time is read; real iTween's speed, looptype and ignoretimescale arguments have no
        // effect in this stub.
        t.m_Duration = Float(t.m_Args, "time", 1f);
        t.m_Delay = Float(t.m_Args, "delay", 0f);
        if (t.m_Args.ContainsKey("easetype"))
        {
            object e = t.m_Args["easetype"];
            if (e is EaseType)
                t.m_Ease = (EaseType)e;
            else if (e is string)
                Enum.TryParse((string)e, true, out t.m_Ease);
        }
        t.m_Local = t.m_Args.ContainsKey("islocal") && Convert.ToBoolean(t.m_Args["islocal"]);
        t.isRunning = true;
        t.m_Ticking = true;
        Headless.Frames.Tick += t.OnTick;
    }

    static float Float(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) && args[key] != null ? Convert.ToSingle(args[key]) : fallback;
    }

    static Vector3 Override(Hashtable args, Vector3 v)
    {
        return new Vector3(Float(args, "x", v.x), Float(args, "y", v.y), Float(args, "z", v.z));
    }

    static Vector3 Amount(Hashtable args)
    {
        return args.ContainsKey("amount") ? (Vector3)args["amount"] : Override(args, Vector3.zero);
    }

    // ---- running -------------------------------------------------------------------------------------

    void OnTick()
    {
        if (this == null)
        {
            Unsubscribe();
            return;
        }
        if (!gameObject.activeInHierarchy)
            return; // iTween is paused while its object is inactive
        float dt = Time.deltaTime;
        if (m_Delay > 0f)
        {
            m_Delay -= dt;
            if (m_Delay > 0f)
                return;
            dt = -m_Delay;
        }
        if (!m_Begun)
        {
            Begin();
            m_Begun = true;
        }
        m_Elapsed += dt;
        float t = m_Duration <= 0f ? 1f : Math.Min(1f, m_Elapsed / m_Duration);
        Apply(Ease(m_Ease, t));
        if (t >= 1f)
            Finish(true);
    }

    void Begin()
    {
        Transform tr = transform;
        switch (m_Kind)
        {
            case Kind.MoveTo:
                m_From = m_Local ? tr.localPosition : tr.position;
                if (m_Args.ContainsKey("position"))
                    m_To = m_Args["position"] is Transform ? ((Transform)m_Args["position"]).position : (Vector3)m_Args["position"];
                else
                    m_To = Override(m_Args, m_From);
                break;
            case Kind.MoveAdd:
                m_From = tr.position;
                m_To = m_From + Amount(m_Args);
                break;
            case Kind.ScaleTo:
                m_From = tr.localScale;
                if (m_Args.ContainsKey("scale"))
                    m_To = m_Args["scale"] is Transform ? ((Transform)m_Args["scale"]).localScale : (Vector3)m_Args["scale"];
                else
                    m_To = Override(m_Args, m_From);
                break;
            case Kind.ScaleAdd:
                m_From = tr.localScale;
                m_To = m_From + Amount(m_Args);
                break;
            case Kind.RotateBy:
                m_From = tr.eulerAngles;
                m_To = m_From + Amount(m_Args) * 360f;
                break;
            case Kind.FadeTo:
                m_AlphaTo = Float(m_Args, "alpha", Float(m_Args, "amount", 0f));
                bool children = !m_Args.ContainsKey("includechildren") || Convert.ToBoolean(m_Args["includechildren"]);
                // Only SpriteRenderer colours are faded here; real iTween fades the colour of the
                // renderers' materials.
                m_Fade = children ? GetComponentsInChildren<SpriteRenderer>() : GetComponents<SpriteRenderer>();
                m_FadeFrom = new float[m_Fade.Length];
                for (int i = 0; i < m_Fade.Length; i++)
                    m_FadeFrom[i] = m_Fade[i].color.a;
                break;
        }
    }

    void Apply(float k)
    {
        Transform tr = transform;
        Vector3 v = new Vector3(m_From.x + (m_To.x - m_From.x) * k, m_From.y + (m_To.y - m_From.y) * k, m_From.z + (m_To.z - m_From.z) * k);
        switch (m_Kind)
        {
            case Kind.MoveTo:
                if (m_Local) tr.localPosition = v; else tr.position = v;
                break;
            case Kind.MoveAdd:
                tr.position = v;
                break;
            case Kind.ScaleTo:
            case Kind.ScaleAdd:
                tr.localScale = v;
                break;
            case Kind.RotateBy:
                tr.eulerAngles = v;
                break;
            case Kind.FadeTo:
                for (int i = 0; i < m_Fade.Length; i++)
                {
                    if (m_Fade[i] == null)
                        continue;
                    Color c = m_Fade[i].color;
                    m_Fade[i].color = new Color(c.r, c.g, c.b, m_FadeFrom[i] + (m_AlphaTo - m_FadeFrom[i]) * k);
                }
                break;
        }
    }

    void Finish(bool complete)
    {
        isRunning = false;
        Unsubscribe();
        Hashtable args = m_Args;
        GameObject self = gameObject;
        Destroy(this);
        // Only oncomplete is sent; real iTween also calls onstart and onupdate callbacks, which
        // this stub ignores.
        if (!complete || args == null || !args.ContainsKey("oncomplete"))
            return;
        object name = args["oncomplete"];
        GameObject target = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : self;
        if (target == null || !(name is string))
            return;
        object param = args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null;
        target.SendMessage((string)name, param, SendMessageOptions.DontRequireReceiver);
    }

    void Unsubscribe()
    {
        if (!m_Ticking)
            return;
        m_Ticking = false;
        Headless.Frames.Tick -= OnTick;
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
            case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInOutExpo:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
            // Cubic, quart, quint, circ, bounce, back, elastic, spring and punch easings fall
            // through to linear here; real iTween gives each its own curve.
            default: return t;
        }
    }
}
