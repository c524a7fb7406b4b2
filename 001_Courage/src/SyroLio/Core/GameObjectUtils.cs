/*
 * Shortcuts on GameObject: one creates a GameObject by name, and the other is an extension that
 * forwards to MonoCommand.ExecuteOn with the given args.
 */
using UnityEngine;

namespace SyroLio.Core
{
    public static class GameObjectUtils
    {
        public static GameObject CreateGo(string name)
        {
            return new GameObject(name);
        }

        public static T ExecuteOn<T>(this GameObject go, params object[] args) where T : MonoCommand
        {
            return MonoCommand.ExecuteOn<T>(go, args);
        }
    }
}
