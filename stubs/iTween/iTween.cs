// Stand-in for the iTween library: ValueTo float tweens with real easing, run by Frames.Tweens.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
        punch
    }

    [NonSerialized] private float _from;
    [NonSerialized] private float _to;
    [NonSerialized] private float _time;
    [NonSerialized] private float _delay;
    [NonSerialized] private float _elapsed;
    [NonSerialized] private EaseType _ease;
    [NonSerialized] private bool _ignoreTimeScale;
    [NonSerialized] private bool _running;
    [NonSerialized] private object _onUpdate;
    [NonSerialized] private object _onComplete;
    [NonSerialized] private object _onCompleteParams;
    [NonSerialized] private GameObject _onUpdateTarget;
    [NonSerialized] private GameObject _onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }

        return hash;
    }

    // Keys: from, to, time (1), delay (0), easetype (easeOutExpo), ignoretimescale, onupdate and
    // oncomplete (a method name sent to onupdatetarget/oncompletetarget, or an Action, Action<float>
    // or Action<object>), oncompleteparams.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var a = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            a[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }

        var tween = target.AddComponent<iTween>();
        tween._from = Convert.ToSingle(a["from"]);
        tween._to = Convert.ToSingle(a["to"]);
        tween._time = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
        tween._delay = a.ContainsKey("delay") ? Convert.ToSingle(a["delay"]) : 0f;
        tween._ease = a["easetype"] is string easeName
            ? (EaseType)Enum.Parse(typeof(EaseType), easeName, true)
            : a.ContainsKey("easetype") ? (EaseType)a["easetype"] : EaseType.easeOutExpo;
        tween._ignoreTimeScale = a.ContainsKey("ignoretimescale") && (bool)a["ignoretimescale"];
        tween._onUpdate = a["onupdate"];
        tween._onComplete = a["oncomplete"];
        tween._onCompleteParams = a["oncompleteparams"];
        tween._onUpdateTarget = a["onupdatetarget"] as GameObject ?? target;
        tween._onCompleteTarget = a["oncompletetarget"] as GameObject ?? target;
        tween._running = true;
    }

    // Stops every tween on the object without calling oncomplete.
    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.Finish();
        }
    }

    private void OnEnable()
    {
        Frames.Tweens += Tick;
    }

    private void OnDisable()
    {
        Frames.Tweens -= Tick;
    }

    private void Finish()
    {
        _running = false;
        Frames.Tweens -= Tick;
        Destroy(this);
    }

    private void Tick()
    {
        if (!_running)
        {
            return;
        }

        var dt = _ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_delay > 0f)
        {
            _delay -= dt;
            return;
        }

        _elapsed += dt;
        var percent = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
        Call(_onUpdate, _onUpdateTarget, _from + (_to - _from) * Ease(_ease, percent));
        if (percent >= 1f && _running)
        {
            Finish();
            Call(_onComplete, _onCompleteTarget, _onCompleteParams);
        }
    }

    private static void Call(object callback, GameObject target, object arg)
    {
        if (callback is string method)
        {
            if (arg == null)
            {
                target.SendMessage(method);
            }
            else
            {
                target.SendMessage(method, arg);
            }
        }
        else if (callback is Action action)
        {
            action();
        }
        else if (callback is Action<float> update)
        {
            update(Convert.ToSingle(arg));
        }
        else if (callback is Action<object> call)
        {
            call(arg);
        }
    }

    private static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear:
                return t;
            case EaseType.spring:
                return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            case EaseType.punch:
                return t <= 0f || t >= 1f ? 0f : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f);
        }

        var name = ease.ToString();
        if (name.StartsWith("easeInOut"))
        {
            var family = name.Substring(9);
            return t < 0.5f ? EaseIn(family, 2f * t) / 2f : 1f - EaseIn(family, 2f - 2f * t) / 2f;
        }

        if (name.StartsWith("easeOut"))
        {
            return 1f - EaseIn(name.Substring(7), 1f - t);
        }

        return EaseIn(name.Substring(6), t);
    }

    private static float EaseIn(string family, float t)
    {
        switch (family)
        {
            case "Quad":
                return t * t;
            case "Cubic":
                return t * t * t;
            case "Quart":
                return t * t * t * t;
            case "Quint":
                return t * t * t * t * t;
            case "Sine":
                return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case "Expo":
                return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case "Circ":
                return 1f - Mathf.Sqrt(1f - t * t);
            case "Back":
                return t * t * (2.70158f * t - 1.70158f);
            case "Elastic":
                return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
            default:
                return 1f - BounceOut(1f - t);
        }
    }

    private static float BounceOut(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }

        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }

        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }

        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
