// Stand-in for the iTween tween library: a small working replacement written from the scripts' calls.
// Each tween is a component on its object, so it runs on scaled time in the frame loop, stands still
// while its object is inactive and goes with it. It waits its delay, takes its start value then, and
// reaches the target after its time; at its end it sets the exact target, is removed and sends
// oncomplete. Easing is plain linear: nothing is drawn.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutBack,
        easeInBack,
        easeInSine,
        easeOutExpo,
        easeInOutElastic
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    enum Kind
    {
        Scale,
        Move,
        MoveBy,
        Rotate,
        Punch,
        Value
    }

    Kind kind;
    Hashtable args;
    float delay, time, elapsed;
    bool running;
    LoopType loopType;
    float[] from, to;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (var i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, Kind.Scale, args);

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, Kind.Move, args);

    /// <summary>Moves by the amounts from where the object is when the tween starts.</summary>
    public static void MoveBy(GameObject target, Hashtable args) => Add(target, Kind.MoveBy, args);

    /// <summary>z counts whole turns.</summary>
    public static void RotateBy(GameObject target, Hashtable args) => Add(target, Kind.Rotate, args);

    /// <summary>Goes out by the amount and comes back to the scale it began at.</summary>
    public static void PunchScale(GameObject target, Hashtable args) => Add(target, Kind.Punch, args);

    /// <summary>Sends onupdate with the float or Color value every frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args) => Add(target, Kind.Value, args);

    /// <summary>Removes every tween of that object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (var tween in target.components.ToArray())
            if (tween is iTween)
                target.Detach(tween);
    }

    static void Add(GameObject target, Kind kind, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = Number("delay", 0f);
        tween.time = Number("time", 1f);
        var loop = args["looptype"];
        tween.loopType = loop == null ? LoopType.none : loop is LoopType type ? type : Enum.Parse<LoopType>(loop.ToString(), true);

        float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0.0001f)
                return;
            running = true;
            Begin();
        }
        elapsed += Time.deltaTime;
        if (elapsed < time)
        {
            Apply(elapsed / time);
            return;
        }
        Apply(1f);
        if (loopType == LoopType.none)
        {
            gameObject.Detach(this);
            if (args.ContainsKey("oncomplete"))
                Target("oncompletetarget").SendMessage((string)args["oncomplete"]);
            return;
        }
        elapsed -= time;
        if (loopType == LoopType.pingPong)
            (from, to) = (to, from);
    }

    void Begin()
    {
        var scale = transform.localScale;
        var position = transform.position;
        switch (kind)
        {
            case Kind.Scale:
            case Kind.Punch:
                from = new[] { scale.x, scale.y, scale.z };
                break;
            case Kind.Move:
            case Kind.MoveBy:
                from = new[] { position.x, position.y, position.z };
                break;
            case Kind.Rotate:
                from = new[] { transform.rotation.zDegrees };
                to = new[] { from[0] + Convert.ToSingle(args["z"] ?? 0f) * 360f };
                return;
            default:
                from = Values(args["from"]);
                to = Values(args["to"]);
                return;
        }
        to = (float[])from.Clone();
        string[] axes = { "x", "y", "z" };
        for (var i = 0; i < 3; i++)
            if (args.ContainsKey(axes[i]))
            {
                var amount = Convert.ToSingle(args[axes[i]]);
                to[i] = kind == Kind.MoveBy ? from[i] + amount : amount;
            }
            else if (kind == Kind.Punch)
                to[i] = 0f;
    }

    static float[] Values(object value) =>
        value is Color c ? new[] { c.r, c.g, c.b, c.a } : new[] { Convert.ToSingle(value) };

    void Apply(float t)
    {
        var v = new float[from.Length];
        for (var i = 0; i < v.Length; i++)
            v[i] = kind == Kind.Punch ? (t < 1f ? from[i] + to[i] * (float)Math.Sin(Math.PI * t) : from[i]) : t < 1f ? from[i] + (to[i] - from[i]) * t : to[i];
        switch (kind)
        {
            case Kind.Scale:
            case Kind.Punch:
                transform.localScale = new Vector3(v[0], v[1], v[2]);
                break;
            case Kind.Move:
            case Kind.MoveBy:
                transform.position = new Vector3(v[0], v[1], v[2]);
                break;
            case Kind.Rotate:
                transform.rotation = new Quaternion { zDegrees = v[0] };
                break;
            default:
                object value = v.Length == 4 ? new Color(v[0], v[1], v[2], v[3]) : v[0];
                if (args.ContainsKey("onupdate"))
                    Target("onupdatetarget").SendMessage((string)args["onupdate"], value);
                break;
        }
    }

    GameObject Target(string key) => args[key] as GameObject ?? gameObject;
}
