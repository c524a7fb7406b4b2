using System.Reflection;
using UnityEngine;

namespace Courage.Tests.Parts
{
    // Parts placed by hand in Unity: serialized fields are set here the way the inspector sets them.
    public abstract class PartsTest : EngineTest
    {
        protected static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        // An inactive object wakes its components only when activated, after the fields are set.
        protected static GameObject Inactive(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        public override void Dispose()
        {
            Frames.CallOnGUI = false;
            Input.acceleration = Vector3.zero;
            base.Dispose();
        }
    }
}
