// Stand-in for the iTween plug-in: MoveTo, RotateTo and shakes run by an iTween component added to the target, with Hash arguments and the oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutSine,
        easeOutExpo
    }

    enum Kind { Move, Rotate, ShakePosition, ShakeRotation }

    Kind kind;
    bool isLocal;
    Vector3 from;
    Vector3 to;                 // the end for MoveTo/RotateTo, the amount for shakes
    Vector3 shaken;             // the shake offset applied last frame
    float time = 1f;
    float passed;
    EaseType ease = EaseType.easeOutExpo;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;
    bool stopped;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing argument is dropped without a message in this stub, whereas iTween's
        // Hash logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, (Vector3)args["position"], args);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, (Vector3)args["rotation"], args);
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        RotateTo(target, Hash("rotation", rotation, "time", time));
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.ShakePosition, amount, Hash("time", time));
    }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.ShakeRotation, amount, Hash("time", time));
    }

    // Stops every tween running on the target where it stands.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Kind kind, Vector3 value, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.to = value;
        // Only time, islocal, easetype and the three oncomplete keys are read in this stub; keys
        // iTween honours, such as delay, speed, looptype or onstart, are ignored.
        if (args.ContainsKey("time"))
        {
            tween.time = Convert.ToSingle(args["time"]);
        }
        if (args.ContainsKey("islocal"))
        {
            tween.isLocal = (bool)args["islocal"];
        }
        if (args.ContainsKey("easetype"))
        {
            object e = args["easetype"];
            // Only three of iTween's many ease names exist in this stub, so a string naming any
            // other ease type makes Enum.Parse throw.
            tween.ease = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
        }
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.onCompleteParams = args["oncompleteparams"];
        Transform t = target.transform;
        if (kind == Kind.Move)
        {
            tween.from = tween.isLocal ? t.localPosition : t.position;
        }
        else if (kind == Kind.Rotate)
        {
            tween.from = tween.isLocal ? t.localEulerAngles : t.eulerAngles;
            tween.to = new Vector3(Closest(tween.from.x, value.x), Closest(tween.from.y, value.y), Closest(tween.from.z, value.z));
        }
    }

    // The angle equal to b (mod 360) that is nearest to a.
    static float Closest(float a, float b)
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
        return a + d;
    }

    static float Ease(EaseType type, float r)
    {
        switch (type)
        {
            case EaseType.easeOutSine:
                return (float)Math.Sin(r * Math.PI / 2);
            case EaseType.easeOutExpo:
                return r >= 1f ? 1f : (float)(1 - Math.Pow(2, -10 * r));
            default:
                return r;
        }
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        passed += Time.deltaTime;
        float ratio = time <= 0f ? 1f : Math.Min(passed / time, 1f);
        Transform t = transform;
        if (kind == Kind.Move || kind == Kind.Rotate)
        {
            Vector3 v = from + (to - from) * Ease(ease, ratio);
            if (kind == Kind.Move && isLocal)
            {
                t.localPosition = v;
            }
            else if (kind == Kind.Move)
            {
                t.position = v;
            }
            else if (isLocal)
            {
                t.localEulerAngles = v;
            }
            else
            {
                t.eulerAngles = v;
            }
        }
        else
        {
            // a random offset within the amount, shrinking to nothing by the end; other movers keep working
            float left = 1f - ratio;
            Vector3 offset = ratio >= 1f ? Vector3.zero : new Vector3(
                UnityEngine.Random.Range(-to.x, to.x) * left,
                UnityEngine.Random.Range(-to.y, to.y) * left,
                UnityEngine.Random.Range(-to.z, to.z) * left);
            if (kind == Kind.ShakePosition)
            {
                t.localPosition = t.localPosition - shaken + offset;
            }
            else
            {
                t.localRotation = t.localRotation * Quaternion.Inverse(Quaternion.Euler(shaken)) * Quaternion.Euler(offset);
            }
            shaken = offset;
        }
        if (ratio < 1f)
        {
            return;
        }
        stopped = true;
        Destroy(this);
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
        {
            onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
        }
    }
}
