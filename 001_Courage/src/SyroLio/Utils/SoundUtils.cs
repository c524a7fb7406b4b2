using System;

namespace SyroLio
{
    public static class SoundUtils
    {
        /// <summary>
        /// 1 gives 0 dB, 0.5 about -6 dB; 0 and below give the -80 dB floor.
        /// </summary>
        public static float LinearToDecibel(float linear)
        {
            return linear > 0.0001f ? 20f * (float)Math.Log10(linear) : -80f;
        }
    }
}
