/*
 * Tracks one editable HTML element, splits its text into Sentence objects bound to markup
 * pointers, spell-checks those sentences and lets a chosen suggestion replace a marked mistake.
 * Start registers a context-menu handler and a dirty-range change sink, parses the whole range and
 * runs a first spell pass. Each markup change arrives through Notify, which only sets
 * needs_segmenting and asks the module to schedule work. A later UpdateSegmentation call rebuilds
 * the sentence list and raises needs_spelling, which UpdateSpelling then consumes. The sents list,
 * the two flags and ncorrections are shared by these passes, and Cleanup undoes Start.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace SeamlessIE
{
    /// <summary>
    /// Subclasses supply CreateTextRange, which gives the text range the editable covers. Every
    /// pass builds fresh pointers from that range and releases the COM range it got, so no range
    /// object is held between calls.
    /// </summary>
    abstract class EditableBase : myhtml.IHTMLChangeSink
    {
        /// <summary>
        /// Sentences in document order. ParseTextRange always returns at least one entry, and
        /// UpdateSegmentation and LastSentence index it on that basis.
        /// </summary>
        protected List<Sentence> sents = new List<Sentence>();
        /// <summary>
        /// Segment texts that ParseTextRange found past the reply index while recording reply
        /// segments. UpdateSegmentation clears the map when the editable has shrunk to one empty
        /// sentence.
        /// </summary>
        public Dictionary<string, bool> nospell = new Dictionary<string, bool>();
        /// <summary>
        /// Render styles cached by color string, so each underline color is created once per
        /// editable.
        /// </summary>
        Dictionary<string, myhtml.IHTMLRenderStyle> render_styles =
          new Dictionary<string, myhtml.IHTMLRenderStyle>();
        /// <summary>
        /// Cookie returned by RegisterForDirtyRange in Start. Cleanup needs it to unregister the
        /// change sink.
        /// </summary>
        uint change_sink_cookie;
        HtmlEvents.HtmlEventProxy event_proxy;
        IEModule iemodule;
        /// <summary>
        /// Set by Notify and cleared at the top of UpdateSegmentation, so a change that arrives
        /// during a pass arms the next pass.
        /// </summary>
        public bool needs_segmenting = false;
        /// <summary>
        /// Raised when any sentence needs checking. UpdateSpelling clears it, and a deferred
        /// sentence or a failed server reply raises it again.
        /// </summary>
        public bool needs_spelling = false;
        protected myhtml.IHTMLElement element;
        /// <summary>
        /// Running total of corrections added by SpellCheck callbacks. Once it passes the
        /// MaxCorrections setting, further checks and results are dropped, and IsValid then depends
        /// on the license check.
        /// </summary>
        public int ncorrections = 0;
        /// <summary>
        /// Suggestion held back while the editor bookmark marker is in the markup. The next
        /// UpdateSegmentation pass that finds no marker applies it.
        /// </summary>
        myhtml.IMarkupPointer suggestion_ptr;
        string suggestion_string;

        public EditableBase(myhtml.IHTMLElement element, IEModule iemodule)
        {
            this.element = element;
            this.iemodule = iemodule;
        }

        public override string ToString()
        {
            try
            {
                // Reading tagName or id can throw UnauthorizedAccessException once the element is
                // unreachable, so a fixed placeholder text is returned instead.
                return String.Format("<Editable: element.tagName={0}, element.id={1}>",
                    element.tagName, element.id);
            }
            catch (UnauthorizedAccessException)
            {
                return "<Editable: element.tagName=N/A, element.id=N/A>";
            }
        }

        public override bool Equals(object obj)
        {
            // Two editables are equal only when both have the same runtime type and wrap the same
            // element reference. GetHashCode uses that element as well, so both stay consistent
            // for dictionary lookups.
            if (obj == null || GetType() != obj.GetType())
            {
               return false;
            }
            return element == (obj as EditableBase).element;
        }

        public override int GetHashCode()
        {
            return element.GetHashCode();
        }

        // Start segmenting and analyzing text.
        public void Start()
        {
            // Tags log lines from this call with a hash of this editable, so the logs of several
            // editables on one page can be told apart.
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Info("Enter, this={0}.", this);
            // Hooks oncontextmenu on the element. Cleanup detaches this proxy.
            event_proxy = HtmlEvents.HtmlEventProxy.Create(
                HtmlEvents.HtmlEventProxy.HtmlEventsEnum.oncontextmenu.ToString(),
                element,
                new HtmlEvents.HtmlEventHandler(OnContextMenu));
            // Makes this object the change sink for the element's markup container, so edits reach
            // Notify.
            AsContainer().RegisterForDirtyRange(this, out change_sink_cookie);
            // First parse: left_anchor true lets the reply index be computed, and
            // record_reply_segments true fills nospell with text found below the reply index.
            sents = ParseTextRange(element.document as myhtml.IMarkupServices, CreateTextRange(), true, false, true);
            needs_spelling = true;
            // Passes initial_text true because this is the first check of text already present.
            UpdateSpelling(true);
        }

        public abstract myhtml.IHTMLTxtRange CreateTextRange();

        virtual public void AttachOnContextMenu(myhtml.IMarkupPointer ptr) { }

        public void OnContextMenu(object sender, myhtml.IHTMLEventObj2 evt)
        {
            Log.Main.Info("Event fired, evt.type={0}.", evt.type);
            try
            {
                // Looks for a correction at the caret. If one is found, bubbling is cancelled so
                // handlers above the element do not act on this right-click.
                myhtml.IMarkupPointer ptr = iemodule.GetCaretPointer();
                Correction correction = FindCorrection(ptr);
                if (correction == null)
                {
                    Log.Main.Info("Correction not found.");
                    return;
                }
                Log.Main.Info("Force native menu for correction={0}.", correction);
                myhtml.IHTMLEventObj ieEvent = evt as myhtml.IHTMLEventObj;
                ieEvent.cancelBubble = true;
            }
            catch (Exception e)
            {
                CrashReporter.Report(e);
                // Failures are reported and swallowed in release builds, so the host page keeps
                // running. Debug builds rethrow.
                if (Utils.IsDebug()) throw;
            }
        }

        public virtual void Cleanup()
        {
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Info("Enter.");
            // Event detach and change-sink removal are tried before sentence cleanup. A page that
            // is gone throws UnauthorizedAccessException or COMException, and catching them here
            // still lets the sentences be released.
            try
            {
                event_proxy.Detach();
                AsContainer().UnRegisterForDirtyRange(change_sink_cookie);
            }
            catch (UnauthorizedAccessException) { }
            catch (COMException e)
            {
                Log.Main.InfoException("Editable no longer valid.", e);
            }
            try
            {
                foreach (Sentence sentence in sents)
                {
                    sentence.Cleanup();
                }
                sents.Clear();
            }
            catch (COMException e)
            {
                Log.Main.InfoException("Editable no longer valid.", e);
            }
            // Clearing the module makes IsValid return false from now on, so late spell callbacks
            // and Notify calls do nothing.
            iemodule = null;
        }

        //  Validity checking.

        public bool IsValid()
        {
            try
            {
                // A null module means Cleanup already ran, and a null document means the element
                // left the page.
                if (iemodule == null || element.document == null)
                {
                    Log.Main.Debug("Editable no longer valid.");
                    return false;
                }
                // Once corrections have been shown, the editable also counts as invalid when the
                // license check fails.
                if (ncorrections > 0 && !iemodule.Services.IsLicenseGood())
                {
                    return false;
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public bool IsActive()
        {
            // True only when this element is the document's focused element. UpdateSpelling uses
            // it to decide whether to defer the sentence under the caret.
            return (element.document as myhtml.IHTMLDocument2).activeElement == element;
        }

        public void Notify()
        {
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Debug("Enter, this={0}.", this);
            try
            {
                // Only records that segmentation is stale and asks the module to schedule work.
                // The heavy rebuild happens later in UpdateSegmentation, not inside the change
                // notification.
                if (IsValid())
                {
                    needs_segmenting = true;
                    iemodule.NotifyChange();
                }
            }
            catch (Exception e)
            {
                CrashReporter.Report(e);
                if (Utils.IsDebug()) throw;
            }
            NLog.MDC.Remove("editable");
        }

        public bool ContainsPointer(myhtml.IMarkupPointer ptr)
        {
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Trace("Enter.");

            // A null pointer counts as outside, so callers can pass the caret pointer without
            // checking it first.
            if (ptr == null)
            {
                return false;
            }

            myhtml.IHTMLTxtRange txtRange = CreateTextRange();
            // A temporary pointer pair spans the whole editable. It and the text range are
            // released in finally even when the check throws.
            PtrRange range = new PtrRange(element.document as myhtml.IMarkupServices, txtRange);
            try
            {
                return range.ContainsPointer(ptr);
            }
            finally
            {
                range.Cleanup();
                Utils.Release(txtRange);
            }
        }

        /// <summary>
        /// Returns the markup container of the range start as IMarkupContainer2, the interface that
        /// offers the dirty-range registration used in Start and Cleanup.
        /// </summary>
        private myhtml.IMarkupContainer2 AsContainer()
        {
            myhtml.IHTMLTxtRange txtRange = CreateTextRange();
            PtrRange range = new PtrRange(element.document as myhtml.IMarkupServices, txtRange);
            try
            {
                myhtml.IMarkupContainer container;
                range.pstart.GetContainer(out container);
                return container as myhtml.IMarkupContainer2;
            }
            finally
            {
                range.Cleanup();
                Utils.Release(txtRange);
            }
        }

        /// <summary>
        /// Throws when sents is empty. Callers rely on the invariant that the list has at least one
        /// entry.
        /// </summary>
        Sentence LastSentence { get { return sents[sents.Count - 1]; } }

        // Recover if markup is lost. For example when undo deletes it.
        private bool RecoverMarkupCatastrophy()
        {
            // With one or no sentence there is nothing to compare, so no collapse can be detected.
            if (sents.Count <= 1)
            {
                return false;
            }

            int is_equal;
            // With two or more sentences, the first and the last normally end at different places.
            // Equal end pointers mean the markup under them was removed and the pointers collapsed
            // together.
            sents[0].pend.IsEqualTo(LastSentence.pend, out is_equal);
            if (is_equal != 1)
            {
                return false;
            }

            Log.Main.Warn("Recover after markup loss, e.g. result of undo.");
            // All old sentences are released and the range is parsed again. record_reply_segments
            // is false here, so this recovery does not add entries to nospell.
            foreach (Sentence sentence in sents)
            {
                sentence.Cleanup();
            }
            sents.Clear();

            myhtml.IHTMLTxtRange txtRange = CreateTextRange();
            sents = ParseTextRange(element.document as myhtml.IMarkupServices, txtRange, true, false, false);
            Utils.Release(txtRange);

            // The rebuilt sentences have no corrections yet, so a spelling pass is requested.
            needs_spelling = true;

            return true;
        }

        // Cleanup any 3rd party spell checker highlighting. Only one context menu allowed.
        private bool CleanupOnWebappSpeller()
        {
            myhtml.IHTMLTxtRange txtRange = CreateTextRange();
            try
            {
                // Non text field?
                if (txtRange.htmlText == null)
                {
                    // A range with null htmlText is treated as having no other speller's markup.
                    return false;
                }

                // Matches markup from another speller. The first form is a squiggly span with splc
                // and word attributes. The second is a span whose id starts with misspell-
                // followed by digits, with class or data-attr set to mark or unmark. Case and
                // whitespace in the pattern are ignored.
                Match match = Regex.Match(txtRange.htmlText,
                  // Word spell highlight.
                  @"(<SPAN\s+class=squiggly[^>]+splc=""splc""[^>]+word=""[^""]+?"">)|
                      (<SPAN\s+id=""?misspell-\d+""?\s+(class|data-attr)=""?(un)?mark""?)",
                  RegexOptions.IgnoreCase | RegexOptions.Singleline |
                  RegexOptions.IgnorePatternWhitespace);
                if (!match.Success)
                {
                    return false;
                }

                // They been cleaned already, both mark and unmark will be unannotated.
                if (sents.Count == 1 && LastSentence.Corrections.Count == 0)
                {
                    return true;
                }

                Log.Main.Warn("Cleanup to avoid collision with web app speller.");

                // All sentences, and with them their highlights, are dropped and replaced by one
                // sentence over the whole range with empty text. Spelling stays off while the
                // other speller's markup is present.
                needs_spelling = false;
                foreach (Sentence sentence in sents)
                {
                    sentence.Cleanup();
                }
                sents.Clear();
                Sentence sentence_all = new Sentence(
                    this, element.document as myhtml.IMarkupServices, txtRange, "", true, false);
                sents.Add(sentence_all);

                return true;
            }
            finally
            {
                Utils.Release(txtRange);
            }
        }

        // Update sentences old and new.
        // NOTE: Assume change from caret pointer has been obviated, e.g. space inserted by
        //       auto-correct, updates must occur in a delayed non-interruptable timer callback.
        virtual public void UpdateSegmentation()
        {
            // Called from a delayed timer. The early returns below run in a fixed order: the
            // other-speller check, then markup-loss recovery, then the full rebuild.
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Debug("Enter");

            if (!needs_segmenting)
            {
                return;
            }
            // Cleared before any work, so a Notify during this pass schedules another pass.
            needs_segmenting = false;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Both guards return before the live range is taken, because each replaces sents on
            // its own.
            if (CleanupOnWebappSpeller())
            {
                return;
            }

            if (RecoverMarkupCatastrophy())
            {
                return;
            }

            myhtml.IHTMLTxtRange txtRangeLive = CreateTextRange();
            PtrRange range = new PtrRange(element.document as myhtml.IMarkupServices, txtRangeLive);
            // Re-anchors the first start and the last end to the current edges of the editable, so
            // typing at either edge stays inside the sentence list.
            sents[0].pstart.MoveToPointer(range.pstart);
            LastSentence.pend.MoveToPointer(range.pend);
            try
            {
                if (txtRangeLive.htmlText != null &&
                    txtRangeLive.htmlText.Contains("data-cke-bookmark"))
                {
                    Log.Main.Warn("Ignore change due to ckeditor context menu bookmark.");
                    return;
                }

                // A suggestion held back by SetSuggestion is pasted once the marker has gone. This
                // happens before sentences are compared, so the edit is picked up in this same
                // pass.
                if (suggestion_ptr != null)
                {
                    Log.Main.Warn("Insert deferred suggestion='{0}'.", suggestion_string);
                    SetSuggestion(suggestion_ptr, suggestion_string);
                    suggestion_ptr = null;
                    suggestion_string = null;
                }

                List<Sentence> parsed_sents = new List<Sentence>();
                List<Sentence> new_sents = null;
                Sentence last_new_sent = null;
                // A single empty sentence means the user cleared the field. Cached nospell entries
                // are dropped, and Split is told to reset its cache.
                bool reset_cache = sents.Count == 1 && sents[0].NormalText == "";
                if (reset_cache)
                {
                    nospell.Clear();
                }

                // Walks the old sentences while keeping a pending tail in last_new_sent. That tail
                // is merged into the next Split so a sentence boundary can move. For example, with
                // [A, B] where only B changed: A is kept, and B splits into [B1, B2]. B2 is not B,
                // so B1 is kept and B2 stays pending. After the loop the result is [A, B1, B2].
                for (int i = 0; i < sents.Count; i++)
                {
                    Sentence sent = sents[i];
                    sent.MoveRangeToPointers(txtRangeLive);
                    bool updated = sent.HasChanged(txtRangeLive);
                    bool next_sentence_empty = i + 1 < sents.Count && sents[i + 1].IsEmpty();
                    // An unchanged sentence followed by an empty one is held back, so the next
                    // iteration re-splits it together with the following text.
                    if (last_new_sent == null && !updated && next_sentence_empty)
                    {
                        last_new_sent = sent;
                    }
                    else if (last_new_sent == null && !updated)
                    {
                        parsed_sents.Add(sent);
                    }
                    else
                    {
                        // Re-splits the changed sentence, or the pending tail plus this sentence.
                        // Old objects that Split did not reuse are cleaned up so their pointers
                        // and highlights are released.
                        new_sents = sent.Split(last_new_sent, txtRangeLive, reset_cache);
                        if (!new_sents.Contains(sent))
                        {
                            sent.Cleanup();
                        }
                        if (last_new_sent != null && !new_sents.Contains(last_new_sent))
                        {
                            last_new_sent.Cleanup();
                        }
                        // Spelling is requested when any sentence produced by a split is flagged.
                        if (!needs_spelling)
                        {
                            foreach (Sentence new_sent in new_sents)
                            {
                                if (new_sent.needs_spelling)
                                {
                                    needs_spelling = true;
                                    break;
                                }
                            }
                        }
                        // The last piece is kept pending when the next sentence is empty or the
                        // piece is a new object, since more text may join it. Only when Split
                        // returned this same sentence unchanged at the end is the whole result
                        // taken and the tail cleared.
                        last_new_sent = new_sents[new_sents.Count - 1];
                        if (next_sentence_empty || last_new_sent != sent)
                        {
                            new_sents.RemoveAt(new_sents.Count - 1);
                            parsed_sents.AddRange(new_sents);
                        }
                        else
                        {
                            parsed_sents.AddRange(new_sents);
                            last_new_sent = null;
                        }
                    }
                }
                // A pending tail is kept unless it is whitespace only and the previous sentence is
                // also whitespace only, which stops runs of empty sentences from piling up; a
                // dropped tail is cleaned up.
                if (last_new_sent != null)
                {
                    if (parsed_sents.Count == 0 ||
                        !last_new_sent.IsNullOrWhiteSpaces() ||
                        !parsed_sents[parsed_sents.Count - 1].IsNullOrWhiteSpaces())
                    {
                        parsed_sents.Add(last_new_sent);
                    }
                    else
                    {
                        last_new_sent.Cleanup();
                    }
                }
                // Swaps in the rebuilt list and re-anchors its new last sentence to the end of the
                // editable.
                sents = parsed_sents;
                LastSentence.pend.MoveToPointer(range.pend);
                stopwatch.Stop();
                if (stopwatch.ElapsedMilliseconds > 10)
                {
                    Log.Time.Info("Time elapsed: {0} ms.", stopwatch.ElapsedMilliseconds);
                }
                if (Log.Main.IsTraceEnabled)
                {
                    Log.Main.Trace(
                        "Note sentences part of original reply text are excluded from the following list.");
                }
                // This loop only logs each sentence. Sentences from the original reply text are
                // left out of the trace.
                foreach (Sentence sentence in parsed_sents)
                {
                    if (!sentence.is_reply_text)
                    {
                        Log.Main.Trace("Calculated sentence={0}.", sentence);
                    }
                }
            }
            finally
            {
                range.Cleanup();
                Utils.Release(txtRangeLive);
            }
        }

        public List<Sentence> ParseTextRange(
            myhtml.IMarkupServices markup_services,
            myhtml.IHTMLTxtRange text_range,
            bool left_anchor,
            bool below_reply_signature,
            bool record_reply_segments)
        {
            Log.Main.Debug("Enter");

            // Segmentation runs on the normalized text, so segment lengths count characters of
            // that text. The same counts are used to advance doc_range with moveEnd "character".
            string text = GetNormalText(text_range);
            if (Log.Main.IsTraceEnabled)
            {

                Log.Main.Trace("text_range.text: '{0}'.",
                    Utils.Substring(text_range.text, 10000, truncated_indicator: true));
                Log.Main.Trace("text_range.htmlText: '{0}'.",
                    Utils.Substring(text_range.htmlText, 10000, truncated_indicator: true));
                Log.Main.Trace("normal_text: '{0}'.",
                    Utils.Substring(text, 10000, truncated_indicator: true));
            }

            List<string> segments = Parser.SegmentText(text);

            // Prepare to track reply text.
            bool orig_left_anchor = left_anchor;
            // The reply index is looked up only when the parse starts at the left edge of the
            // editable. Otherwise the caller's below_reply_signature value is kept, and -1
            // disables the reply check.
            int reply_index = orig_left_anchor ? Parser.FindReplyIndex(text) : -1;
            int char_index = 0;
            below_reply_signature = orig_left_anchor ? false : below_reply_signature;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            List<Sentence> sents = new List<Sentence>();
            // A cursor range collapsed to the start. Each segment extends it, then it collapses to
            // its end for the next segment.
            myhtml.IHTMLTxtRange doc_range = text_range.duplicate();
            doc_range.collapse(true);
            foreach (string seg in segments)
            {
                char_index += seg.Length;
                // sents.Count is the index of the current segment, so only whitespace segments
                // before the last one take the whitespace step. The last segment is always
                // measured with moveEnd.
                if (Utils.IsNullOrWhiteSpaces(seg) && sents.Count + 1 < segments.Count)
                {
                    Utils.StepOverWhitespaces(doc_range, seg.Length - 1);
                }
                else
                {
                    doc_range.moveEnd("character", seg.Length);

                    // Record while in legacy code to avoid the false positives from reused nospell.
                    if (orig_left_anchor && reply_index >= 0 && char_index > reply_index)
                    {
                        below_reply_signature = true;
                        if (record_reply_segments)
                        {
                            nospell[seg] = true;
                        }
                    }
                }
                Sentence sent = new Sentence(
                    this, markup_services, doc_range, seg, left_anchor, below_reply_signature);
                sents.Add(sent);
                Log.Main.Trace("segment.Length={0}, range.htmlText='{1}'.",
                    seg.Length, doc_range.htmlText);
                Log.Main.Info("Created new sentence object, sentence={0}.", sent);
                // Only the first sentence gets the left anchor.
                left_anchor = false;
                doc_range.collapse(false);
            }

            // Duct tape leftover as sentence
            // Zero segments this.range = text_range -> segment.Length = 0;
            // Few segments some text left over.
            if (segments.Count == 0 || doc_range.compareEndPoints("EndToEnd", text_range) != 0)
            {
                doc_range.setEndPoint("EndToEnd", text_range);
                Sentence sent = new Sentence(
                    this, markup_services, doc_range, "", left_anchor, below_reply_signature);
                sents.Add(sent);
                Log.Main.Info("Created new duct tape sentence object, sentence={0}.", sent);
            }
            stopwatch.Stop();
            if (stopwatch.ElapsedMilliseconds > 10)
            {
                Log.Time.Info("Time elapsed: {0} ms.", stopwatch.ElapsedMilliseconds);
            }

            Utils.Release(doc_range);
            return sents;
        }

        virtual public string GetNormalText(myhtml.IHTMLTxtRange text_range)
        {
            // A range with no text yields an empty string, so segmentation and lookups never
            // receive null.
            if (text_range.text == null)
            {
                return "";
            }
            // Converts CRLF to LF so offsets match the character moves of the range. For example,
            // "a\r\nb" becomes "a\nb".
            return Regex.Replace(text_range.text, "\\r\\n", "\n", RegexOptions.Singleline);
        }

        //  UpdateSpelling and related methods.

        // NOTE: Assume segmentation has already been updated.
        public void UpdateSpelling(bool initial_text)
        {
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Info("Enter.");

            if (!needs_spelling)
            {
                return;
            }
            // Work stops before needs_spelling is cleared when the user check fails, the server is
            // offline or the license is bad. The request then survives until a later call.
            if (!iemodule.VerifyUser())
            {
                return;
            }
            // Refresh status and get temporary pause during network interession.
            if (!iemodule.Services.IsCorrectionServerOnline())
            {
                return;
            }
            if (!iemodule.Services.IsLicenseGood())
            {
                return;
            }

            // Cleared before the loop. A deferred sentence sets it again below.
            needs_spelling = false;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            myhtml.IMarkupPointer caret_ptr = iemodule.GetCaretPointer();
            foreach (Sentence sentence in sents)
            {
                // Checked before each sentence, so once the cap is passed no further requests are
                // sent.
                if (ncorrections > Properties.Settings.Default.MaxCorrections)
                {
                    Log.Main.Warn("Maxed out allowed corrections.");
                    break;
                }
                if (sentence.needs_spelling)
                {
                    // Defer cached sentence spell check if suggestion is on focus.
                    if (!iemodule.Speller.IsCached(sentence.NormalText) &&
                        sentence.ContainsPointer(caret_ptr) && IsActive())
                    {
                        Log.Main.Info("Defer spelling of sentence={0}.", sentence);
                        needs_spelling = true;
                    }
                    else
                    {
                        sentence.needs_spelling = false;
                        SpellCheck(sentence, initial_text);
                    }
                }
            }

            stopwatch.Stop();
            if (stopwatch.ElapsedMilliseconds > 10)
            {
                Log.Time.Info("Time elapsed: {0} ms.", stopwatch.ElapsedMilliseconds);
            }
        }

        private void SpellCheck(Sentence sentence, bool initial_text)
        {
            Log.Main.Info("Enter.");
            // Results come back through the delegate, possibly after segmentation has replaced
            // sentences. The delegate therefore checks everything again before touching markup.
            iemodule.Speller.SpellCheck(sentence.NormalText, initial_text,
            text_correction =>
            {
                NLog.MDC.Set("editable", Utils.Hash(this));
                Log.Main.Info("Enter SpellCheck() anonymous delegate callback.");
                // A null result means the request failed. Both flags are raised so the sentence is
                // retried on the next pass.
                if (text_correction == null)
                {
                    Log.Main.Info(
                        "Reset needs_spelling flag after connection failure, sentence={0}.", sentence);
                    sentence.needs_spelling = true;
                    needs_spelling = true;
                    return;
                }

                if (ncorrections > Properties.Settings.Default.MaxCorrections)
                {
                    Log.Main.Info("Reject corrections since exceeded allowed corrections.");
                    return;
                }

                myhtml.IHTMLTxtRange txt_range = null;
                try
                {
                    // Drops results for an editable that is gone or a sentence that is no longer
                    // in sents. Such a sentence may already have been cleaned up.
                    if (!IsValid() || !sents.Contains(sentence))
                    {
                        Log.Main.Info("Reject corrections since sentence already discarded.");
                        NLog.MDC.Remove("editable");
                        return;
                    }

                    // Corrections new.
                    txt_range = CreateTextRange();
                    // Adds the number of corrections applied to this sentence to the running total
                    // used by the cap.
                    ncorrections += sentence.SetCorrections(txt_range, text_correction);
                    ResetSenseRTL();
                }
                catch (ArgumentException e)
                {
                    Log.Main.WarnException("Sentence invalid", e);
                }
                catch (COMException e)
                {
                    Log.Main.WarnException("Sentence invalid", e);
                }
                if (txt_range != null) Utils.Release(txt_range);
                NLog.MDC.Remove("editable");
            });
        }

        /// <summary>
        /// Hooks that subclasses may override. This class calls only ResetSenseRTL, after applying
        /// corrections.
        /// </summary>
        virtual public void ResetSenseRTL() { }
        virtual public void SenseRTLBug() { }

        //  Highlight, means report mistake.

        // RenderStyle is per document which is caller responsibility.
        public myhtml.IHighlightSegment HighlightRange(
            myhtml.IHTMLDocument2 document, myhtml.IHTMLTxtRange range, string color)
        {
            Log.Main.Debug("Enter.");

            // Highlighting needs the display-services and highlight-rendering interfaces of the
            // document. Without the first, null is returned.
            myhtml.IDisplayServices document2 = document as myhtml.IDisplayServices;
            if (document2 == null)
            {
                Log.Main.Warn("Can not cast document to display services.");
                return null;
            }
            myhtml.IDisplayPointer start;
            document2.CreateDisplayPointer(out start);
            myhtml.IDisplayPointer end;
            document2.CreateDisplayPointer(out end);
            // Right gravity on the start display pointer.
            start.SetPointerGravity(myhtml._POINTER_GRAVITY.POINTER_GRAVITY_Right);

            // The text range is turned into markup pointers only long enough to place the display
            // pointers, then the pointers are released.
            PtrRange text_ptrs = new PtrRange(document as myhtml.IMarkupServices, range);
            start.MoveToMarkupPointer(text_ptrs.pstart, null);
            end.MoveToMarkupPointer(text_ptrs.pend, null);
            text_ptrs.Cleanup();
            text_ptrs = null;

            myhtml.IHighlightSegment segment;
            myhtml.IHighlightRenderingServices document3 = document as myhtml.IHighlightRenderingServices;
            // The returned highlight segment belongs to the caller, who must remove it. The
            // display pointers can be released once the segment is added.
            document3.AddSegment(start, end, GetRenderStyle(document as myhtml.IHTMLDocument4, color), out segment);
            Utils.Release(start);
            Utils.Release(end);

            return segment;
        }

        // Returns RenderStyle transparent with a colored underline.
        private myhtml.IHTMLRenderStyle GetRenderStyle(myhtml.IHTMLDocument4 document,
                                                          string color)
        {
            myhtml.IHTMLRenderStyle style;
            render_styles.TryGetValue(color, out style);
            // A missing color produces a new style that is stored under that color. Later calls
            // with the same string reuse it.
            if (style == null)
            {
                style = document.createRenderStyle(null);
                // Background and text color are both set to "transparent", and the only visible
                // effect is the underline in the requested color.
                style.defaultTextSelection = "false";
                style.textBackgroundColor = "transparent";
                style.textColor = "transparent";
                style.textDecorationColor = color;
                style.textDecoration = "underline";
                // IE10 looks good and falls back nicely to IE7.
                style.textUnderlineStyle = "thick-dash";
                render_styles[color] = style;
            }
            return style;
        }

        public Correction FindCorrection(myhtml.IMarkupPointer ptr)
        {
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Debug("Enter.");

            if (ptr == null)
            {
                return null;
            }

            myhtml.IHTMLDocument2 document = element.document as myhtml.IHTMLDocument2;
            // Any active selection, whether text or control, disables correction lookup, so the
            // menu does not act on a selection.
            if (document.selection.type != "None")
            {
                Log.Main.Info("Ignore corrections since a selection is active.");
                return null;
            }

            // The sentence is found by pointer first, then the correction inside it.
            int index = FindSentence(ptr);
            if (index < 0)
            {
                Log.Main.Warn("Sentence not found.");
                return null;
            }
            Sentence sentence = sents[index];
            myhtml.IHTMLTxtRange txtRange = CreateTextRange();
            try
            {
                return sentence.FindCorrection(txtRange, ptr);
            }
            finally
            {
                Utils.Release(txtRange);
            }
        }

        virtual public void SetSuggestion(myhtml.IMarkupPointer ptr, string suggestion)
        {
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Debug("Enter, suggestion='{0}'.", suggestion);

            myhtml.IHTMLTxtRange txtRange = CreateTextRange();
            try
            {
                // While the editor bookmark marker is present, the pointer and text are stored and
                // applied by the next UpdateSegmentation pass. Only one such suggestion is held,
                // and a newer one replaces it.
                if (txtRange.htmlText != null && txtRange.htmlText.Contains("data-cke-bookmark"))
                {
                    suggestion_ptr = ptr;
                    suggestion_string = suggestion;
                    Log.Main.Info("Defer suggestion insertion due to " +
                        "ckeditor context menu bookmark, suggestion='{0}'.", suggestion);
                    return;
                }

                int idx = FindSentence(ptr);
                if (idx < 0)
                {
                    Log.Main.Warn("Sentence not found.");
                    return;
                }
                Sentence sentence = sents[idx];
                Correction correction = sentence.FindCorrection(txtRange, ptr);
                if (correction == null)
                {
                    Log.Main.Warn("Correction not found.");
                    return;
                }

                // Suggestion match check.
                int sugg_idx = correction.FindSuggestionIndex(suggestion);
                if (sugg_idx < 0)
                {
                    Log.Main.Warn("Suggestion not found.");
                    return;
                }

                // Report which suggestion.
                iemodule.Services.ReportSelectSuggestion2(
                    correction.Error,
                    correction.FindSuggestionIndex(suggestion),
                    suggestion,
                    sentence.NormalText,
                    correction.OriginalInfo.MistakeTextFromIndex,
                    correction.OriginalInfo.MistakeTextToIndex,
                    correction.Info.Confidence.ToString(),
                    correction.Info.CorrectionType.ToString()
                );

                // Adjust subsequent sentences corrections by changes.
                int delta = suggestion.Length - correction.Error.Length;
                if (delta != 0)
                {
                    foreach (Correction correction2 in sentence.Corrections)
                    {
                        if (correction2.Info.MistakeTextFromIndex > correction.Info.MistakeTextFromIndex)
                        {
                            correction2.Info.MistakeTextFromIndex += delta;
                            correction2.Info.MistakeTextToIndex += delta;
                        }
                    }
                }

                // Hack pointers to never include insertion of the sentence.
                if (idx > 0)
                {
                    sents[idx - 1].pend.SetGravity(myhtml._POINTER_GRAVITY.POINTER_GRAVITY_Left);
                    sentence.pstart.SetGravity(myhtml._POINTER_GRAVITY.POINTER_GRAVITY_Left);
                }
                if (sentence.pend_trap != null)
                {
                    sentence.pend_trap.SetGravity(myhtml._POINTER_GRAVITY.POINTER_GRAVITY_Right);
                }

                // Paste suggestion.
                correction.Paste(txtRange, suggestion);
                correction.Cleanup();

                // Restore markup pointers' gravity.
                if (idx > 0)
                {
                    sents[idx - 1].pend.SetGravity(myhtml._POINTER_GRAVITY.POINTER_GRAVITY_Right);
                    sentence.pstart.SetGravity(myhtml._POINTER_GRAVITY.POINTER_GRAVITY_Right);
                }
                if (sentence.pend_trap != null)
                {
                    sentence.pend_trap.SetGravity(myhtml._POINTER_GRAVITY.POINTER_GRAVITY_Left);
                }

                // Update sentence normal text.
                sentence.Corrections.Remove(correction);
                sentence.UpdateTextFromRange(txtRange);
            }
            finally
            {
                Utils.Release(txtRange);
            }
        }

        public void IgnoreSpelling(string error)
        {
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Debug("Enter, error='{0}'.", error);

            // Each sentence applies the ignore to its own corrections.
            foreach (Sentence sentence in sents)
            {
                sentence.IgnoreSpelling(error);
            }
        }

        public int FindSentence(myhtml.IMarkupPointer ptr)
        {
            NLog.MDC.Set("editable", Utils.Hash(this));
            Log.Main.Debug("Enter.");

            // Returns the index of the first sentence holding the pointer, or -1. At a shared
            // boundary a following sentence that is not only whitespace wins. For example, with
            // the caret between "Hi." and "Bye.", the index of "Bye." is returned.
            for (int i = 0; i < sents.Count; i++)
            {
                if (sents[i].ContainsPointer(ptr))
                {
                    // Sentence ending is "logically" on the left hand side of a " " tag.
                    // Ginger's correction work because they keep important changes like punctuation
                    // on the right, i.e. capital letters at sentence start and removal of space
                    // before period and comma.
                    if (i + 1 < sents.Count && sents[i+1].ContainsPointer(ptr) &&
                        !sents[i+1].IsNullOrWhiteSpaces())
                    {
                        i++;
                    }
                    Log.Main.Info("Found sentence={0}.", sents[i]);
                    return i;
                }
            }
            return -1;
        }
    }
}
