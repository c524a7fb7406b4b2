/*
 * Static logger that writes to the Unity console only for enabled channels. Callers fill the
 * public Channels list with enum values. IsChannelContains keeps a set of those values' names and
 * answers whether the message's channel, or a fallback channel, is enabled. The fallbacks All,
 * Exceptions and Test are looked up by name in the enum type of the first entry in Channels, so
 * they are null while that list is empty. Every message starts with Header, an optional time stamp
 * and the channel in brackets. LogWarning is the one method that skips the channel check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Diagnostics;

public static class MonoLog
{
    static MonoLog()
    {
        Header = string.Empty;
        IsUseTimeFormat = false;
        Channels = new List<Enum>();
        _channelsMap = new HashSet<string>();
    }

    public static List<Enum> Channels { get; private set; }

    private static HashSet<string> _channelsMap;

    public static string Header;
    public static bool IsUseTimeFormat;

    private static bool IsChannelContains(params Enum[] channels)
    {
        // The name set is rebuilt only when its size differs from Channels.Count. Null entries are
        // skipped and duplicate names collapse, and either keeps the sizes apart, so the set is
        // then rebuilt on every call. Names are compared, not values, so two enum types that share
        // a member name match each other.
        if (_channelsMap.Count != Channels.Count)
        {
            _channelsMap.Clear();
            foreach (Enum channel in Channels)
            {
                if (channel != null)
                    _channelsMap.Add(channel.ToString());
            }
        }

        foreach (Enum channel in channels)
        {
            // Fallbacks such as All come in as null when Channels is empty or its enum has no
            // member of that name.
            if (channel == null) continue;
            if (_channelsMap.Contains(channel.ToString())) return true;
        }
        return false;
    }

    [Obsolete("Use only for tests")]
    public static void Log(params object[] args)
    {
        if (IsChannelContains(new[] { Test, All }))
        {
            string message = BuildHeader(Test);
            if (args != null)
            {
                StringBuilder format = new StringBuilder();
                var argsList = new List<object>(args);
                // The first argument counts as a format string only if it is a string holding "{"
                // and at least one more argument follows. For example, Log("hp={0}", 5) logs
                // "hp=5", while Log(1, 2, 3) builds "{0},{1},{2}" and logs "1,2,3".
                bool containsFormat = args != null && args.Length > 1 && args[0] is string && ((string)args[0]).Contains("{");
                if (containsFormat)
                {
                    argsList.RemoveAt(0);
                    format = new StringBuilder((string)args[0]);
                }
                else
                {
                    bool divider = args.Length > 0;
                    for (int i = 0; i < args.Length; i++)
                    {
                        string div = (!divider || i >= args.Length - 1) ? string.Empty : ",";
                        format.Append("{" + i + "}" + div);
                    }
                }
                // If formatting throws, for instance because a placeholder index exceeds the
                // argument count, the unformatted format text is appended instead.
                try
                {
                    message += string.Format(format.ToString(), argsList.ToArray());
                }
                catch
                {
                    message += format.ToString();
                }
            }
            UnityEngine.Debug.Log(message);
        }
    }

    public static void Log(Enum channel, object message)
    {
        if (IsChannelContains(new[] { channel, All }))
        {
            string msg = string.Format("{0}{1}", BuildHeader(channel), message);
            UnityEngine.Debug.Log(msg);
        }
    }

    public static void Log(Enum channel, object message, Exception e)
    {
        // This overload does not fall back to All: it logs only when the channel itself or
        // Exceptions is enabled, and then writes the exception before the error line.
        if (IsChannelContains(new[] { channel, Exceptions }))
        {
            string msg = string.Format("{0}{1}", BuildHeader(channel), message);
            UnityEngine.Debug.LogException(e);
            UnityEngine.Debug.LogError(msg);
        }
    }

    public static void LogFormat(Enum channel, string format, params object[] args)
    {
        // The message is formatted before the channel check, so a bad format throws even when the
        // channel is disabled.
        Log(channel, string.Format(format, args));
    }

    public static void LogWarning(Enum channel, object message)
    {
        string msg = string.Format("{0}{1}", BuildHeader(channel), message);
        UnityEngine.Debug.LogWarning(msg);
    }

    public static void LogException(Exception e)
    {
        // Exceptions serves as the header channel and as the filter channel. The empty format
        // leaves only the header on the error line.
        LogException(Exceptions, e, string.Empty);
    }

    public static void LogError(object message)
    {
        if (IsChannelContains(new[] { Exceptions }))
        {
            string msg = string.Format("{0}{1}", BuildHeader(Exceptions), message);
            UnityEngine.Debug.LogError(msg);
        }
    }

    /// <summary>
    /// Enum.Parse throws when the first channel's enum type has no member of this name, and the
    /// catch turns that into null. The same rule holds for All and Test below.
    /// </summary>
    private static Enum Exceptions
    {
        get
        {
            try
            {
                return Channels.Count > 0 ? (Enum)Enum.Parse(Channels[0].GetType(), "Exceptions") : null;
            }
            catch
            {
                return null;
            }
        }
    }
    private static Enum All
    {
        get
        {
            try
            {
                return Channels.Count > 0 ? (Enum)Enum.Parse(Channels[0].GetType(), "All") : null;
            }
            catch
            {
                return null;
            }
        }
    }
    private static Enum Test
    {
        get
        {
            try
            {
                return Channels.Count > 0 ? (Enum)Enum.Parse(Channels[0].GetType(), "Test") : null;
            }
            catch
            {
                return null;
            }
        }
    }

    public static void LogException(Enum channel, Exception exception, string format, params object[] args)
    {
        // The message is written twice: once as an error line, and once as a new exception that
        // carries the stack text and keeps the original as its inner exception.
        if (IsChannelContains(new[] { channel, Exceptions, All }))
        {
            UnityEngine.Debug.LogError(BuildHeader(channel) + string.Format(format, args));
            string excMessage = BuildHeader(channel) + " stacktrace: " + StackTraceUtility.ExtractStringFromException(exception);
            UnityEngine.Debug.LogException(new Exception(excMessage, exception));
        }
    }

    private static string BuildHeader(Enum channel)
    {
        return (Header + GetTime() + "[" + channel + "]: ");
    }

    private static string GetTime()
    {
        // FFF drops trailing zeros, so a time of 12:03:44.500 prints as "12:03:44.5 ". With Header
        // "G " and channel Net, the full prefix reads "G 12:03:44.5 [Net]: ".
        return IsUseTimeFormat ? DateTime.Now.ToString("HH:mm:ss.FFF") + " " : string.Empty;
    }
}
