// Stands in for the Unity engine: Debug, writing to the console.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true here, where Unity gives true only in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        /// <summary>
        /// The context is ignored, where Unity uses it to highlight the object in the Editor
        /// console.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            LogException(exception, null);
        }

        public static void LogException(Exception exception, Object context)
        {
            string text = exception.GetType().FullName + ": " + exception.Message;
            Console.Error.WriteLine(text);
            Console.Error.WriteLine(exception.StackTrace);
            Application.RaiseLog(text, exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write(LogType.Assert, "Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Write(LogType.Assert, message);
            }
        }

        public static void Break()
        {
            // Unity pauses the Editor and does nothing in a player, but this stub logs a warning.
            Write(LogType.Warning, "Debug.Break: the player does not pause.");
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
            {
                Console.Out.WriteLine(text);
            }
            else
            {
                Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : "Error: ") + text);
            }
            if (Application.HasLogListeners)
            {
                Application.RaiseLog(text, new StackTrace(2, false).ToString(), type);
            }
        }
    }
}
