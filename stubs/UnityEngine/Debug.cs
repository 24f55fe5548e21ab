// Stand-in for the Unity engine's Debug (engine not rebuilt): log lines go to standard error while unityLogger.logEnabled.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();
        public static void Log(object message) => Write(message);
        public static void LogWarning(object message) => Write(message);
        public static void LogError(object message) => Write(message);

        static void Write(object message)
        {
            if (unityLogger.logEnabled) Console.Error.WriteLine(message ?? "Null");
        }
    }

    public class Logger
    {
        public bool logEnabled { get; set; } = true;
    }
}
