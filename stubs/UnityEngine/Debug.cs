// Stand-in for Unity's Debug (UnityEngine); see README. Everything is written to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(message); }
        public static void Log(object message, Object context) { Write(message); }
        public static void LogWarning(object message) { Write(message); }
        public static void LogWarning(object message, Object context) { Write(message); }
        public static void LogError(object message) { Write(message); }
        public static void LogError(object message, Object context) { Write(message); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        private static void Write(object message)
        {
            Console.Error.WriteLine(message != null ? message.ToString() : "Null");
        }
    }
}
