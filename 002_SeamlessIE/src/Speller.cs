using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using System.Web.Services.Protocols;

using SeamlessIE.ginger;

using NLog;

namespace SeamlessIE {
    class Speller {
        /// <summary>
        /// State for one sentence request, passed to the service as user state and returned in the
        /// completion event.
        /// </summary>
        private class Context {
            public bool initial_text;
            public String text;
            public Stopwatch watch;
            public long client_side_delay;
        }

        private IEModule iemodule;
        /// <summary>
        /// Callbacks keyed by sentence text; several callers waiting on the same sentence are
        /// merged into one multicast delegate.
        /// </summary>
        private Dictionary<String, SpellCheckCallback> callbacks = new Dictionary<string, SpellCheckCallback>();
        private Queue<Context> pending_requests = new Queue<Context>();
        private int outstanding_requests = 0;
        /// <summary>
        /// Set after a connection or licence failure; the next ProcessCorrections run reads it as
        /// offline and then clears it.
        /// </summary>
        private bool pending_requests_reset = false;

        public Speller(IEModule iemodule) {
            this.iemodule = iemodule;
            iemodule.Services.GTT_callback += OnGingerTheTextDone;
        }

        public void Cleanup() {
            Log.Main.Debug("Enter.");
            callbacks.Clear();
            iemodule.Services.GTT_callback -= OnGingerTheTextDone;
            iemodule = null;
        }

        public bool IsCached(String text) {
            return CorrectionsCache.GetValue(text) != null;
        }

        /// <summary>
        /// Service callback: stores the result in the cache and asks the module to run spelling
        /// again; null input is ignored.
        /// </summary>
        public void OnGingerTheTextDone(String strSentence, TextCorrection correction) {
            if (strSentence == null || correction == null) {
                Log.Main.Warn("OnGingerTheTextDone invalid arguments!");
                return;
            }
            try {
                CorrectionsCache.SetValue(strSentence, correction);
                iemodule.NotifySpell();
            }
            catch (Exception x) {
                CrashReporter.Report(x);
                // Errors are only reported in release builds, but rethrown in debug builds so they
                // surface.
                if (Utils.IsDebug()) throw;
            }
        }

        /**
         * This function SHOULD NOT wait because it is called by the GUI thread
         */
        private void FetchCorrection(String text, bool initial_text) {
            if (text == null) {
                Log.Main.Warn("FetchCorrection invalid arguments");
                return;
            }

            try {
                iemodule.Services.GingerTheText(text, text, initial_text);
            }
            catch (Exception x) {
                CrashReporter.Report(x);
                if (Utils.IsDebug()) throw;
            }
        }

        /**
         * Spell checks only ONE sentence.
         *
         * If the correction results are not in cache, then it adds callback to a callbacks list.
         * The callback will be called later by the cron job, that eventually is being called by TextBoxObserver.NotifySpell.
         * The cron job will call the spell check callback only when the connection to the server is established.
         * This function relies on a correction result being always returned by the cron job after some
         * timeout. Even if the connection fails. This is handled inside the backend service object.
         * This, to ensure the backend IE module will always remove the red spell check underlines.
         *
         * The goal here is to always avoid hang the GUI thread. To do this, we use a thread pool to make synchronous calls
         * and for every callback found in the queue, a new instance of the thread pool is spawned to handle this result.
         */
        public void SpellCheck(String text, bool initial_text, SpellCheckCallback callback) {
            Log.Main.Debug("Enter, text='{0}'.", Utils.Substring(text, 32, true));

            if (text == null) {
                Log.Main.Error("Unexpected null text.");
                return;
            }

            // A cached sentence is answered at once and never starts a fetch.
            TextCorrection correction = CorrectionsCache.GetValue(text);
            if (correction != null) {
                Log.Main.Debug("Found text in cache.");
                callback(correction);
                return;
            }

            // Only the first request for a sentence triggers a fetch; later ones join its callback
            // and wait for the same result.
            if (!callbacks.ContainsKey(text)) {
                Log.Main.Info("Start asynchronous fetch for text.");
                callbacks.Add(text, callback);
                FetchCorrection(text, initial_text);
            }
            else {
                Log.Main.Info("Add text to callbacks; it was already being fetch.");
                callbacks[text] += callback;
            }
        }

