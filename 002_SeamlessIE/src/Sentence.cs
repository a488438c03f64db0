/*
 * Tracks one parsed span of editable document text between markup pointers, keeping a snapshot of
 * its text and the corrections highlighted inside it. The constructor decides whether the span
 * needs checking and places a trap pointer at its end so later edits can be detected.
 * SetCorrections builds and highlights corrections from a TextCorrection result, and
 * FindCorrection and IgnoreSpelling look them up or drop them. Split uses HasChanged to decide
 * whether to keep this sentence, or to re-parse it alone or together with a preceding sentence
 * through the editable's parser. Cleanup releases the corrections, the trap pointer and the base
 * pointers.
 */
namespace SeamlessIE {
    using System.Collections.Generic;
    using System.Diagnostics;
    using myhtml;

    class Sentence : PtrRange {
        public bool needs_spelling = true;
        private List<Correction> corrections = new List<Correction>();
        private string range_snapshot;
        private string normal_text;
        private bool below_reply_signature;
        public bool is_reply_text;
        public IMarkupPointer pend_trap;
        private EditableBase editable;

        public Sentence(EditableBase editable, IMarkupServices markup_services, IHTMLTxtRange text_range, string normal_text, bool left_anchor, bool below_reply_signature)
            : base(markup_services, text_range, left_anchor) {
            this.editable = editable;
            range_snapshot = text_range.text;
            this.normal_text = normal_text;
            this.below_reply_signature = below_reply_signature;
            // The nospell lookup applies only below the reply signature, and it is keyed by the
            // normalized text rather than by the raw snapshot.
            bool nospell = below_reply_signature && editable.nospell.ContainsKey(normal_text);
            // This reads range_snapshot, so the snapshot must be assigned before this check.
            bool isNoS = IsNullOrWhiteSpaces();
            needs_spelling = !nospell && !isNoS;
            is_reply_text = below_reply_signature && !needs_spelling; // Disable spell check for reply text if word is present in EditableBase::nospell.
            if (!isNoS) {
                // Set up trap to detect changes to the end pointer.
                markup_services.CreateMarkupPointer(out pend_trap);
                pend_trap.MoveToPointer(pend); // Moves trap to end of range.
                // With left gravity, text inserted exactly at the end position stays after the
                // trap, so pend and the trap can drift apart. HasChanged counts that as an edit.
                pend_trap.SetGravity(_POINTER_GRAVITY.POINTER_GRAVITY_Left);
            }
        }
        public void Cleanup() {
            Log.Main.Debug("Enter.");
            CleanupCorrections();
            editable = null;
            // Whitespace-only sentences never get a trap, so it may be null here.
            if (pend_trap != null) Utils.Release(pend_trap);
            base.Cleanup();
        }
        public void CleanupCorrections() {
            Log.Main.Debug("Enter.");
            foreach (var correction in corrections) correction.Cleanup();
            corrections.Clear();
        }
        public List<Correction> Corrections { get { return corrections; } }
        public EditableBase Editable { get { return editable; } }
        public Correction FindCorrection(IHTMLTxtRange text_range, IMarkupPointer ptr) {
            Log.Main.Debug("Enter.");
            // Moves the caller's range onto this sentence so that each correction tests ptr
            // against the current span.
            MoveRangeToPointers(text_range);
            foreach (var correction in corrections) {
                if (correction.ContainsPointer(text_range, ptr)) {
                    Log.Main.Info("Found correction={0}.'", correction);
                    return correction;
                }
            }
            return null;
        }
        public void IgnoreSpelling(string error) {
            // Cleanup and remove spelling corrections for the specified error.
            foreach (var correction in corrections) {
                if (correction.Error == error && correction.Info.CorrectionType == ginger.CorrectionType.Spelling)
                    correction.Cleanup();
            }
            corrections.RemoveAll(correction => correction.Error == error && correction.Info.CorrectionType == ginger.CorrectionType.Spelling);
        }
        public int SetCorrections(IHTMLTxtRange text_range, ginger.TextCorrection text_correction) {
            Log.Main.Debug("Enter.");
            // Corrections are set only once. To replace them, call CleanupCorrections first;
            // otherwise this returns 0 and nothing is highlighted.
            if (corrections.Count > 0) {
                Log.Main.Error("Sentence already has set corrections.");
                return 0;
            }
            IHTMLDocument2 document2 = markup_services as IHTMLDocument2;
            MoveRangeToPointers(text_range);
            List<Correction> corrections2 = new List<Correction>();
            foreach (ginger.Correction gcorrection in text_correction.Corrections) {
                Correction correction = new Correction(editable, this, document2, gcorrection);
                correction.Highlight(text_range);
                corrections2.Add(correction);
                Log.Main.Info("Create new correction={0}.", correction);
            }
            // The field is replaced only after every correction has been built and highlighted.
            corrections = corrections2;
            return corrections.Count;
        }
        public string NormalText { get { return normal_text; } }
        public void UpdateTextFromRange(IHTMLTxtRange text_range) {
            Log.Main.Debug("Enter.");
            MoveRangeToPointers(text_range);
            range_snapshot = text_range.text;
            Log.Main.Info("Update snapshot, range_snapshot='{0}'.", range_snapshot);
        }
        public override string ToString() {
            if (range_snapshot == null) return "<Sentence: range_snapshot=null>";
            return string.Format("<Sentence: range_snapshot='{0}', range_snapshot.Length={1}>", range_snapshot, range_snapshot.Length);
        }
        public bool HasChanged(IHTMLTxtRange text_range) {
            if (pend_trap != null) {
                int pc;
                // IsEqualTo writes 1 when the pointers coincide, so 0 means the end moved away
                // from the trap.
                pend_trap.IsEqualTo(pend, out pc);
                if (pc == 0) return true;
            }
            // Otherwise the text is compared. For example, a snapshot of "Helo world." against
            // current text "Hello world." returns true.
            return text_range.text != range_snapshot;
        }
        public bool IsNullOrWhiteSpaces() {
            return Utils.IsNullOrWhiteSpaces(range_snapshot);
        }
        public List<Sentence> Split(Sentence merge, IHTMLTxtRange text_range, bool record_reply_segments) {
            Log.Main.Debug("Enter.");
            MoveRangeToPointers(text_range);
            // The range must be moved first, because HasChanged reads text_range.text.
            bool changed = HasChanged(text_range); // if user has changed this sentence, do a full reparse. Parse doesn't keep track of sentence content.
            // With no merge and no edit, the same object is returned and its corrections survive.
            if (merge == null && !changed) return new List<Sentence> { this };
            List<Sentence> result;
            if (merge == null) {
                Log.Main.Info("Try to split sentence, merge=null.");
                result = editable.ParseTextRange(markup_services, text_range, left_anchor, below_reply_signature, record_reply_segments);
                if (result.Count > 1 && Log.Main.IsInfoEnabled) foreach (Sentence s2 in result) Log.Main.Info("Split sentences, sentence={0}.", s2);
                return result;
            }
            Log.Main.Info("Merge and try to split sentence.");
            IHTMLTxtRange range = text_range.duplicate();
            // The duplicate spans from the merge sentence's start to this sentence's end, covering
            // both sentences.
            markup_services.MoveRangeToPointers(merge.pstart, pend, range);
            // Takes the anchor and reply flag from merge because the combined text starts there.
            // Reply segments are not recorded for merged parses.
            result = editable.ParseTextRange(markup_services, range, merge.left_anchor, merge.below_reply_signature, false);
            Utils.Release(range);
            range = null;
            int pc;
            result[0].pend.IsEqualTo(merge.pend, out pc);
            // The result is true when the first fresh sentence ends exactly where merge ended,
            // meaning the old boundary still holds.
            bool same = pc == 1;
            // Keep the two existing sentences only when the reparse gives exactly two, the first
            // ends where merge ended, and this sentence was not edited. Otherwise the fresh parse
            // replaces both; when the two are kept, the fresh parse is cleaned up.
            if (result.Count == 2 && same && !changed) {
                foreach (Sentence s2 in result) s2.Cleanup();
                return new List<Sentence> { merge, this };
            }
            if(!same) Log.Main.Info("Merged sentences, merge={0}, this={1}.", merge, this);
            if (result.Count > 1 && Log.Main.IsInfoEnabled) foreach (Sentence s2 in result) Log.Main.Info("Split sentences, sentence={0}.", s2);
            return result;
        }
    }
}
