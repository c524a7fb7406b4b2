// Stand-in for the iTween library: ValueTo float tweens with real easing, run by Frames.Tweens.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // The one ease the game uses.
    public enum EaseType
    {
        easeOutBack
    }

    [NonSerialized] private float _from;
    [NonSerialized] private float _to;
    [NonSerialized] private float _time;
    [NonSerialized] private float _delay;
    [NonSerialized] private float _elapsed;
    [NonSerialized] private bool _ignoreTimeScale;
    [NonSerialized] private bool _running;
    [NonSerialized] private Action<float> _onUpdate;
    [NonSerialized] private Action _onComplete;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }

        return hash;
    }

    // Keys: from, to, time, delay, easetype, ignoretimescale, onupdate (Action<float>), oncomplete (Action or null).
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween._from = Convert.ToSingle(args["from"]);
        tween._to = Convert.ToSingle(args["to"]);
        tween._time = Convert.ToSingle(args["time"]);
        tween._delay = Convert.ToSingle(args["delay"]);
        // Unlike iTween's defaults, a missing ignoretimescale key throws here; missing onupdate
        // makes Tick throw.
        tween._ignoreTimeScale = (bool)args["ignoretimescale"];
        tween._onUpdate = (Action<float>)args["onupdate"];
        tween._onComplete = (Action)args["oncomplete"];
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
        // easetype is never read, so every tween eases out-back here.
        _onUpdate(_from + (_to - _from) * EaseOutBack(percent));
        if (percent >= 1f && _running)
        {
            Finish();
            _onComplete?.Invoke();
        }
    }

    private static float EaseOutBack(float t)
    {
        t = 1f - t;
        return 1f - t * t * (2.70158f * t - 1.70158f);
    }
}
