// Stand-in for the LeanTween plug-in: tweens of position, rotation and scale over the engine's frames, with delay, ease, loops and completion callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only these seven curves exist here. LeanTween's own enum also has the other ease curves and the
/// loop types once, clamp and pingPong.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutSine,
    easeInOutSine,
    easeInOutExpo,
    easeInBack,
    easeOutBack,
    easeSpring
}

// One running tween: what it changes, from where to where, and how.
public class LTDescr
{
    public Action onComplete;

    internal GameObject target;
    internal Func<Transform, Vector3> read;
    internal Action<Transform, Vector3> write;
    internal Vector3 to;
    internal int axis = -1;          // -1: all three components; 0, 1, 2: only x, y or z
    internal bool isAngle;           // euler angles turn the short way round
    internal float time;
    internal float delay;
    internal float passed;
    internal bool realTime;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal int loopsLeft;          // passes still to run after this one; -1 forever
    internal bool pingPong;
    internal bool backwards;
    internal bool started;
    internal Vector3 from;

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        realTime = useEstimatedTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        loopsLeft = -1;
        return this;
    }

    // Plays the tween `repeat` times from its start (-1: for ever).
    public LTDescr setRepeat(int repeat)
    {
        loopsLeft = repeat < 0 ? -1 : Math.Max(repeat - 1, 0);
        return this;
    }

    // Advances by dt; returns true when the tween has finished.
    internal bool Step(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return false;
            }
            dt = -delay;
            delay = 0f;
        }
        Transform t = target.transform;
        if (!started)
        {
            started = true;
            from = read(t);
            to = new Vector3(End(0, from.x, to.x), End(1, from.y, to.y), End(2, from.z, to.z));
        }
        passed += dt;
        float ratio = time <= 0f ? 1f : Math.Min(passed / time, 1f);
        float k = Ease(ease, backwards ? 1f - ratio : ratio);
        Vector3 v = from + (to - from) * k;
        if (axis != -1)
        {
            // a one-axis tween leaves the other two components to whoever else moves them
            Vector3 now = read(t);
            v = new Vector3(axis == 0 ? v.x : now.x, axis == 1 ? v.y : now.y, axis == 2 ? v.z : now.z);
        }
        write(t, v);
        if (ratio < 1f)
        {
            return false;
        }
        if (loopsLeft == 0)
        {
            return true;
        }
        if (loopsLeft > 0)
        {
            loopsLeft--;
        }
        passed = time > 0f ? passed - time : 0f;
        if (pingPong)
        {
            backwards = !backwards;
        }
        return false;
    }

    // Where one component ends: its target if the tween changes it, else where it is.
    float End(int i, float a, float b)
    {
        if (axis != -1 && axis != i)
        {
            return a;
        }
        return isAngle ? a + ShortAngle(a, b) : b;
    }

    static float ShortAngle(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f)
        {
            d -= 360f;
        }
        if (d < -180f)
        {
            d += 360f;
        }
        return d;
    }

    internal static float Ease(LeanTweenType type, float r)
    {
        const float back = 1.70158f;
        switch (type)
        {
            case LeanTweenType.easeOutSine:
                return (float)Math.Sin(r * Math.PI / 2);
            case LeanTweenType.easeInOutSine:
                return (float)(0.5 - 0.5 * Math.Cos(r * Math.PI));
            case LeanTweenType.easeInOutExpo:
                if (r <= 0f || r >= 1f)
                {
                    return r <= 0f ? 0f : 1f;
                }
                return r < 0.5f ? (float)(0.5 * Math.Pow(2, 20 * r - 10)) : (float)(1 - 0.5 * Math.Pow(2, 10 - 20 * r));
            case LeanTweenType.easeInBack:
                return r * r * ((back + 1f) * r - back);
            case LeanTweenType.easeOutBack:
                r -= 1f;
                return r * r * ((back + 1f) * r + back) + 1f;
            // This is this file's own damped-cosine curve. LeanTween's easeSpring uses a
            // different, sine-based formula, so the overshoot differs in size and timing.
            case LeanTweenType.easeSpring:
                // overshoots and settles: a cosine swing damped by (1 - r)^2
                return (float)(1 - Math.Cos(r * Math.PI * 2.5) * (1 - r) * (1 - r));
            default:
                return r;
        }
    }
}

public static class LeanTween
{
    /// <summary>
    /// This list grows without limit. LeanTween itself keeps a fixed pool of tweens, 400 by
    /// default, and reports an error when a new tween finds no free slot.
    /// </summary>
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static GameObject runner;

    static Vector3 Position(Transform t) { return t.position; }
    static void Position(Transform t, Vector3 v) { t.position = v; }
    static Vector3 LocalPosition(Transform t) { return t.localPosition; }
    static void LocalPosition(Transform t, Vector3 v) { t.localPosition = v; }
    static Vector3 Euler(Transform t) { return t.eulerAngles; }
    static void Euler(Transform t, Vector3 v) { t.eulerAngles = v; }
    static Vector3 LocalEuler(Transform t) { return t.localEulerAngles; }
    static void LocalEuler(Transform t, Vector3 v) { t.localEulerAngles = v; }
    static Vector3 Scale(Transform t) { return t.localScale; }
    static void Scale(Transform t, Vector3 v) { t.localScale = v; }

    static LTDescr Add(GameObject gameObject, Func<Transform, Vector3> read, Action<Transform, Vector3> write,
        Vector3 to, int axis, bool isAngle, float time)
    {
        if (runner == null)
        {
            runner = new GameObject("~LeanTween");
            runner.AddComponent<Plugins.LeanTweenRunner>();
            UnityEngine.Object.DontDestroyOnLoad(runner);
        }
        LTDescr d = new LTDescr
        {
            target = gameObject, read = read, write = write, to = to, axis = axis, isAngle = isAngle, time = time
        };
        tweens.Add(d);
        return d;
    }

    // Runs one frame of every tween; tweens whose object is gone are dropped.
    internal static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            if (d.Step(d.realTime ? Time.unscaledDeltaTime : Time.deltaTime))
            {
                tweens.Remove(d);
                if (d.onComplete != null)
                {
                    d.onComplete();
                }
            }
        }
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, Position, Position, to, -1, false, time);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, Position, Position, new Vector3(to, 0f, 0f), 0, false, time);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, Position, Position, new Vector3(0f, to, 0f), 1, false, time);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, LocalPosition, LocalPosition, to, -1, false, time);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LocalPosition, LocalPosition, new Vector3(to, 0f, 0f), 0, false, time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LocalPosition, LocalPosition, new Vector3(0f, to, 0f), 1, false, time);
    }

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LocalPosition, LocalPosition, new Vector3(0f, 0f, to), 2, false, time);
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, Euler, Euler, to, -1, true, time);
    }

    public static LTDescr rotateX(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, Euler, Euler, new Vector3(to, 0f, 0f), 0, true, time);
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, Euler, Euler, new Vector3(0f, to, 0f), 1, true, time);
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, LocalEuler, LocalEuler, to, -1, true, time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, Scale, Scale, to, -1, false, time);
    }
}

namespace Plugins
{
    // The hidden object that drives LeanTween each frame.
    internal class LeanTweenRunner : MonoBehaviour
    {
        void Update()
        {
            LeanTween.Update();
        }
    }
}
