/*
 * Checks that reporting an exception which wraps an inner one writes exactly one entry to the
 * Crash logger, with the outer exception's type and message set out before the inner one's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace SeamlessIE.Tests
{
    public class CrashReporterTests
    {
        [Fact]
        public void ReportWritesOuterAndInnerExceptionToTheCrashLog()
        {
            Assert.True(Log.IsInitialized());
            // Host.Logged captures the Crash logger only while Report runs, so the Single call
            // below also proves the whole exception chain goes out as one entry.
            IList<string> crash_log = Host.Logged("Crash", "${logger}|${message}",
                () => CrashReporter.Report(new InvalidOperationException("outer failure", new FormatException("inner failure"))));

            string report = crash_log.Single();
            Assert.StartsWith("Crash|", report);
            Assert.Contains("(Outer exception)", report);
            Assert.Contains("Exception Type:        System.InvalidOperationException", report);
            Assert.Contains("Exception Message:     outer failure", report);
            Assert.Contains("(Inner exception)", report);
            Assert.Contains("Exception Message:     inner failure", report);
            // Comparing the two positions fixes the order: a report that listed the inner
            // exception first would fail here.
            Assert.True(report.IndexOf("outer failure") < report.IndexOf("inner failure"));
        }
    }
}
