/*
 * Diagnostic label showing the managed heap size in whole megabytes. GetTotalMemory(true) forces a
 * collection each time the text is read, and integer division truncates, so 5,500,000 bytes shows
 * as 5.
 */
using System;

namespace SyroLio.UI.Diagnostics
{
    public sealed class MemoryCounterAttribute : DiagnosticAttribute
    {
        public MemoryCounterAttribute(DiagnosticColor color) : base(color)
        {
        }

        public override void OnUpdate()
        {
        }

        public override void OnStart()
        {
        }

        public override string ToString()
        {
            return String.Format("{0}", GC.GetTotalMemory(true)/1024/1024);
        }
    }
}
