// Stand-in for the iTween tween library: the calls the game makes. A tween is an iTween component
// added to the target GameObject, so Engine.Frame runs it and it dies with the object. After its
// "delay" it eases its value over "time" seconds of Time.deltaTime and sends "onstart", "onupdate"
// (with the current value) and "oncomplete" by method name to the target, or to the GameObject
// given as "onstarttarget", "onupdatetarget" or "oncompletetarget". MoveUpdate and RotateUpdate
// are called every frame and move the transform part of the way toward their goal each call.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutQuad,
        easeInExpo,
        easeOutExpo,
        easeInOutCubic,
    }

    private const EaseType DefaultEaseType = EaseType.easeOutExpo;
    private const float DefaultTime = 1f;
    private const float TimeEpsilon = 1e-4f;

    private Hashtable m_args;
    private string m_kind;
    private float m_time;
    private float m_delay;
    private EaseType m_easeType;
    private float m_clock;
    private Func<Func<float, object>> m_begin;
    private Func<float, object> m_step;

    /// <summary>A table of the key/value pairs, in the order key, value, key, value …</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Tweens a number from "from" to "to" and sends it with "onupdate": an int when
    /// both ends are ints, else a float.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        object from = args["from"];
        object to = args["to"];
        bool whole = from is int && to is int;
        float a = Convert.ToSingle(from);
        float b = Convert.ToSingle(to);
        Launch(target, args, "value", () => t =>
        {
            float value = Mathf.LerpUnclamped(a, b, t);
            return whole ? (object)Mathf.RoundToInt(value) : value;
        });
    }

    /// <summary>Moves the object to "position", or to its own position with "x", "y" and "z"
    /// replaced; local when "islocal" is true.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Transform targetTransform = target.transform;
        bool local = IsLocal(args);
        Launch(target, args, "move", () =>
        {
            Vector3 start = GetPosition(targetTransform, local);
            Vector3 end = VectorArg(args, "position", start);
            return t => SetPosition(targetTransform, local, Vector3.LerpUnclamped(start, end, t));
        });
    }

    /// <summary>Puts the object at once where MoveTo would send it and moves it back from there
    /// to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Transform targetTransform = target.transform;
        bool local = IsLocal(args);
        Vector3 end = GetPosition(targetTransform, local);
        Vector3 start = VectorArg(args, "position", end);
        SetPosition(targetTransform, local, start);
        Launch(target, args, "move", () => t => SetPosition(targetTransform, local, Vector3.LerpUnclamped(start, end, t)));
    }

    /// <summary>Turns the object to the Euler angles "rotation", or to its own with "x", "y" and
    /// "z" replaced, each angle the short way round; local when "islocal" is true.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Transform targetTransform = target.transform;
        bool local = IsLocal(args);
        Launch(target, args, "rotate", () =>
        {
            Vector3 start = local ? targetTransform.localEulerAngles : targetTransform.eulerAngles;
            Vector3 change = AngleChange(start, VectorArg(args, "rotation", start));
            return t => SetEulerAngles(targetTransform, local, start + change * t);
        });
    }

    /// <summary>Scales the object to "scale", or to its own scale with "x", "y" and "z"
    /// replaced.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Transform targetTransform = target.transform;
        Launch(target, args, "scale", () =>
        {
            Vector3 start = targetTransform.localScale;
            Vector3 end = VectorArg(args, "scale", start);
            return t =>
            {
                targetTransform.localScale = Vector3.LerpUnclamped(start, end, t);
                return targetTransform.localScale;
            };
        });
    }

    /// <summary>Called every frame: moves the object part of the way toward "position" (or its
    /// own position with "x", "y" and "z" replaced), smoothed by "time"; time 0 puts it there at
    /// once.</summary>
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        Transform targetTransform = target.transform;
        bool local = IsLocal(args);
        Vector3 current = GetPosition(targetTransform, local);
        Vector3 goal = VectorArg(args, "position", current);
        float part = PartOfTheWay(args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : DefaultTime);
        SetPosition(targetTransform, local, Vector3.LerpUnclamped(current, goal, part));
    }

    /// <summary>Called every frame: turns the object part of the way toward the world Euler
    /// angles, each the short way round, smoothed by the time; time 0 turns it there at
    /// once.</summary>
    public static void RotateUpdate(GameObject target, Vector3 rotation, float time)
    {
        Transform targetTransform = target.transform;
        Vector3 current = targetTransform.eulerAngles;
        SetEulerAngles(targetTransform, false, current + AngleChange(current, rotation) * PartOfTheWay(time));
    }

    /// <summary>Ends every tween running on the object, without "oncomplete".</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            DestroyImmediate(tween);
        }
    }

    private static void Launch(GameObject target, Hashtable args, string kind, Func<Func<float, object>> begin)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_args = args;
        tween.m_kind = kind;
        tween.m_time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : DefaultTime;
        tween.m_delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.m_easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : DefaultEaseType;
        tween.m_begin = begin;
    }

    private void Update()
    {
        if (m_begin == null)
        {
            // A copy made by Instantiate: the tween's state stays with the original.
            DestroyImmediate(this);
            return;
        }
        m_clock += Time.deltaTime;
        if (m_clock < m_delay)
        {
            return;
        }
        if (m_step == null)
        {
            // A newer move, turn or scale of the object takes over from the one running.
            foreach (iTween other in GetComponents<iTween>())
            {
                if (other != this && other.m_step != null && other.m_kind == m_kind && m_kind != "value")
                {
                    DestroyImmediate(other);
                }
            }
            m_step = m_begin();
            Send("onstart", null);
            if (this == null)
            {
                return;
            }
        }
        float elapsed = m_clock - m_delay;
        bool done = elapsed >= m_time - TimeEpsilon;
        object value = m_step(Ease(m_easeType, done ? 1f : elapsed / m_time));
        Send("onupdate", value);
        if (done && this != null)
        {
            DestroyImmediate(this);
            Send("oncomplete", null);
        }
    }

    /// <summary>Calls the method named under the key on the key's "…target" GameObject, or on
    /// this tween's own.</summary>
    private void Send(string key, object value)
    {
        if (m_args[key] is string methodName)
        {
            GameObject receiver = m_args[key + "target"] as GameObject ?? gameObject;
            receiver.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    private static float Ease(EaseType easeType, float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeInExpo:
                return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInOutCubic:
                if (t < 0.5f)
                {
                    return 4f * t * t * t;
                }
                float u = 2f - 2f * t;
                return 1f - u * u * u / 2f;
            default:
                return t;
        }
    }

    private static bool IsLocal(Hashtable args)
    {
        return args["islocal"] is bool local && local;
    }

    /// <summary>The vector under the key (or the fallback), with "x", "y" and "z" put in when
    /// given.</summary>
    private static Vector3 VectorArg(Hashtable args, string key, Vector3 fallback)
    {
        Vector3 v = args[key] is Vector3 given ? given : fallback;
        if (args.ContainsKey("x"))
        {
            v.x = Convert.ToSingle(args["x"]);
        }
        if (args.ContainsKey("y"))
        {
            v.y = Convert.ToSingle(args["y"]);
        }
        if (args.ContainsKey("z"))
        {
            v.z = Convert.ToSingle(args["z"]);
        }
        return v;
    }

    private static Vector3 GetPosition(Transform targetTransform, bool local)
    {
        return local ? targetTransform.localPosition : targetTransform.position;
    }

    private static object SetPosition(Transform targetTransform, bool local, Vector3 position)
    {
        if (local)
        {
            targetTransform.localPosition = position;
        }
        else
        {
            targetTransform.position = position;
        }
        return position;
    }

    private static object SetEulerAngles(Transform targetTransform, bool local, Vector3 angles)
    {
        if (local)
        {
            targetTransform.localEulerAngles = angles;
        }
        else
        {
            targetTransform.eulerAngles = angles;
        }
        return angles;
    }

    /// <summary>The turn from one set of Euler angles to another, each axis the short way
    /// round (-180 to 180 degrees).</summary>
    private static Vector3 AngleChange(Vector3 from, Vector3 to)
    {
        return new Vector3(ShortTurn(from.x, to.x), ShortTurn(from.y, to.y), ShortTurn(from.z, to.z));
    }

    private static float ShortTurn(float from, float to)
    {
        float turn = Mathf.Repeat(to - from, 360f);
        return turn > 180f ? turn - 360f : turn;
    }

    /// <summary>The part of the remaining way an *Update call covers this frame: deltaTime over
    /// the smoothing time, so a longer time follows more slowly.</summary>
    private static float PartOfTheWay(float time)
    {
        return time <= 0f ? 1f : Mathf.Clamp01(Time.deltaTime / time);
    }
}
