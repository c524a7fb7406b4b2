using System;
using System.Reflection;
using UnityEngine;

namespace Courage.Tests.Parts
{
    // Parts placed by hand in Unity: serialized fields are set here the way the inspector sets them.
    public abstract class PartsTest : EngineTest
    {
        protected static void Set(object target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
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
            base.Dispose();
        }
    }
}
