// Stand-in for Unity's Debug (UnityEngine); see README. Everything is written to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(message); }
        public static void LogWarning(object message) { Write(message); }
        public static void LogError(object message) { Write(message); }

        private static void Write(object message)
        {
            Console.Error.WriteLine(message != null ? message.ToString() : "Null");
        }
    }
}
