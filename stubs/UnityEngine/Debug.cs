// Stand-in for UnityEngine.Debug: every log line goes to the console (the player log).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }
}
