/*
 * Named loggers: each message goes to the engine log with the logger's name in front.
 */
using System.Collections.Generic;

namespace Nirvana
{
    /// <summary>
    /// A logger holds only its name and writes each error to Debug.LogError as "[name] message".
    /// </summary>
    public class Logger
    {
        private readonly string name;

        internal Logger(string name)
        {
            this.name = name;
        }

        public void LogError(string message)
        {
            UnityEngine.Debug.LogError("[" + name + "] " + message);
        }
    }

    public static class LogSystem
    {
        /// <summary>
        /// One logger per name: the first GetLogger call creates it, and later calls with the same
        /// name return that same instance.
        /// </summary>
        private static readonly Dictionary<string, Logger> loggers = new Dictionary<string, Logger>();

        public static Logger GetLogger(string name)
        {
            Logger logger;
            if (!loggers.TryGetValue(name, out logger))
            {
                logger = new Logger(name);
                loggers.Add(name, logger);
            }
            return logger;
        }
    }
}
