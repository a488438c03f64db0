/*
 * Turns an exception into a plain-text crash report and writes it to the crash log at error level.
 * The report starts with one header of environment facts: time, OS, CLR version, and the executing
 * assembly's full name and version. It then adds one block per exception in the InnerException
 * chain, outermost first.
 */
using System;
using System.Reflection;

namespace SeamlessIE
{
    internal static class CrashReporter
    {
        /// <summary>
        /// "{0:U}" is the universal full date/time format, so the local DateTime.Now passed in is
        /// printed converted to UTC.
        /// </summary>
        private static string general_template =
            @"
Date and Time:         {0:U}

Operating System:      {1}
CLR Version:           {2}

Assembly Full Name:    {3}
Assembly Version:      {4}
";
        private static string exception_template =
            @"
({0} exception)
Exception Source:      {1}
Exception Type:        {2}
Exception Message:     {3}
Exception Target Site: {4}

---- Stack Trace Start ----
{5}
---- Stack Trace End ------
";

        /// <summary>
        /// The report is written as a single Error entry on the crash logger, so header and all
        /// exception blocks stay together.
        /// </summary>
        public static void Report(Exception e)
        {
            String report = BuildReport(e);

            Log.Crash.Error(report);
        }

        private static String BuildReport(Exception e)
        {
            // The header is written once, then the exception chain starting with the label
            // "Outer".
            return BuildGeneral() + BuildException(e, "Outer");
        }

        private static String BuildGeneral()
        {
            return String.Format(  general_template,
                                   System.DateTime.Now,
                                   System.Environment.OSVersion.VersionString,
                                   System.Environment.Version,
                                   AssemblyFullName,
                                   AssemblyVersion
                                );
        }

        private static String BuildException(Exception e, String scope)
        {
            String output = String.Format(  exception_template,
                                            scope,
                                            e.Source,
                                            e.GetType(),
                                            e.Message,
                                            e.TargetSite,
                                            e.StackTrace
                                         );

            // Recursion walks the whole InnerException chain; an exception with two nested causes
            // yields three blocks labelled Outer, Inner, Inner.
            if (e.InnerException != null)
                output += BuildException(e.InnerException, "Inner");

            return output;
        }

        private static String AssemblyFullName
        {
            get { return GetAssemblyName().FullName; }
        }

        private static String AssemblyVersion
        {
            get { return GetAssemblyName().Version.ToString(); }
        }

        private static AssemblyName GetAssemblyName()
        {
            // GetExecutingAssembly names the assembly containing this code, which both properties
            // above read.
            return Assembly.GetExecutingAssembly().GetName();
        }
    }
}
