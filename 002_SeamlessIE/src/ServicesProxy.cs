/*
 * Wraps the controller, user-management, tracking and correction service objects behind methods
 * that log failures instead of throwing to callers. Each method that catches InvalidCastException
 * also calls Cleanup. Correction results arrive as a JSON string in a notification handler, are
 * parsed into ginger.TextCorrection objects, and are handed to GTT_callback. Queries for license,
 * connection, init, language and user are throttled by a per-key tick deadline, so repeats within
 * 5 seconds return cached values. Those cached values and flags are static and shared by every
 * instance, while the service objects and deadlines belong to each instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamlessIE
{
    partial class ServicesProxy
    {
        /// <summary>
        /// DateTime ticks are 100 ns, so 10000 ticks make one millisecond; every deadline here is
        /// compared against DateTime.UtcNow.Ticks.
        /// </summary>
        private const long MS_TICKS = 10000;
        private const long SECOND = 10000000;
        /// <summary>
        /// 5 * 10000 * 1000 = 50,000,000 ticks, the throttle window added to UtcNow for each
        /// throttled query.
        /// </summary>
        private const long TIMEOUT = 5 * MS_TICKS * 1000; // 5 Seconds.
        private const long FAILURE_TIMEOUT = 60 * MS_TICKS * 1000; // 1 Minute.
        /// <summary>
        /// Receives the original sentence and its parsed corrections; invoked only when a response
        /// yields a non-empty corrections array.
        /// </summary>
        public GingerTheTextDone GTT_callback;
        private Interop.DalviLin.ServicesController controller;
        private Interop.DalviLin.IGUserManagement user_mgmt;
        private Interop.DalviLin.IGTrackingManager tracking;
        private Interop.DalviLin.GCorrectionServices oCorrectionServicesClass;
        /// <summary>
        /// Keyed by "license", "connection", "init", "lang" and "user"; each value is the tick
        /// count before which that query is not repeated.
        /// </summary>
        private Dictionary<string, long> timeout = new Dictionary<string, long>();
        /// <summary>
        /// Starts true, so IsCorrectionServerOnline reports online without asking until
        /// ValidateConnectionState clears it.
        /// </summary>
        private static bool connection_status = true;
        /// <summary>
        /// Once a successful Init sets it, it stays true and every later Init returns true at once.
        /// </summary>
        private static bool is_init = false;
        private static string user_id = "";
        /// <summary>
        /// Fallback language, returned whenever the service cannot be asked or answers empty.
        /// </summary>
        private static string lang = "US";
        private static ServicesProxy.LicenseStatus license = ServicesProxy.LicenseStatus.unknown;
        /// <summary>
        /// Starts true so the first license query forces a refresh; it stays true after a failed
        /// call so the next query forces one too.
        /// </summary>
        private static bool license_refresh = true;

        /// <summary>
        /// A missing key yields 0, which every current tick count exceeds, so the first query for
        /// any key goes through.
        /// </summary>
        private long Timeout(string key)
        {
            if (!timeout.ContainsKey(key))
                return 0;

            return timeout[key];
        }

        /// <summary>
        /// Only logs the flag it receives; no other action is taken.
        /// </summary>
        public void OnBeforeShutdownEventHandlerEvent(Boolean bOffOn)
        {
            try
            {
                Log.Main.Warn("OnBeforeShutdownEventHandlerEvent Off{0}.", bOffOn);
            }
            catch (Exception e)
            {
                Log.Main.WarnException("OnBeforeShutdownEventHandlerEvent Exception", e);
            }
        }

        void oCorrectionServicesClass_OnNotifyGingerTheTextFailed(string bstrBookmark)
        {
            try
            {
                Log.Main.Warn("GingerTheTextFailed for key{0}.", bstrBookmark);
            }
            catch (Exception e)
            {
                Log.Main.WarnException("oCorrectionServicesClass_OnNotifyGingerTheTextFailed Exception", e);
            }
        }
        void oCorrectionServicesClass_OnNotifyGingerTheTextFailed2(string bstrBookmark, string strSentence, Int32 nError, string strErrorInfo)
        {
            try
            {
                Log.Main.Warn("GingerTheTextFailed2 for key{0} Error[{1}].", bstrBookmark, strErrorInfo);
            }
            catch (Exception e)
            {
                Log.Main.WarnException("oCorrectionServicesClass_OnNotifyGingerTheTextFailed Exception", e);
            }
        }

        /// <summary>
        /// Fills one ginger.Correction from one response element and returns false on a missing
        /// Suggestions or Mistakes array or on any exception, leaving oCurrentCorrection partly
        /// filled. Absent scalar fields fall back to Confidence 1, Type 1, From 0 and To 0.
        /// </summary>
        private Boolean ParseCorrection(JObject joCorrection, ginger.Correction oCurrentCorrection, string strSentence)
        {
            try
            {
                //Confidence
                int Confidence = int.Parse("1");
                if (joCorrection["Confidence"] != null)
                    Confidence = (int)joCorrection["Confidence"];

                //From
                int MistakeTextFromIndex = int.Parse("0");
                if (joCorrection["From"] != null)
                    MistakeTextFromIndex = (int)joCorrection["From"];

                //To
                int MistakeTextToIndex = int.Parse("0");
                if (joCorrection["To"] != null)
                    MistakeTextToIndex = (int)joCorrection["To"];

                //Type
                int CorrectionType = int.Parse("1");
                if (joCorrection["Type"] != null)
                    CorrectionType = (int)joCorrection["Type"];

                //ShouldReplace
                var ShouldReplace = false;
                if (joCorrection["ShouldReplace"] != null)
                    ShouldReplace = (Boolean)joCorrection["ShouldReplace"];

                // The integers are cast straight to the ginger enums, so any number the service
                // sends becomes an enum value, named or not.
                oCurrentCorrection.Confidence = (ginger.Confidence)Confidence;
                oCurrentCorrection.CorrectionType = (ginger.CorrectionType)CorrectionType;
                oCurrentCorrection.MistakeTextFromIndex = MistakeTextFromIndex;
                oCurrentCorrection.MistakeTextToIndex = MistakeTextToIndex;
                // To is inclusive: From 53 and To 56 give length 56 - 53 + 1 = 4, the characters
                // at 53 through 56. With both fields absent the text is the first character. An
                // out-of-range pair makes Substring throw, and the catch turns that into false.
                Int64 mistakeSubstringTailLen = MistakeTextToIndex - MistakeTextFromIndex + 1;
                oCurrentCorrection.MistakeText = strSentence.Substring(MistakeTextFromIndex, (int)mistakeSubstringTailLen);
                //Suggestions
                JArray joaSuggestions = (JArray)joCorrection["Suggestions"];
                if (joaSuggestions == null)
                {
                    Log.Main.Error("JSON Parsing error - Token Suggestions is not found!");
                    return false;
                }
                else
                {
                    oCurrentCorrection.Suggestions = new ginger.Suggestion[joaSuggestions.Count];
                    for (int indexS = 0; indexS < joaSuggestions.Count; indexS++)
                    {
                        JObject joSuggestion = (JObject)joaSuggestions[indexS];
                        // A null entry aborts the parse. A non-object entry makes the cast above
                        // throw, which also ends in false.
                        if (joSuggestion == null)
                            return false;
                        ginger.Suggestion suggestion = new ginger.Suggestion();

                        //Text
                        var Text = "";
                        // Missing Text, Example or Definition become empty strings rather than
                        // null.
                        if (joSuggestion["Text"] != null)
                            Text = (string)joSuggestion["Text"];

                        //Example
                        var Example = "";
                        if (joSuggestion["Example"] != null)
                            Example = (string)joSuggestion["Example"];

                        //Definition
                        var Definition = "";
                        if (joSuggestion["Definition"] != null)
                            Definition = (string)joSuggestion["Definition"];

                        var SuggestionInfo = new ginger.WordInfo();
                        SuggestionInfo.Definition = Definition;
                        SuggestionInfo.Example = Example;
                        suggestion.SuggestionInfo = SuggestionInfo;
                        suggestion.Text = Text;

                        oCurrentCorrection.Suggestions[indexS] = suggestion;
                    }
                }

                JArray joaMistakes = (JArray)joCorrection["Mistakes"];
                if (joaMistakes == null)
                {
                    Log.Main.Error("JSON Parsing error - Token Mistakes is not found!");
                    return false;
                }
                else
                {
                    oCurrentCorrection.MistakeWordInfos = new ginger.MistakeWordInfo[joaMistakes.Count];
                    for (int indexM = 0; indexM < joaMistakes.Count; indexM++)
                    {
                        // Unlike suggestions, a non-object mistake entry is skipped through "as",
                        // leaving a null slot in MistakeWordInfos instead of failing.
                        JObject joMistake = joaMistakes[indexM] as JObject;
                        if (joMistake != null)
                        {
                            ginger.MistakeWordInfo mistakeWordInfo = new ginger.MistakeWordInfo();
                            //CanAddToDict
                            var CanAddToDict = false;
                            if (joMistake["CanAddToDict"] != null)
                                CanAddToDict = (Boolean)joMistake["CanAddToDict"];

                            //From
                            int From = 0;
                            if (joMistake["From"] != null)
                                From = (int)joMistake["From"];

                            //To
                            int To = 0;
                            if (joMistake["To"] != null)
                                To = (int)joMistake["To"];

                            mistakeWordInfo.FromIndex = From;
                            mistakeWordInfo.ToIndex = To;
                            mistakeWordInfo.CanAddToPersonalDictionary = CanAddToDict;

                            oCurrentCorrection.MistakeWordInfos[indexM] = mistakeWordInfo;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Main.WarnException("ParseCorrection Exception", e);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Handles a finished check. The response is parsed against the sentence it refers to, and
        /// each element of LightGingerTheUserTextResult becomes a Correction. The result goes to
        /// GTT_callback, while any failure returns quietly without calling back.
        /// </summary>
        void oCorrectionServicesClass_OnNotifyTextGingered(string bstrBookmark, string bstrSentence, string bstrResponse)
        {
            try
            {
                //bstrResponse will contain result from: GetCorrectionsJSONObject
                //the JSON structure is 
                //{ LightGingerTheUserTextResult:[ { "Confidence":1, 
                //	  "Suggestions":[{ "Definition":"", 
                //			    "Example":"",
                //				"Text":"i must go now" }, 
                //					{ "Definition":"",
                //					"Example":"",
                //					"Text":"i must go no" }],
                //	  "ShouldReplace":false,
                //	  "Mistakes":[{ "CanAddToDict":false,
                //				"Definition":"",
                //				"Example":"",
                //				"From":53,
                //				"To":56,
                //				"Type":4 }],
                //	 "From":53,
                //	 "To":56}] 
                //    }
                //
                ginger.TextCorrection oTextCorrection = new ginger.TextCorrection();
                oTextCorrection.OriginalText = bstrSentence;

                // JObject.Parse throws on malformed JSON or a non-object root; the catch below
                // logs it and no callback happens.
                JObject joResult = JObject.Parse(bstrResponse);
                if (joResult == null)
                    return;

                JArray jaCorrections = (JArray)joResult["LightGingerTheUserTextResult"];
                if (jaCorrections == null)
                    return;

                // The array length is fixed from the response, so a null element leaves a null
                // slot at its index.
                oTextCorrection.Corrections = new ginger.Correction[jaCorrections.Count];
                for (int indexC = 0; indexC < jaCorrections.Count; indexC++)
                {
                    ginger.Correction oCorrection = new ginger.Correction();
                    JObject joCorrection = (JObject)jaCorrections[indexC];
                    if (joCorrection != null)
                    {
                        // One bad correction discards the whole response, including corrections
                        // already parsed.
                        if (ParseCorrection(joCorrection, oCorrection, bstrSentence) == false)
                        { Log.Main.Error("ParseCorrection failed"); return; }
                        oTextCorrection.Corrections[indexC] = oCorrection;
                    }
                }

                // An empty result array means nothing to correct, so the callback is skipped.
                if ((GTT_callback != null) && (oTextCorrection.Corrections != null) && (oTextCorrection.Corrections.Length > 0))
                    GTT_callback(bstrSentence, oTextCorrection);

            }
            catch (Exception e)
            {
                Log.Main.WarnException("oCorrectionServicesClass_OnNotifyTextGingered Exception", e);
            }
        }


        /// <summary>
        /// Forwards the word to the correction service; any failure is logged and never reaches the
        /// caller.
        /// </summary>
        public void AddToDictionary(string word)
        {
            try
            {
                if (oCorrectionServicesClass != null)
                {
                    oCorrectionServicesClass.AddToDictionary(word);
                }
                else
                {
                    Log.Main.Warn("oCorrectionServicesClass object is not initialized");
                }
            }
            catch (System.UnauthorizedAccessException CEx)
            {
                Log.Main.WarnException("AddToDictionary failed with UnauthorizedAccessException.", CEx);
            }
            catch (System.Runtime.InteropServices.COMException COMEx)
            {
                Log.Main.WarnException("AddToDictionary failed with COMException.", COMEx);
            }
            catch (Exception e)
            {
                Log.Main.WarnException("AddToDictionary failed with Exception", e);
            }
        }


        //Functions for Ginger Checker APIs
        public void GingerTheText(string strKey, string strSentence, bool bInitialText)
        {
            try
            {
                if (oCorrectionServicesClass != null)
                {
                    // Submits the text and returns without a result. The settings' application
                    // name identifies the caller, and bInitialText selects the initial_entry
                    // correction type, otherwise none, cast to short for the service signature.
                    oCorrectionServicesClass.GingerTheText(Properties.Settings.Default.ApplicationName, strKey,
                        strSentence, (short)(bInitialText ? correction_type.initial_entry : correction_type.none), false);
                }
                else
                {
                    Log.Main.Warn("oCorrectionServicesClass object is not initialized");
                }
            }
            catch (System.UnauthorizedAccessException CEx)
            {
                Log.Main.WarnException("GingerTheText failed with UnauthorizedAccessException.", CEx);
            }
            catch (System.Runtime.InteropServices.COMException COMEx)
            {
                Log.Main.WarnException("GingerTheText failed with COMException.", COMEx);
            }
            catch (Exception e)
            {
                Log.Main.WarnException("GingerTheText failed with Exception", e);
            }
        }

        /// <summary>
        /// Only the three service objects are checked; oCorrectionServicesClass is not, so the
        /// correction methods test it separately.
        /// </summary>
        public Boolean IsProxyInitialized()
        {
            return controller != null && user_mgmt != null && tracking != null;
        }

        /// <summary>
        /// Expired also counts as trial here, while IsLicenseGood counts trial and valid; unknown
        /// satisfies neither. Both read the cached status within the 5-second window.
        /// </summary>
        public Boolean IsLicenseTrial()
        {
            LicenseStatus status = GetLicenseStatus(false);
            return status == LicenseStatus.trial || status == LicenseStatus.expired;
        }

        public Boolean IsLicenseGood()
        {
            LicenseStatus status = GetLicenseStatus(false);
            return status == LicenseStatus.trial || status == LicenseStatus.valid;
        }

        /// <summary>
        /// Returns the cached status unless a refresh is requested or pending, or the 5-second
        /// window has passed. An uninitialized proxy gives unknown without touching the cache or
        /// deadline.
        /// </summary>
        public LicenseStatus GetLicenseStatus(Boolean refresh)
        {
            if (!IsProxyInitialized())
                return LicenseStatus.unknown;

            // Together these make both flags the OR of the two. A pending forced refresh is
            // honoured even when the caller passes false, and a caller's request is remembered if
            // the call fails.
            license_refresh = license_refresh || refresh;
            refresh = refresh || license_refresh;

            if (refresh)
                Log.Main.Info("Refresh License Status.");

            if (!refresh && DateTime.UtcNow.Ticks < Timeout("license"))
                return license;

            // The deadline is set before the call, so a failing service is not re-asked for 5
            // seconds unless a refresh is forced.
            timeout["license"] = DateTime.UtcNow.Ticks + TIMEOUT;

            try
            {
                Boolean response_1, response_2;
                Int32 valid_days, expires_in_days;

                controller.GetLicenseStatus(refresh, out response_1, out response_2, out valid_days, out expires_in_days);
                // Cleared only after the call returns; on an exception the flag stays set.
                license_refresh = false;

                LicenseStatus status;
                // First flag false means expired whatever the second is; true with false is valid,
                // and true with true is trial.
                if (response_1 && !response_2)
                    status = LicenseStatus.valid;
                else if (response_1 && response_2)
                    status = LicenseStatus.trial;
                else
                    status = LicenseStatus.expired;

                // Only transitions are logged, and a change to expired is logged as a warning.
                if (status != license)
                {
                    license = status;
                    if (license == LicenseStatus.expired)
                        Log.Main.Warn("License status changed, license={0}.", license);
                    else
                        Log.Main.Info("License status changed, license={0}.", license);
                }

                return license;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to validate license.", e);
                Cleanup();
                // The cached license field is left unchanged; only this call reports unknown.
                return LicenseStatus.unknown;
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
                return LicenseStatus.unknown;
            }
        }

        /// <summary>
        /// Gives an empty string when the proxy is not initialized or the call fails.
        /// </summary>
        public string GetBuyURL()
        {
            Log.Main.Debug("Enter.");

            if (!IsProxyInitialized())
                return "";

            try
            {
                string output;
                controller.GetBuyURL(out output);
                return output;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to get buy URL.", e);
                Cleanup();
                return "";
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
                return "";
            }
        }

        public void ValidateConnectionState()
        {
            Log.Main.Debug("Enter.");
            // Cleared before any check, so even an uninitialized proxy leaves connection_status
            // false.
            connection_status = false;

            if (!IsProxyInitialized())
                return;

            // This also starts the connection window, so IsCorrectionServerOnline answers false
            // without asking for the next 5 seconds.
            timeout["connection"] = DateTime.UtcNow.Ticks + TIMEOUT;

            try
            {
                controller.ValidateConnectionState();
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to validate connection state.", e);
                Cleanup();
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        /// <summary>
        /// A true flag is returned with no service call. While it is false, the service is asked at
        /// most once per 5 seconds and its answer is stored in the shared flag.
        /// </summary>
        public Boolean IsCorrectionServerOnline()
        {
            Log.Cron.Debug("Enter.");


            if (connection_status)
                return true;

            if (!IsProxyInitialized())
                return false;

            if (DateTime.UtcNow.Ticks < Timeout("connection"))
                return false;

            timeout["connection"] = DateTime.UtcNow.Ticks + TIMEOUT;

            try
            {
                controller.IsCorrectionServerOnline(out connection_status);

                if (connection_status)
                    Log.Main.Info("Correction server back online.");

                return connection_status;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to validate connection state.", e);
                // Unlike most methods here, a COMException does not lead to Cleanup; only the cast
                // failure does.
                return false;
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
                return false;
            }
        }

        /// <summary>
        /// Does nothing when the proxy is not initialized; a COM failure is only logged.
        /// </summary>
        public void ShowTrayMessage(string message, string type)
        {
            Log.Main.Debug("Enter.");

            if (!IsProxyInitialized())
                return;

            try
            {
                controller.ShowTrayMessage(message, type);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        /// <summary>
        /// Runs user_mgmt.Init until it first succeeds. GetDictionaryLang and GetGingerUser call
        /// this first and treat false as not ready.
        /// </summary>
        private Boolean Init()
        {
            Log.Main.Debug("Enter.");

            if (is_init)
                return true;

            if (!IsProxyInitialized())
                return false;

            // The init deadline is set only after a COM failure, so retries are spaced 5 seconds
            // apart.
            if (DateTime.UtcNow.Ticks < Timeout("init"))
                return false;

            Log.Main.Info("Using configured API Key.");

            try
            {
                // API Key must exists.
                user_mgmt.Init();
                is_init = true;

                return true;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to init Ginger services.", e);
                timeout["init"] = DateTime.UtcNow.Ticks + TIMEOUT;
                return false;
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
                return false;
            }
        }

        /// <summary>
        /// Before Init succeeds or within the 5-second window, callers get the last known static
        /// value, "US" at first.
        /// </summary>
        public string GetDictionaryLang()
        {
            Log.Main.Trace("Enter.");

            if (!Init())
                return lang;

            if (DateTime.UtcNow.Ticks < Timeout("lang"))
                return lang;

            timeout["lang"] = DateTime.UtcNow.Ticks + TIMEOUT;

            // GetGingerUser locks the same string literal, so the two user_mgmt calls never
            // overlap.
            lock ("ginger_services")
            {
                try
                {
                    // The service writes straight into the static field that later calls return.
                    user_mgmt.GetDictionaryLang(out lang);

                    if (lang == null || lang == "")
                    {
                        Log.Main.Error("Received empty language from GingerServices.");
                        lang = "US";
                    }

                    return lang;
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    Log.Main.WarnException("Failed to get Language.", e);
                    return lang;
                }
                catch (System.InvalidCastException e)
                {
                    Log.Main.ErrorException("Failed to call Ginger services.", e);
                    Cleanup();
                    return lang;
                }
            }
        }

        /// <summary>
        /// A non-empty user ID is cached for the life of the process. An empty answer means no user
        /// exists yet, and the service is asked again after the 5-second window.
        /// </summary>
        public string GetGingerUser()
        {
            Log.Cron.Debug("Enter.");

            if (user_id != "")
                return user_id;

            if (!Init())
                return "";

            if (DateTime.UtcNow.Ticks < Timeout("user"))
                return "";

            timeout["user"] = DateTime.UtcNow.Ticks + TIMEOUT;

            lock ("ginger_services")
            {
                // Rechecked under the lock because another thread may have fetched the ID while
                // this one waited.
                if (user_id != "")
                    return user_id;

                try
                {
                    user_mgmt.GetGingerUser(true, out user_id);

                    // A null answer becomes "" so the cache checks above keep working.
                    if (user_id == null)
                    {
                        Log.Main.Error("Received null user ID from GingerServices.");
                        user_id = "";
                    }

                    if (user_id == "")
                    {
                        Log.Main.Warn("Ginger user not created yet.");
                        return "";
                    }

                    Log.Main.Warn("Ginger user is '{0}'.", user_id);
                    return user_id;
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    Log.Main.WarnException("Failed to get user ID.", e);
                    return "";
                }
                catch (System.InvalidCastException e)
                {
                    Log.Main.ErrorException("Failed to call Ginger services.", e);
                    Cleanup();
                    return "";
                }
            }
        }

        /// <summary>
        /// Reports a chosen suggestion to tracking. The index and positions are cast to UInt16, so
        /// they must lie in 0..65535 to arrive unchanged.
        /// </summary>
        public void ReportSelectSuggestion2(string token, int suggestionIndex, string suggestion, string sentence, int tokenFromIndex, int tokenToIndex, string confidence, string correctionType)
        {
            Log.Main.Info("Enter, token='{0}', suggestionIndex='{1}', suggestion='{2}', sentence='{3}'.",
                           token, suggestionIndex, suggestion, Utils.Substring(sentence, 64));

            if (!IsProxyInitialized())
                return;

            try
            {
                // The log line above gets Utils.Substring(sentence, 64), while tracking receives
                // sentence as passed.
                tracking.ReportSelectSuggestion2(Properties.Settings.Default.ApplicationName, token,
                                                 (UInt16)(suggestionIndex), suggestion, sentence,
                                                 (UInt16)(tokenFromIndex), (UInt16)(tokenToIndex), confidence, correctionType);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        /// <summary>
        /// Same pattern as the other reports: skipped when uninitialized, with positions cast to
        /// UInt16.
        /// </summary>
        public void ReportContextMenuOpened(string token, string sentence, int tokenFromIndex, int tokenToIndex, string correctionType)
        {
            Log.Main.Info("Enter, token='{0}', sentence='{1}'.", token, Utils.Substring(sentence, 64));

            if (!IsProxyInitialized())
                return;

            try
            {
                tracking.ReportContextMenuOpened(Properties.Settings.Default.ApplicationName, token,
                                                 sentence, (UInt16)(tokenFromIndex), (UInt16)(tokenToIndex), correctionType);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        /// <summary>
        /// Same pattern as ReportContextMenuOpened, sent to ReportIgnoreCorrection2.
        /// </summary>
        public void ReportIgnoreCorrection2(string token, string sentence, int tokenFromIndex, int tokenToIndex, string correctionType)
        {
            Log.Main.Info("Enter, token='{0}', sentence='{1}'.", token, Utils.Substring(sentence, 64));

            if (!IsProxyInitialized())
                return;

            try
            {
                tracking.ReportIgnoreCorrection2(Properties.Settings.Default.ApplicationName, token,
                                                 sentence, (UInt16)(tokenFromIndex), (UInt16)(tokenToIndex), correctionType);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        /// <summary>
        /// Same pattern without a correction type, sent to ReportAddToDictionary2.
        /// </summary>
        public void ReportAddToDictionary2(string token, string sentence, int tokenFromIndex, int tokenToIndex)
        {
            Log.Main.Info("Enter, token='{0}', sentence='{1}'.", token, Utils.Substring(sentence, 64));

            if (!IsProxyInitialized())
                return;

            try
            {
                tracking.ReportAddToDictionary2(Properties.Settings.Default.ApplicationName, token,
                                                sentence, (UInt16)(tokenFromIndex), (UInt16)(tokenToIndex));
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        public void ReportGingerTheTextResponseTime3(string sentence, UInt32 responseTime, bool initial_text)
        {
            Log.Main.Info("Enter, sentence='{0}', responseTime={1}.", Utils.Substring(sentence, 64), responseTime);

            if (!IsProxyInitialized())
                return;

            try
            {
                // initial_text maps to the same correction_type values that GingerTheText uses.
                tracking.ReportGingerTheTextResponseTime3(Properties.Settings.Default.ApplicationName, sentence,
                                                          responseTime, (short)(initial_text ? correction_type.initial_entry : correction_type.none));
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        /// <summary>
        /// Passes the three strings unchanged to tracking's ReportEmailWithSignature; no entry log
        /// is written.
        /// </summary>
        public void ReportEmailSignature(string strOperation, string signatureID, string strTimeSent)
        {
            if (!IsProxyInitialized())
                return;

            try
            {
                tracking.ReportEmailWithSignature(Properties.Settings.Default.ApplicationName,
                                                  strOperation, signatureID, strTimeSent);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        public void IsSignatureEnabled(out bool bSignatureEnable)
        {
            // Preset to false so an uninitialized proxy reports signatures as disabled.
            bSignatureEnable = false;

            if (!IsProxyInitialized())
                return;

            try
            {
                controller.IsSignatureEnabled(out bSignatureEnable);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }

        public void GetGingerHTMLSignature(out string strSignatureID, out string strSignature)
        {
            // Both outputs start empty, which is what callers get when the proxy is not
            // initialized.
            strSignatureID = strSignature = "";

            if (!IsProxyInitialized())
                return;

            try
            {
                controller.GetGingerHTMLSignature(out strSignatureID, out strSignature);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }


        public void IsProductDisabled(out Boolean pvarDisable)
        {
            pvarDisable = false;

            if (!IsProxyInitialized())
                return;

            try
            {
                // A local receives the result, so pvarDisable stays false unless the call returns
                // normally.
                Boolean bValue = false;
                controller.IsProductDisabled(out bValue);
                pvarDisable = bValue;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Failed to call Ginger services.", e);
            }
            catch (System.InvalidCastException e)
            {
                Log.Main.ErrorException("Failed to call Ginger services.", e);
                Cleanup();
            }
        }


        /// <summary>
        /// unknown means the service could not be asked; the other three come from the two flags
        /// mapped in GetLicenseStatus.
        /// </summary>
        public enum LicenseStatus { unknown, expired, trial, valid }
    }
}
