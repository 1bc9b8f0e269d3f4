// Stand-in for the game engine (UnityEngine): the log, printed on standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where log lines go; the log of a run is what the game writes here.</summary>
        public static Action<string> Sink = line => Console.Error.WriteLine(line);

        public static void Log(object message)
        {
            Sink("[log] " + message);
        }

        public static void LogWarning(object message)
        {
            Sink("[warning] " + message);
        }

        public static void LogError(object message)
        {
            Sink("[error] " + message);
        }

        public static void LogException(Exception exception)
        {
            Sink("[exception] " + exception);
        }
    }
}
