// Stand-in for the engine's Debug log: writes to the console.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Console logging.
    /// </summary>
    public static class Debug
    {
        public static void Log(object p_message) => Console.WriteLine(p_message);
        public static void LogError(object p_message) => Console.WriteLine("[Error] " + p_message);
    }
}
