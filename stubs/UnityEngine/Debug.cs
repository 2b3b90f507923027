// Stand-in for UnityEngine.Debug (writes to standard error).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string type, object message) => Console.Error.WriteLine(type + (message?.ToString() ?? "Null"));
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception e) => Write("Exception: ", e);
    }
}
