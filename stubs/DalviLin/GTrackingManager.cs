// Stands in for the local correction service (a COM server that can't be had here): its usage
// tracking. Every report is recorded with its arguments and written to the console.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Interop.DalviLin;

namespace DalviLin
{
    /// <summary>
    /// Each Report method passes its name and arguments to Record, which joins them into one line,
    /// appends that line to the static Reports list under a lock on the list and prints it after
    /// releasing the lock.
    /// </summary>
    [ComVisible(true)]
    [ProgId("DalviLin.GTrackingManager")]
    public class GTrackingManager : IGTrackingManager
    {
        /// <summary>
        /// Each report as "Name(arg, arg, ...)", in the order they arrived.
        /// </summary>
        public static readonly List<string> Reports = new List<string>();

        static void Record(string name, params object[] args)
        {
            string report = name + "(" + string.Join(", ", args) + ")";
            lock (Reports)
                Reports.Add(report);
            Console.WriteLine("[service] report " + report);
        }

        public void ReportSelectSuggestion2(string bstrAppName, string bstrToken, ushort nSuggestionIndex, string bstrSuggestion, string bstrSentence, ushort nTokenFromIndex, ushort nTokenToIndex, string bstrConfidence, string bstrCorrectionType)
        {
            Record("ReportSelectSuggestion2", bstrAppName, bstrToken, nSuggestionIndex, bstrSuggestion, bstrSentence, nTokenFromIndex, nTokenToIndex, bstrConfidence, bstrCorrectionType);
        }

        public void ReportContextMenuOpened(string bstrAppName, string bstrToken, string bstrSentence, ushort nTokenFromIndex, ushort nTokenToIndex, string bstrCorrectionType)
        {
            Record("ReportContextMenuOpened", bstrAppName, bstrToken, bstrSentence, nTokenFromIndex, nTokenToIndex, bstrCorrectionType);
        }

        public void ReportIgnoreCorrection2(string bstrAppName, string bstrToken, string bstrSentence, ushort nTokenFromIndex, ushort nTokenToIndex, string bstrCorrectionType)
        {
            Record("ReportIgnoreCorrection2", bstrAppName, bstrToken, bstrSentence, nTokenFromIndex, nTokenToIndex, bstrCorrectionType);
        }

        public void ReportAddToDictionary2(string bstrAppName, string bstrToken, string bstrSentence, ushort nTokenFromIndex, ushort nTokenToIndex)
        {
            Record("ReportAddToDictionary2", bstrAppName, bstrToken, bstrSentence, nTokenFromIndex, nTokenToIndex);
        }

        public void ReportGingerTheTextResponseTime3(string bstrAppName, string bstrSentence, uint nResponseTime, short nCorrectionType)
        {
            Record("ReportGingerTheTextResponseTime3", bstrAppName, bstrSentence, nResponseTime, nCorrectionType);
        }

        public void ReportEmailWithSignature(string bstrAppName, string bstrOperation, string bstrSignatureID, string bstrTimeSent)
        {
            Record("ReportEmailWithSignature", bstrAppName, bstrOperation, bstrSignatureID, bstrTimeSent);
        }
    }
}