        /**
         * When GingerTheText for example of the 10 results at once from the service. These results are cached.
         * Subsequent requests will be served from the cache. In these cases, we try to avoid using a connection.
         */
        private void FetchCorrectionAsync(String text, bool initial_text) {
            Log.Main.Debug("Enter, text='{0}'.", Utils.Substring(text, 32, true));

            Context context;

            // A null text marks the end of one request and asks for the next queued one instead of
            // adding a new sentence.
            bool eor = (text == null);

            // Locking on a literal string works because the runtime interns it, so every Speller
            // instance shares this one lock.
            lock ("synchronize_fetch") {
                // client side queue management
                if (this.pending_requests_reset ||
                    !iemodule.Services.IsCorrectionServerOnline() || !iemodule.Services.IsLicenseGood()) {
                    Log.Main.Info("Clear pending requests after connection failure.");
                    pending_requests.Clear();
                    pending_requests_reset = true;
                    // A finished request still frees its slot while the queue is dropped, keeping
                    // outstanding_requests in step.
                    if (eor) {
                        outstanding_requests -= 1;
                    }
                    return;
                }

                if (eor) {
                    if (this.pending_requests.Count == 0) {
                        outstanding_requests -= 1;
                        return;
                    }
                    context = pending_requests.Dequeue();
                }
                else {
                    context = new Context();
                    context.text = text;
                    context.initial_text = initial_text;

                    // At most MaxConnections requests run at once; extra sentences wait in the
                    // queue until one completes.
                    if (outstanding_requests >= SeamlessIE.Properties.Settings.Default.MaxConnections) {
                        pending_requests.Enqueue(context);
                        return;
                    }
                    else {
                        outstanding_requests += 1;
                    }
                }
            }

            // The completion callback already runs off the GUI thread, so the next queued request
            // is sent directly.
            if (eor) { // here we are not in the main thread!
                GingerTheUserTextAsync(context);
                return;
            }

            // Creates a separate thread for processing the next sentence fetch request
            ThreadPool.QueueUserWorkItem(delegate {
                GingerTheUserTextAsync(context);
            });
        }

        /**
         * First, check in the cache and queue the callback if not found.
         * Then, if we are online, fetch result and call back asynchronously for every queued callback.
         * In every case, eventually remove every callback.
         */
        private void GingerTheUserTextAsync(Context context) {
            Log.Main.Debug("Enter, text='{0}'.", Utils.Substring(context.text, 32, true));

            try {
                CorrectionProperties correctionProperties = new CorrectionProperties();
                correctionProperties.DictionaryLanguage = GetDictionaryLanguage();
                correctionProperties.DictionaryLanguageSpecified = true;
                correctionProperties.UseForLearning = true;
                correctionProperties.UseForLearningSpecified = true;

                CorrectionServiceHttpGingerCorrectionEndpoint gtt = new CorrectionServiceHttpGingerCorrectionEndpoint();
                gtt.GingerTheUserTextCompleted += GingerTheUserTextCompleted;
                String User = iemodule.Services.GetGingerUser();

                Log.Main.Trace("Call service, url='{0}'.", SeamlessIE.Properties.Settings.Default.SeamlessIE_ginger_GingerCorrectionServiceImpl);
                context.client_side_delay = 0;
                context.watch = new Stopwatch();
                context.watch.Start();
                gtt.GingerTheUserTextAsync(SeamlessIE.Properties.Settings.Default.APIKey, User, context.text, correctionProperties, "1.0", context);
                // Time spent inside the async call before it returns, which reflects client side
                // setup delay rather than server time.
                context.client_side_delay = context.watch.ElapsedMilliseconds;
                if (context.client_side_delay > 1000) {
                    Log.Time.Warn("Client side networking issues delayed query for {0} ms.", context.client_side_delay);
                }
            }
            catch (SoapException x) {
                Log.Main.Warn("Failed to contact Ginger server, type={0}, message={1}.", x.Detail.FirstChild.Name, x.Message);
            }
            catch (Exception x) {
                Log.Main.WarnException("Failed to contact Ginger server.", x);
                iemodule.Services.ValidateConnectionState();
            }
        }

