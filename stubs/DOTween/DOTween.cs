// Stands in for DOTween's DOTween and DOVirtual statics: keeps the live tweens and steps them on Frames.Tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static int _lastFrame;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        // The virtual overload: tweens a value that lives only in the tween and hands it to the setter.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float value = startValue;
            return To(() => value, x => { value = x; setter(x); }, endValue, duration);
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            return KillWhere(t => t.target == targetOrId, complete);
        }

        static int KillWhere(System.Predicate<Tween> match, bool complete)
        {
            var found = _tweens.FindAll(t => t.active && match(t));
            foreach (var t in found)
            {
                t.Kill(complete);
            }
            return found.Count;
        }

        internal static void Add(Tween t)
        {
            DropAfterFramesReset();
            Frames.Tweens -= Update;
            Frames.Tweens += Update;
            _tweens.Add(t);
        }

        // Frames.Reset restarts the frame count: tweens of the previous run are dropped without callbacks.
        static void DropAfterFramesReset()
        {
            if (Time.frameCount < _lastFrame)
            {
                _tweens.Clear();
            }
            _lastFrame = Time.frameCount;
        }

        // Tweens created by callbacks during this update wait for the next frame, as in DOTween.
        static void Update()
        {
            DropAfterFramesReset();
            int count = _tweens.Count;
            for (int i = 0; i < count; i++)
            {
                var t = _tweens[i];
                if (t.active)
                {
                    t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
            }
            _tweens.RemoveAll(t => !t.active);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(delay) { onStepComplete = callback, isIndependentUpdate = ignoreTimeScale, easeType = Ease.Linear };
        }
    }
}
