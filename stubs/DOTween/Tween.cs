// Stands in for DOTween's Tween, Tweener, TweenerCore (ValueTweener), Ease and callback delegates: plain objects stepped each frame by DOTween.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four ease types exist here; DOTween's Ease enum has many more, such as sine, cubic,
    /// elastic and bounce curves.
    /// </summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad
    }

    public class Tween
    {
        internal object target;
        internal bool isIndependentUpdate;
        internal float delay;
        internal float duration;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onUpdate;
        internal TweenCallback onStepComplete;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool playing = true;
        internal bool complete;
        bool _startupDone;
        float _elapsedDelay;
        float _position;

        internal Tween(float duration)
        {
            this.duration = duration;
            DOTween.Add(this);
        }

        internal virtual void Startup()
        {
        }

        internal virtual void Apply(float easedTime)
        {
        }

        internal void Step(float dt)
        {
            if (!playing)
            {
                return;
            }
            if (_elapsedDelay < delay)
            {
                _elapsedDelay += dt;
                if (_elapsedDelay < delay)
                {
                    return;
                }
                dt = _elapsedDelay - delay;
            }
            Goto(_position + dt);
        }

        // Safe mode: a destroyed target or a failing setter kills the tween quietly.
        internal void Goto(float position)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                active = playing = false;
                return;
            }
            try
            {
                if (!_startupDone)
                {
                    _startupDone = true;
                    Startup();
                }
                _position = Math.Min(position, duration);
                Apply(duration > 0f ? Evaluate(easeType, _position / duration) : 1f);
            }
            catch (Exception e)
            {
                active = playing = false;
                UnityEngine.Debug.LogWarning("DOTWEEN :: safe mode killed a tween whose target failed > " + e.Message);
                return;
            }
            // A tween completes once, at its duration. There is no loop count, so onStepComplete
            // fires only together with onComplete, whereas DOTween fires it at the end of each
            // loop.
            complete = _position >= duration;
            if (complete)
            {
                playing = false;
            }
            Call(onUpdate);
            if (complete)
            {
                Call(onStepComplete);
                Call(onComplete);
                active = false;
            }
        }

        static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("DOTWEEN :: An error inside a tween callback was silently taken care of > " + e);
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                default:
                    return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(float duration) : base(duration)
        {
        }
    }

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    // A tweener of one value read at startup and written each step (DOTween's TweenerCore).
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> _getter;
        readonly DOSetter<T> _setter;
        readonly Func<T, T, float, T> _lerp;
        readonly T _endValue;
        T _startValue;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
            : base(duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
        }

        internal override void Startup()
        {
            _startValue = _getter();
        }

        internal override void Apply(float easedTime)
        {
            _setter(_lerp(_startValue, _endValue, easedTime));
        }
    }
}
