using System;

namespace SyroLio.Core
{
    /// <summary>
    /// On a pop-up type: opening it closes the instance already open.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SingletoneAttribute : Attribute
    {
    }
}
