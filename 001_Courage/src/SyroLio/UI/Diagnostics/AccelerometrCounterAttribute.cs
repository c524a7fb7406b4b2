/*
 * Diagnostic label that shows the device acceleration on three axes, in white when its overall
 * magnitude is above 0.3 and in red otherwise.
 */
using UnityEngine;

namespace SyroLio.UI.Diagnostics
{
    public sealed class AccelerometrCounterAttribute : DiagnosticAttribute
    {
        public AccelerometrCounterAttribute()
        {
        }

        public AccelerometrCounterAttribute(DiagnosticColor color) : base(color)
        {
        }


        public override void OnStart()
        {
        }

        public override string ToString()
        {
            // The F specifier uses the current culture's default number of decimals.
            return string.Format("X:{0:F},Y:{1:F}, Z:{2:F}", Input.acceleration.x, Input.acceleration.y,
                Input.acceleration.z);
        }


        public override void OnUpdate()
        {
            if (Input.acceleration.magnitude > 0.3f)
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
