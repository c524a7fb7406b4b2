// Stand-in for Unity's Resources: loads assets from <base>/Resources/<path>.json (fallback: 001_Courage/Resources found up from the current or base folder).
//
// Prefab format (one asset per file, comments and trailing commas allowed):
//   GameObject node: { "name": "Girl", "active": true, "tag": "Girl", "layer": 8, "rect": false, "position": {"x":0,"y":0,"z":0} (local),
//       ("rect": {"anchorMin": {"x":0,"y":0}, ...} makes a RectTransform with those members),
//       "components": [ { "type": "Full.Type.Name" (or a UnityEngine / UnityEngine.UI / UnityEngine.Audio short name), "fields": { "member": value, ... } } ],
//       "children": [ node, ... ] }
//     The root's name defaults to the file name. Members are fields of any visibility, auto-property names or settable properties.
//   Other asset: { "object": "TypeName", "name": "X", "fields": {...}, ...extra keys } (ScriptableObject, Sprite, AudioClip, ...);
//     a type implementing IBlankAsset gets the whole JSON object in InitBlank first.
//   Values: numbers, bools, strings (enums by name), null; arrays for T[] / List<T>; {"x":..,"y":..} style objects for structs
//     and plain classes (members by name); {"ref":"Child/Sub"} = an object (or its component of the field's type) in the same
//     prefab by path from the root ("" = root); {"object":"Sprite","width":64,"height":64} = an inline asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    // Implemented by asset stand-ins that a prefab can create blank ({"object":"Sprite","width":64,"height":64}).
    public interface IBlankAsset
    {
        void InitBlank(JsonElement json);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static string s_Root;
        static readonly JsonDocumentOptions s_Options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        /// <summary>
        /// Unity's Resources.Load reads assets built into the player, but this stub parses
        /// Root/path.json on the first call for a path and then returns the same cached object. A
        /// missing file returns null without being cached, so it is checked again on every call.
        /// </summary>
        public static Object Load(string path)
        {
            if (s_Cache.TryGetValue(path, out Object cached))
                return cached;
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file))
                return null;
            JsonElement json = JsonDocument.Parse(File.ReadAllText(file), s_Options).RootElement;
            if (json.TryGetProperty("object", out _))
                return s_Cache[path] = CreateAsset(json, null, Path.GetFileName(path));
            var pairs = new List<(Component, JsonElement)>();
            GameObject root = BuildNode(json, null, Path.GetFileName(path), pairs);
            s_Cache[path] = root;
            foreach (var (c, fields) in pairs)
            {
                if (fields.ValueKind == JsonValueKind.Object)
                    SetMembers(c, fields, root);
                if (!(c is Transform))
                    Cloner.FillNulls(c);
            }
            return root;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        internal static void ClearCache() { s_Cache.Clear(); }

        static string Root
        {
            get
            {
                if (s_Root != null)
                    return s_Root;
                s_Root = Path.Combine(AppContext.BaseDirectory, "Resources");
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(start); d != null && !Directory.Exists(s_Root); d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "001_Courage", "Resources")))
                            s_Root = Path.Combine(d.FullName, "001_Courage", "Resources");
                return s_Root;
            }
        }

        static GameObject BuildNode(JsonElement n, GameObject parent, string defaultName, List<(Component, JsonElement)> pairs)
        {
            JsonElement rect = Get(n, "rect");
            var go = new GameObject(Str(n, "name") ?? defaultName, rect.ValueKind == JsonValueKind.True || rect.ValueKind == JsonValueKind.Object, true);
            go.m_ActiveSelf = Get(n, "active").ValueKind != JsonValueKind.False;
            go.tag = Str(n, "tag") ?? go.tag;
            if (n.TryGetProperty("layer", out JsonElement layer))
                go.layer = layer.GetInt32();
            Transform t = go.m_Transform;
            if (parent != null)
            {
                t.m_Parent = parent.m_Transform;
                parent.m_Transform.m_Children.Add(t);
            }
            if (rect.ValueKind == JsonValueKind.Object)
                pairs.Add((t, rect));
            if (n.TryGetProperty("position", out JsonElement pos))
                t.m_LocalPosition = (Vector3)Convert(pos, typeof(Vector3), null);
            if (n.TryGetProperty("components", out JsonElement comps))
            {
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    string typeName = Str(c, "type");
                    Type type = FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        Debug.LogError("The referenced script (" + typeName + ") on " + go.name + " is missing!");
                        continue;
                    }
                    var comp = (Component)Activator.CreateInstance(type, true);
                    Engine.Attach(go, comp);
                    pairs.Add((comp, Get(c, "fields")));
                }
            }
            if (n.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                    BuildNode(child, go, "GameObject", pairs);
            return go;
        }

        static Object CreateAsset(JsonElement json, GameObject root, string defaultName = "")
        {
            string typeName = Str(json, "object");
            Type type = FindType(typeName);
            if (type == null)
            {
                Debug.LogError("Unknown asset type " + typeName);
                return null;
            }
            Object o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            (o as IBlankAsset)?.InitBlank(json);
            o.name = Str(json, "name") ?? o.name ?? defaultName;
            if (json.TryGetProperty("fields", out JsonElement fields))
                SetMembers(o, fields, root);
            Cloner.FillNulls(o);
            return o;
        }

        static void SetMembers(object target, JsonElement fields, GameObject root)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
                SetMember(target, p.Name, p.Value, root);
        }

        /// <summary>
        /// Unity's serializer fills only serialized fields. This stub sets any field of any
        /// visibility, an auto-property's backing field or any writable property, searching from
        /// the most derived type up. If nothing matches it logs a warning and goes on.
        /// </summary>
        static void SetMember(object target, string name, JsonElement v, GameObject root)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly) ?? t.GetField("<" + name + ">k__BackingField", all | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, Convert(v, f.FieldType, root));
                    return;
                }
                PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(v, p.PropertyType, root));
                    return;
                }
            }
            Debug.LogWarning("Prefab member " + name + " not found on " + target.GetType().FullName);
        }

        static object Convert(JsonElement v, Type t, GameObject root)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            switch (v.ValueKind)
            {
                case JsonValueKind.Null:
                    return null;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return v.GetBoolean();
                case JsonValueKind.Number:
                    return t.IsEnum ? Enum.ToObject(t, v.GetInt64()) : System.Convert.ChangeType(v.GetDouble(), t == typeof(object) ? typeof(float) : t, CultureInfo.InvariantCulture);
                case JsonValueKind.String:
                    return t.IsEnum ? Enum.Parse(t, v.GetString()) : System.Convert.ChangeType(v.GetString(), t == typeof(object) ? typeof(string) : t, CultureInfo.InvariantCulture);
                case JsonValueKind.Array:
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var items = new List<object>();
                    foreach (JsonElement e in v.EnumerateArray())
                        items.Add(Convert(e, et, root));
                    if (t.IsArray)
                    {
                        var arr = Array.CreateInstance(et, items.Count);
                        for (int i = 0; i < items.Count; i++)
                            arr.SetValue(items[i], i);
                        return arr;
                    }
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (object o in items)
                        list.Add(o);
                    return list;
            }
            if (v.TryGetProperty("ref", out JsonElement path))
            {
                Transform found = path.GetString().Trim('/', '.') == "" ? root.m_Transform : root.m_Transform.Find(path.GetString());
                if (found == null)
                {
                    Debug.LogWarning("Prefab reference " + path.GetString() + " not found in " + root.name);
                    return null;
                }
                return t == typeof(GameObject) || t == typeof(Object) ? found.gameObject : found.gameObject.GetComponent(t);
            }
            if (v.TryGetProperty("object", out _))
                return CreateAsset(v, root);
            object value = Cloner.Create(t);
            SetMembers(value, v, root);
            if (!t.IsValueType)
                Cloner.FillNulls(value);
            return value;
        }

        static JsonElement Get(JsonElement e, string key) { return e.TryGetProperty(key, out JsonElement v) ? v : default(JsonElement); }
        static string Str(JsonElement e, string key) { return e.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null; }

        internal static Type FindType(string name)
        {
            if (name == null)
                return null;
            if (s_Types.TryGetValue(name, out Type found))
                return found;
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (string full in new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name, "UnityEngine.Audio." + name })
                foreach (Assembly a in asms)
                    found = found ?? a.GetType(full);
            return s_Types[name] = found;
        }
    }
}
