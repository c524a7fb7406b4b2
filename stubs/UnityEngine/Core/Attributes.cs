// Stand-in for Unity's script attributes (SerializeField, RequireComponent, ...) and ScriptableObject.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    // AddComponent adds the listed (non-abstract) types first when the object lacks them.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1;
        /// <summary>
        /// Unity also has a three-type constructor; this stub takes at most two.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public abstract class PropertyAttribute : Attribute { }

    public sealed class TextAreaAttribute : PropertyAttribute
    {
        /// <summary>
        /// Unity's also has a (minLines, maxLines) constructor, which is missing here.
        /// </summary>
        public TextAreaAttribute() { }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            foreach (string message in new[] { "Awake", "OnEnable" })
                Engine.FindMethod(type, message)?.Invoke(so, null);
            return so;
        }
    }
}
