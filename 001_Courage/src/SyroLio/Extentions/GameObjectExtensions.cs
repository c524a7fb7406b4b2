using System;
using UnityEngine;

namespace SyroLio.Extentions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// iTween.ValueTo on the object: onUpdate gets each value from 'from' to 'to', onComplete
        /// (may be null) runs at the end.
        /// </summary>
        public static void ValueTo(this GameObject go, float from, float to, iTween.EaseType easeType, float time,
            float delay, Action<float> onUpdate, Action onComplete, bool ignoreTimeScale)
        {
            iTween.ValueTo(go, iTween.Hash(
                "from", from,
                "to", to,
                "easetype", easeType,
                "time", time,
                "delay", delay,
                "onupdate", onUpdate,
                "oncomplete", onComplete,
                "ignoretimescale", ignoreTimeScale));
        }
    }
}
