// Stand-in for Unity's Renderer, SpriteRenderer, Sprite and Material.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        Material[] _materials = new Material[0];

        // Unity hands out per-renderer copies of shared materials on first access of material(s).
        Material Own(int i)
        {
            var m = _materials[i];
            if (!ReferenceEquals(m, null) && !ReferenceEquals(m.owner, this))
            {
                m = _materials[i] = new Material(m) { name = m.name + " (Instance)", owner = this };
            }
            return m;
        }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { if (_materials.Length > 0) _materials[0] = value; else _materials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = (Material[])value.Clone(); }
        }

        public Material material
        {
            get { return _materials.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++) Own(i);
                return sharedMaterials;
            }
            set { sharedMaterials = value; }
        }

        /// <summary>
        /// A plain Renderer gives a zero-size box at its position here, while Unity's bounds come
        /// from the drawn geometry.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Bounds local = sprite.bounds;
                Vector3 c = local.center, e = local.extents;
                if (flipX) c.x = -c.x;
                if (flipY) c.y = -c.y;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z)));
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class Sprite : Object, IBlankAsset
    {
        public Texture2D texture;
        public Rect rect = new Rect(0f, 0f, 100f, 100f);
        public Vector2 pivot = new Vector2(50f, 50f);
        public float pixelsPerUnit = 100f;

        public Bounds bounds
        {
            get
            {
                Vector2 size = rect.size / pixelsPerUnit;
                Vector2 center = (rect.size * 0.5f - pivot) / pixelsPerUnit;
                return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
            }
        }

        // A prefab's blank sprite {"object":"Sprite","width":64,"height":64}: that many pixels, pivot at the centre.
        public void InitBlank(JsonElement json)
        {
            if (json.TryGetProperty("width", out JsonElement w) && json.TryGetProperty("height", out JsonElement h))
            {
                rect = new Rect(0f, 0f, w.GetSingle(), h.GetSingle());
                pivot = rect.size * 0.5f;
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Material : Object
    {
        [NonSerialized] internal Renderer owner;
        Dictionary<string, float> _floats = new Dictionary<string, float>();
        Dictionary<string, Color> _colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            _floats = new Dictionary<string, float>(source._floats);
            _colors = new Dictionary<string, Color>(source._colors);
            _textures = new Dictionary<string, Texture>(source._textures);
            _offsets = new Dictionary<string, Vector2>(source._offsets);
            _scales = new Dictionary<string, Vector2>(source._scales);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public void SetFloat(string name, float value) { _floats[name] = value; }
        public float GetFloat(string name) { _floats.TryGetValue(name, out float v); return v; }
        public void SetColor(string name, Color value) { _colors[name] = value; }
        public Color GetColor(string name) { _colors.TryGetValue(name, out Color v); return v; }
        public void SetTexture(string name, Texture value) { _textures[name] = value; }
        public Texture GetTexture(string name) { _textures.TryGetValue(name, out Texture v); return v; }
        public void SetTextureOffset(string name, Vector2 value) { _offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { _offsets.TryGetValue(name, out Vector2 v); return v; }
        public void SetTextureScale(string name, Vector2 value) { _scales[name] = value; }
        public Vector2 GetTextureScale(string name) { return _scales.TryGetValue(name, out Vector2 v) ? v : Vector2.one; }
    }
}
