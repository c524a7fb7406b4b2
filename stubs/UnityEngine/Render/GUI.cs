// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIUtility, TextAnchor) and Gizmos: texts drawn are recorded, no pixels.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        MiddleCenter = 4,
        MiddleRight = 5
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public float fixedWidth;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState(), hover = new GUIStyleState();

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fixedWidth = other.fixedWidth;
            alignment = other.alignment;
            normal.textColor = other.normal.textColor;
            active.textColor = other.active.textColor;
            focused.textColor = other.focused.textColor;
            hover.textColor = other.hover.textColor;
        }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle { alignment = TextAnchor.MiddleCenter };
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Kept in memory here; Unity reads and writes the system clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class GUI
    {
        static readonly List<string> _clicks = new List<string>();
        static int _frame = -1;

        // Stand-in: the texts drawn (buttons, labels, boxes, fields) in the last frame that drew any.
        public static readonly List<string> Drawn = new List<string>();

        internal static string Draw(string text)
        {
            if (_frame != Time.frameCount)
            {
                Drawn.Clear();
                _frame = Time.frameCount;
            }
            Drawn.Add(text);
            return text;
        }

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static GUISkin skin { get; } = new GUISkin();

        // Stand-in: the next Button drawn with this text reports a click.
        public static void SimulateClick(string label) { _clicks.Add(label); }

        public static bool Button(Rect position, string text) { return _clicks.Remove(Draw(text)); }
        public static bool Button(Rect position, string text, GUIStyle style) { return _clicks.Remove(Draw(text)); }
        public static void Label(Rect position, string text) { Draw(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Draw(text); }
        public static void Box(Rect position, string text) { Draw(text); }
        public static string TextField(Rect position, string text) { return Draw(text); }
        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue) { return value; }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Label(string text) { GUI.Draw(text); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// Draws nothing here, while Unity draws these in the Scene view during gizmo drawing.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
