// Stand-in for iTween (the tweening library): timed move/scale/rotate/shake/value tweens with SendMessage callbacks.
#pragma warning disable CS8981
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One running tween, kept as a component on the tweened object. The static calls add it; it steps
/// in Update (scaled time, or real time with "ignoretimescale") and removes itself when done.
/// Every ease type runs linearly. Argument keys are read case-insensitively.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// iTween's own EaseType has more members than these, such as easeInQuad and spring; this stub
    /// keeps only some of the names, and none of them changes the motion.
    /// </summary>
    public enum EaseType
    {
        linear, easeInBack, easeOutBack, easeOutBounce, easeOutElastic, easeInOutCubic,
        easeInQuint, easeOutQuint, easeInSine, easeOutSine, easeInOutSine
    }

    /// <summary>"move", "scale", "rotate", "shake" or "value"; Pause/Resume match it by prefix.</summary>
    public string type;
    /// <summary>"to", "from", "by" or "position".</summary>
    public string method;
    /// <summary>The "name" argument.</summary>
    public string tweenName;

    // Absorbs float drift from summing frame deltas, so a 1 s tween ends on the 60th frame.
    const float Slack = 1e-4f;

    Hashtable args;
    float duration, delay, elapsed, lastRealtime;
    bool ignoreTimeScale, isLocal, begun, stopped, paused, backwards;
    string loopType;
    Vector3 from, to;
    Vector3[] path;
    float fromValue, toValue;
    bool intValue;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        // Pairs are read two at a time, and a lone last argument is dropped silently, unlike
        // iTween, which logs an error and returns null for an odd argument count.
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", "from"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }

    public static void Stop(GameObject target) { Stop(target, false); }

    public static void Stop(GameObject target, bool includechildren)
    {
        if (target == null) return;
        foreach (iTween tween in includechildren ? target.GetComponentsInChildren<iTween>() : target.GetComponents<iTween>())
            tween.Kill();
    }

    public static void Pause(GameObject target) { Pause(target, ""); }
    public static void Pause(GameObject target, string type) { foreach (iTween tween in Live(target, type)) tween.paused = true; }
    public static void Resume(GameObject target) { Resume(target, ""); }
    public static void Resume(GameObject target, string type) { foreach (iTween tween in Live(target, type)) tween.paused = false; }
    public static int Count(GameObject target) { return Live(target, "").Count; }

    static List<iTween> Live(GameObject target, string type)
    {
        List<iTween> list = new List<iTween>();
        if (target == null) return list;
        foreach (iTween tween in target.GetComponents<iTween>())
            if (!tween.stopped && tween.type != null && tween.type.StartsWith(type, StringComparison.OrdinalIgnoreCase)) list.Add(tween);
        return list;
    }

    static void Launch(GameObject target, Hashtable raw, string type, string method)
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry entry in raw) args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        // A new move/scale/rotate replaces the ones of the same kind already on the object.
        if (type == "move" || type == "scale" || type == "rotate")
            foreach (iTween old in target.GetComponents<iTween>())
                if (old.type == type) old.Kill();
        target.AddComponent<iTween>().Setup(type, method, args);
    }

    void Setup(string type, string method, Hashtable args)
    {
        this.type = type;
        this.method = method;
        this.args = args;
        duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        isLocal = args.Contains("islocal") ? (bool)args["islocal"] : (type == "rotate" && method == "by");
        loopType = args.Contains("looptype") ? args["looptype"].ToString().ToLowerInvariant() : "none";
        tweenName = args["name"] as string;
        lastRealtime = Time.realtimeSinceStartup;
        if (method == "from")
        {
            // Jumps to the given values now; the tween then runs back to where the object was.
            to = Read();
            Write(Given(to));
        }
    }

    void OnEnable() { lastRealtime = Time.realtimeSinceStartup; }

    void Update()
    {
        float realDelta = Time.realtimeSinceStartup - lastRealtime;
        lastRealtime = Time.realtimeSinceStartup;
        if (stopped || paused) return;

        elapsed += ignoreTimeScale ? realDelta : Time.deltaTime;
        if (!begun)
        {
            if (elapsed < delay - Slack) return;
            elapsed = Math.Max(0f, elapsed - delay);
            Begin();
            if (stopped) return;
        }

        float progress = elapsed < duration - Slack ? elapsed / duration : 1f;
        Apply(backwards ? 1f - progress : progress);
        if (stopped || progress < 1f) return;

        if (loopType == "loop" || loopType == "pingpong")
        {
            elapsed = Math.Max(0f, elapsed - duration);
            if (loopType == "pingpong") backwards = !backwards;
            return;
        }
        Kill();
        Send("oncomplete", args["oncompleteparams"]);
    }

    void Begin()
    {
        begun = true;
        Vector3 now = Read();
        if (type == "value")
        {
            intValue = args["from"] is int && args["to"] is int;
            fromValue = Convert.ToSingle(args["from"]);
            toValue = Convert.ToSingle(args["to"]);
        }
        else if (method == "by") { from = now; to = now + Amount() * (type == "rotate" ? 360f : 1f); }
        else if (method == "to") { from = now; to = Given(now); }
        else from = now;

        if (type == "rotate" && method == "to")
            to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));

        Vector3[] points = args["path"] as Vector3[];
        if (type == "move" && points != null && points.Length > 0)
        {
            // With "movetopath" false the path starts where the object stands instead of at its
            // first node; otherwise the object first travels to that node.
            List<Vector3> list = new List<Vector3>(points);
            if (args.Contains("movetopath") && !(bool)args["movetopath"]) list[0] = now;
            else list.Insert(0, now);
            path = list.ToArray();
        }
        Send("onstart", args["onstartparams"]);
    }

    void Apply(float t)
    {
        if (type == "value")
        {
            float value = Mathf.Lerp(fromValue, toValue, t);
            Send("onupdate", intValue ? (object)(int)Math.Round(value) : value);
            return;
        }
        if (type == "shake")
        {
            Vector3 a = Amount() * (1f - t);
            Write(from + new Vector3(UnityEngine.Random.Range(-a.x, a.x), UnityEngine.Random.Range(-a.y, a.y), UnityEngine.Random.Range(-a.z, a.z)));
        }
        else if (path != null) Write(PointOnPath(t));
        else Write(Vector3.Lerp(from, to, t));
        Send("onupdate", args["onupdateparams"]);
    }

    Vector3 PointOnPath(float t)
    {
        float total = 0f;
        for (int i = 0; i + 1 < path.Length; i++) total += (path[i + 1] - path[i]).magnitude;
        float distance = t * total;
        for (int i = 0; i + 1 < path.Length; i++)
        {
            float length = (path[i + 1] - path[i]).magnitude;
            if (distance <= length && length > 0f) return Vector3.Lerp(path[i], path[i + 1], distance / length);
            distance -= length;
        }
        return path[path.Length - 1];
    }

    /// <summary>The current value the tween works on.</summary>
    Vector3 Read()
    {
        Transform tr = transform;
        switch (type)
        {
            case "scale": return tr.localScale;
            case "rotate": return isLocal ? tr.localEulerAngles : tr.eulerAngles;
            case "value": return Vector3.zero;
            default: return isLocal ? tr.localPosition : tr.position;
        }
    }

    void Write(Vector3 v)
    {
        Transform tr = transform;
        switch (type)
        {
            case "scale": tr.localScale = v; break;
            case "rotate": if (isLocal) tr.localEulerAngles = v; else tr.eulerAngles = v; break;
            case "value": break;
            default: if (isLocal) tr.localPosition = v; else tr.position = v; break;
        }
    }

    /// <summary>The target the arguments name: "position"/"scale"/"rotation", then "x"/"y"/"z" over it.</summary>
    Vector3 Given(Vector3 current)
    {
        return Given(current, type == "scale" ? "scale" : type == "rotate" ? "rotation" : "position");
    }

    Vector3 Given(Vector3 current, string whole)
    {
        Vector3 v = args[whole] is Vector3 ? (Vector3)args[whole] : current;
        if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    /// <summary>The "amount" argument, then "x"/"y"/"z" over it (0 where missing).</summary>
    Vector3 Amount() { return Given(Vector3.zero, "amount"); }

    /// <summary>Signed shortest turn in degrees from one angle to another.</summary>
    static float Turn(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    void Send(string key, object param)
    {
        string message = args[key] as string;
        if (string.IsNullOrEmpty(message)) return;
        GameObject receiver = args[key + "target"] as GameObject;
        if (receiver == null) receiver = gameObject;
        receiver.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
    }

    void Kill()
    {
        if (stopped) return;
        stopped = true;
        Destroy(this);
    }
}
