// Stand-in for the Unity engine's Debug: writes to the console and reaches the registered log callback.
using System;

namespace UnityEngine
{
    public class Debug
    {
        /// <summary>
        /// Log, LogWarning and LogError pass the log callback an empty stack trace here, whereas
        /// Unity passes the caller's stack trace.
        /// </summary>
        public static void Log(object message) { Write(message, "", LogType.Log); }
        public static void LogWarning(object message) { Write(message, "", LogType.Warning); }
        public static void LogError(object message) { Write(message, "", LogType.Error); }
        public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }

        static bool inCallback;

        static void Write(object message, string stackTrace, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.WriteLine(prefix + text);
            Host.RaiseLogged(text, stackTrace, type);
            if (inCallback || Application.logCallback == null) return;
            inCallback = true;
            try { Application.logCallback(text, stackTrace, type); }
            finally { inCallback = false; }
        }
    }
}
