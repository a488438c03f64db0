/*
 * The static constructor runs once, before any logger is first used. It loads SeamlessIE.nlog from
 * the assembly's folder only when that file exists, then obtains four named loggers.
 */
using System;
using System.IO;
using NLog;
using NLog.Config;

namespace SeamlessIE
{
    /// <summary>
    /// The add-in's loggers, configured from SeamlessIE.nlog beside SeamlessIE.dll.
    /// </summary>
    static class Log
    {
        public static readonly Logger Main;
        public static readonly Logger Cron;
        public static readonly Logger Time;
        public static readonly Logger Crash;

        static Log()
        {
            string config = Path.Combine(Path.GetDirectoryName(typeof(Log).Assembly.Location), "SeamlessIE.nlog");
            if (File.Exists(config))
            {
                LogManager.Configuration = new XmlLoggingConfiguration(config);
            }
            Main = LogManager.GetLogger("Main");
            Cron = LogManager.GetLogger("Cron");
            Time = LogManager.GetLogger("Time");
            Crash = LogManager.GetLogger("Crash");
        }

        public static bool IsInitialized()
        {
            // True when NLog holds any configuration, whether loaded above or set elsewhere.
            return LogManager.Configuration != null;
        }
    }
}
