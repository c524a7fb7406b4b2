/*
 * Diagnostic label showing frames per second averaged over half-second windows, in white above 30
 * and red otherwise.
 */
using UnityEngine;

namespace SyroLio.UI.Diagnostics
{
    public sealed class FPSCounterAttribute : DiagnosticAttribute
    {
        private float fps = 0.0f;
        private float accum = 0.0f;
        private int frames = 0;
        private float updateInterval = 0.5f;
        private float timeleft = 0f;

        public FPSCounterAttribute()
        {
        }

        public FPSCounterAttribute(DiagnosticColor color) : base(color)
        {
        }


        public override void OnStart()
        {
            timeleft = updateInterval;
        }

        public override string ToString()
        {
            return string.Format("FPS: {0}", fps.ToString("f2"));
        }


        /// <summary>
        /// Because deltaTime is scaled by timeScale, their ratio gives the real per-frame rate.
        /// When the 0.5 s window runs out, fps becomes the mean of those samples, for example 60
        /// after 30 frames of 1/60 s. Until the first window ends, fps stays 0, so the text starts
        /// red.
        /// </summary>
        public override void OnUpdate()
        {
            timeleft -= Time.deltaTime;
            accum += Time.timeScale/Time.deltaTime;
            ++frames;

            if (timeleft <= 0.0)
            {
                fps = accum/frames;
                timeleft = updateInterval;
                accum = 0.0f;
                frames = 0;
            }

            if (fps > 30f)
            {
                Style.normal.textColor = Color.white;
            }
            else
            {
                Style.normal.textColor = Color.red;
            }
        }
    }
}