        private void GingerTheUserTextCompleted(object sender, GingerTheUserTextCompletedEventArgs args) {
            Context context = args.UserState as Context;
            Log.Main.Debug("Enter, text='{0}'.", Utils.Substring(context.text, 32, true));
            context.watch.Stop();

            try {
                IEModule iemodule = this.iemodule;
                if (iemodule == null) {
                    Log.Main.Warn("Attempt to fetch corrections after speller cleanup.");
                    return;
                }

                // Called before the result checks so that every completion, even a cancelled or
                // failed one, frees a slot or sends the next queued sentence.
                FetchCorrectionAsync(null, false);

                if (args.Cancelled) {
                    Log.Main.Info("Ginger was cancelled.");
                    return;
                }

                if (args.Error != null && args.Error is SoapException) {
                    SoapException soapException = args.Error as SoapException;
                    Log.Main.Warn("Failed to contact Ginger server, type={0}, message={1}.", soapException.Detail.FirstChild.Name, soapException.Message);
                    // Licence faults force a fresh licence check; other SOAP faults recheck the
                    // connection.
                    if (IsLicenseError(soapException)) {
                        // force hard update of license status
                        iemodule.Services.GetLicenseStatus(true);
                    }
                    else {
                        iemodule.Services.ValidateConnectionState();
                    }
                    return;
                }
                else if (args.Error != null) {
                    Log.Main.WarnException("Failed to contact Ginger server.", args.Error);
                    iemodule.Services.ValidateConnectionState();
                    return;
                }

                // Server completed and provided result
                CorrectionsCache.SetValue(context.text, args.Result);
                iemodule.NotifySpell();
            }
            catch (Exception x) {
                CrashReporter.Report(x);
                if (Utils.IsDebug()) throw;
            }
        }

        /**
         * Respect the user decision to ignore a spell correction.
         * It is also possible for the user to ignore a whole range of corrections.
         * No need to call synchronously in a thread yet because there is no return type.
         */
        public void AddToDictionary(String word) {
            Log.Main.Info("Enter, word='{0}'.", word);
            try {
                iemodule.Services.AddToDictionary(word);
            }
            catch (SoapException x) {
                Log.Main.Warn("Failed to contact Ginger server, type={0}, message={1}.", x.Detail.FirstChild.Name, x.Message);
            }
            catch (Exception x) {
                Log.Main.WarnException("Failed to contact Ginger server.", x);
            }

            // Runs even if the server call fails, so cached sentences flagging this word are
            // checked again.
            CorrectionsCache.InvalidateSpellingError(word);
        }

        private DictionaryLanguage GetDictionaryLanguage() {
            String lang = iemodule.Services.GetDictionaryLang();
            // Only "UK" selects UK English; any other value, including null, falls back to US.
            if (lang == "UK") {
                return DictionaryLanguage.UK;
            }
            return DictionaryLanguage.US;
        }

        bool IsLicenseError(SoapException e) {
            switch (e.Detail.FirstChild.Name) {
                case "LicenseExpiredException":
                case "InvalidLicenseKeyException":
                case "LicenseDeactivatedException":
                case "LicenseDoesNotExistException":
                case "LicenseExceedsMaxInstallationsException":
                case "InvalidTrialLicensingPolicyException":
                    return true;
                default:
                    return false;
            }
        }

        /**
         * This is the cron job.
         */
        public void ProcessCorrections() {
            Log.Cron.Info("Enter.");
            // Nothing waits, so the connection state is not queried on this frequent path.
            if (callbacks.Count == 0) return; // hot path
            bool connected = iemodule.Services.IsCorrectionServerOnline() && iemodule.Services.IsLicenseGood();
            // A reset always counts as offline once, so callbacks are flushed even if the server
            // came back in between.
            if (pending_requests_reset) {
                pending_requests_reset = false;
                connected = false;
            }
            if (!connected) Log.Main.Warn("Clean up pending corrections after communication error.");

            Stopwatch sw = new Stopwatch();
            sw.Start();
            List<String> success_callbacks_remove = new List<string>();
            foreach (String text in callbacks.Keys) {
                TextCorrection result = CorrectionsCache.GetValue(text);
                // While online, uncached sentences keep waiting; when offline, each callback gets
                // null so the page can remove its underlines.
                if (result == null && connected) continue;
                callbacks[text](result);
                success_callbacks_remove.Add(text);
            }
            // Keys are removed after the loop because the dictionary cannot change while it is
            // enumerated.
            foreach (String text in success_callbacks_remove) callbacks.Remove(text);
            sw.Stop();
            // Only runs longer than 10 ms are logged, keeping the timing log quiet.
            if (sw.ElapsedMilliseconds > 10) {
                Log.Time.Info("Time elapsed: {0} ms.", sw.ElapsedMilliseconds);
            }
        }
    }
}
