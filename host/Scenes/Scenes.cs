// What Unity's build settings and scene files gave: each scene name with the builder of that scene's own objects.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Courage.Host
{
    public static class Scenes
    {
        public static void RegisterAll()
        {
            Register("Menu", MenuScene.Build);
            Register("Stories", StoriesScene.Build);
            Register("Game", GameScene.Build);
        }

        static void Register(string name, Action build)
        {
            SceneManager.Register(name, () =>
            {
                Console.WriteLine("[scene] " + name + " loaded");
                build();
            });
        }

        // A UI node under parent with the given components.
        internal static GameObject Node(string name, GameObject parent, params Type[] components)
        {
            var types = new Type[components.Length + 1];
            types[0] = typeof(RectTransform);
            components.CopyTo(types, 1);
            var go = new GameObject(name, types);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            return go;
        }

        internal static Button Button(string name, GameObject parent)
        {
            return Node(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        }

        // Sets a serialized field the way the Inspector does, private ones included.
        internal static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
