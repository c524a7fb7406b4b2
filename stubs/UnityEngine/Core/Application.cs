// Stand-in for Unity's Application, Debug, LogType, RuntimePlatform and StackTraceUtility.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Unity's LogType also has Assert, with value 1; this stub leaves it out.
    /// </summary>
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public enum RuntimePlatform { OSXEditor = 0, Android = 11 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        // Stand-in only: every URL passed to OpenURL, in order.
        public static readonly List<string> OpenedUrls = new List<string>();

        static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "Courage", "persistent");

        // Settable stand-in; like Unity's, the folder exists once asked for.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
            set { s_PersistentDataPath = value; }
        }

        public static string dataPath { get; } = Path.Combine(AppContext.BaseDirectory, "Data");
        /// <summary>
        /// Always Android here, whereas Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get; } = RuntimePlatform.Android;

        /// <summary>
        /// Only records the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); }

        internal static bool Listening { get { return logMessageReceived != null; } }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(type + ": " + condition + (type == LogType.Exception ? "\n" + stackTrace : ""));
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(Text(message), Trace(), LogType.Log); }
        public static void LogWarning(object message) { Application.Log(Text(message), Trace(), LogType.Warning); }
        public static void LogError(object message) { Application.Log(Text(message), Trace(), LogType.Error); }
        public static void LogException(Exception exception) { Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        static string Trace() { return Application.Listening ? Environment.StackTrace : ""; }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStringFromException(object exception)
        {
            var e = exception as Exception;
            return e == null ? "" : e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
        }
    }
}
