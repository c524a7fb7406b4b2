using System;

namespace SyroLio.UI
{
    /// <summary>
    /// UI scene name attribute.
    /// </summary>
    public sealed class UISceneNameAttribute : Attribute
    {
        /// <summary>
        /// UIManager.Load passes this to SceneManager.LoadSceneAsync, so it must match a scene in
        /// the build.
        /// </summary>
        public readonly string Name;

        public UISceneNameAttribute(string name)
        {
            Name = name;
        }
    }
}
