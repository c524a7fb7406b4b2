// Stand-in for Unity's Camera (orthographic projection), Screen, SleepTimeout, Canvas and CanvasGroup.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        float _aspect = -1f;

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")); }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }

        public float aspect
        {
            get { return _aspect > 0f ? _aspect : pixelRect.width / pixelRect.height; }
            set { _aspect = value; }
        }

        /// <summary>
        /// Always an orthographic projection, with no perspective mode as Unity's Camera has.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Rect pr = pixelRect;
            return new Vector3(pr.x + (local.x / (orthographicSize * aspect) + 1f) * 0.5f * pr.width,
                pr.y + (local.y / orthographicSize + 1f) * 0.5f * pr.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect pr = pixelRect;
            var local = new Vector3(((position.x - pr.x) / pr.width * 2f - 1f) * orthographicSize * aspect,
                ((position.y - pr.y) / pr.height * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        // The screen image as the main camera draws it: its background, then each visible sprite's bounds
        // (tinted by its color and sprite texture) by sorting order. RGBA, bottom row first.
        internal static byte[] RenderScreen()
        {
            int w = Screen.width, h = Screen.height;
            var buf = new byte[w * h * 4];
            Camera cam = main;
            if (cam == null) return buf;
            Rect pr = cam.pixelRect;
            Paint(buf, pr.xMin, pr.yMin, pr.xMax, pr.yMax, (u, v) => cam.backgroundColor, false);
            var sprites = FindObjectsOfType<SpriteRenderer>().Where(r => r.enabled && r.sprite != null).OrderBy(r => r.sortingOrder);
            foreach (var r in sprites)
            {
                Bounds b = r.bounds;
                Vector3 a = cam.WorldToScreenPoint(b.min), c = cam.WorldToScreenPoint(b.max);
                Sprite s = r.sprite;
                Paint(buf, Math.Min(a.x, c.x), Math.Min(a.y, c.y), Math.Max(a.x, c.x), Math.Max(a.y, c.y), (u, v) =>
                {
                    Color col = r.color;
                    if (s.texture == null) return col;
                    if (r.flipX) u = 1f - u;
                    if (r.flipY) v = 1f - v;
                    Texture2D t = s.texture;
                    int tx = Math.Clamp((int)(s.rect.x + u * s.rect.width), 0, t.width - 1), ty = Math.Clamp((int)(s.rect.y + v * s.rect.height), 0, t.height - 1);
                    int i = (ty * t.width + tx) * 4;
                    return new Color(col.r * t.Pixels[i] / 255f, col.g * t.Pixels[i + 1] / 255f, col.b * t.Pixels[i + 2] / 255f, col.a * t.Pixels[i + 3] / 255f);
                }, true);
            }
            return buf;
        }

        static void Paint(byte[] buf, float x0, float y0, float x1, float y1, Func<float, float, Color> color, bool blend)
        {
            int w = Screen.width, h = Screen.height;
            int xa = Math.Max(0, (int)Math.Round(x0)), xb = Math.Min(w, (int)Math.Round(x1)), ya = Math.Max(0, (int)Math.Round(y0)), yb = Math.Min(h, (int)Math.Round(y1));
            for (int y = ya; y < yb; y++)
            {
                for (int x = xa; x < xb; x++)
                {
                    Color c = color((x + 0.5f - x0) / (x1 - x0), (y + 0.5f - y0) / (y1 - y0));
                    int i = (y * w + x) * 4;
                    float k = blend ? Math.Clamp(c.a, 0f, 1f) : 1f;
                    buf[i] = (byte)(Math.Clamp(c.r, 0f, 1f) * 255f * k + buf[i] * (1f - k));
                    buf[i + 1] = (byte)(Math.Clamp(c.g, 0f, 1f) * 255f * k + buf[i + 1] * (1f - k));
                    buf[i + 2] = (byte)(Math.Clamp(c.b, 0f, 1f) * 255f * k + buf[i + 2] * (1f - k));
                    buf[i + 3] = blend ? (byte)Math.Max(buf[i + 3], k * 255f) : (byte)(Math.Clamp(c.a, 0f, 1f) * 255f);
                }
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, while Unity reports the real window or display size.
        /// </summary>
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
