using System;
using System.Linq;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace SeamlessIE.Tests
{
    public class CrashReporterTests
    {
        [Fact]
        public void ReportWritesOuterAndInnerExceptionToTheCrashLog()
        {
            Assert.True(Log.IsInitialized());
            MemoryTarget crash_log = new MemoryTarget { Name = "crash_memory", Layout = "${logger}|${message}" };
            LogManager.Configuration.AddRuleForAllLevels(crash_log, "Crash");
            LogManager.ReconfigExistingLoggers();
            try
            {
                CrashReporter.Report(new InvalidOperationException("outer failure", new FormatException("inner failure")));
            }
            finally
            {
                LogManager.Configuration.RemoveTarget(crash_log.Name);
            }

            string report = crash_log.Logs.Single();
            Assert.StartsWith("Crash|", report);
            Assert.Contains("(Outer exception)", report);
            Assert.Contains("Exception Type:        System.InvalidOperationException", report);
            Assert.Contains("Exception Message:     outer failure", report);
            Assert.Contains("(Inner exception)", report);
            Assert.Contains("Exception Message:     inner failure", report);
            Assert.True(report.IndexOf("outer failure") < report.IndexOf("inner failure"));
        }
    }
}
