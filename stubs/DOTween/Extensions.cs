// Stands in for DOTween's settings/control extensions and the shortcut extensions the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Unlike DOTween, which returns a null or killed tween untouched, these setters throw on null
    /// and still change a killed tween.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Completing first jumps to the end value and raises the completion callbacks.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete && !t.complete)
            {
                t.Goto(t.duration);
            }
            t.active = t.playing = false;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.playing;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.volume, x => target.volume = x, Mathf.Clamp01(endValue), duration));
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return On(target, new ValueTweener<Vector3>(() => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration, (a, b, t) => a + (b - a) * t));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        internal static Tweener On(object target, Tweener t)
        {
            t.target = target;
            return t;
        }

        // Tweens the alpha only, reading the colour each step so other channel changes are kept.
        internal static Tweener Alpha(object target, DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return On(target, DOTween.To(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration));
        }
    }

    public static class ShortcutExtensions43
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return ShortcutExtensions.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.On(target, DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.On(target, DOTween.To(() => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration));
        }
    }
}
