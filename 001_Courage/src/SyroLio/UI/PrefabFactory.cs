/*
 * Creates scene instances of prefabs loaded from Resources and returns the requested component or
 * the GameObject. Overloads without a path build one from the type through PathByType, and enum
 * keys append the member name to their enum type's path. Every path-based overload goes through
 * InstatiatePrefab, which logs a warning and returns null when nothing loads. The GameObject
 * overload skips Resources and clones a prefab the caller already holds.
 */
using UnityEngine;
using System;

namespace SyroLio.UI
{
    public static class PrefabFactory
    {
        /// <summary>
        /// Создает на сцене экземпляр префаба и возращает запрошенный компонент из объекта.
        /// </summary>
        /// <typeparam name='T'>
        /// Тип выходного компонента.
        /// </typeparam>
        /// <returns>
        /// Компонент типа запрошенного типа <typeparamref name="T"/>.
        /// </returns>
        public static T CreateInstance<T>() where T : Component
        {
            var path = PathByType(typeof(T));
            return (T)CreateInstance(typeof(T), path);
        }

        public static T CreateInstance<T>(string path) where T : Component
        {
            return (T)CreateInstance(typeof(T), path);
        }

        public static Component CreateInstance(Type type)
        {
            return CreateInstance(type, PathByType(type));
        }

        public static Component CreateInstance(Type type, string path)
        {
            // A null prefab ends here with a second warning that names the type; when the prefab
            // loads but lacks the component, GetComponent yields null instead.
            var result = InstatiatePrefab(path);
            if (null == result)
            {
                MonoLog.LogWarning(MonoLogChannel.Core, string.Format("Not found prefab of type: {0}, by path: {1}", type, path));
                return null;
            }
            return result.GetComponent(type);
        }

        public static GameObject CreateInstance(Enum key)
        {
            // Each enum type maps to a folder and each member to a prefab in it, and the instance
            // is renamed after the member.
            var path = PathByType(key.GetType()) + "/" + key.ToString();
            GameObject result = InstatiatePrefab(path);
            if (null != result)
            {
                result.name = key.ToString();
            }
            return result;
        }

        public static T CreateInstance<T>(GameObject prefab) where T : Component
        {
            var go = GameObject.Instantiate(prefab);
            // Renaming after the component type replaces the name Unity gives clones by default.
            go.name = typeof(T).Name;
            return go.GetComponent<T>();
        }

        public static GameObject InstatiatePrefab(string path)
        {
            var result = Resources.Load(path);
            if (null == result)
            {
                MonoLog.LogWarning(MonoLogChannel.Core, "Not found prefab by path " + path);
                return null;
            }
            // The cast throws if the asset at the path is not a GameObject.
            return (GameObject)GameObject.Instantiate(result);
        }

        /// <summary>
        /// Получает относительный путь до prefab по его типу.
        /// </summary>
        /// <returns>
        /// Относительный путь до prefab.
        /// </returns>
        /// <param name='type'>
        /// Тип компонента.
        /// </param>
        private static string PathByType(Type type)
        {
            // Example trace with a last namespace part "Popups" and type "ShopViewController":
            // dropping "Controller" gives ".ShopView", dropping the "View" suffix gives ".Shop",
            // appending gives "Popups.Shop", and the dots become slashes, giving "Popups/Shop".
            var namespaceParts = StringUtil.Split(type.Namespace, "UI.");
            string path = namespaceParts[namespaceParts.Length - 1];
            path = "." + type.Name.Replace("Controller", string.Empty);
            if (path.EndsWith("View"))
                path = path.Remove(path.Length - "View".Length, "View".Length);
            // Removing any existing copy of the suffix first keeps the name from doubling, so a
            // last part of "Popups.Shop" still ends as "Popups/Shop".
            namespaceParts[namespaceParts.Length - 1] = namespaceParts[namespaceParts.Length - 1].Replace(path, string.Empty) + path;
            path = namespaceParts[namespaceParts.Length - 1];
            path = path.Replace(".", "/");

            return path;
        }
    }
}
