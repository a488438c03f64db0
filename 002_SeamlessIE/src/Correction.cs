/*
 * Ties one correction result to a sentence inside an editable region. It turns the correction's
 * character offsets into a text range under the caller's sentence range, rebuilding that range
 * from info on every call. The range is used to highlight the mistake, to paste a chosen
 * suggestion over it, or to test whether a markup pointer falls inside it. Cleanup reverses the
 * bookkeeping: it decrements the editable's correction count and removes the highlight segment.
 */
using System;
using SeamlessIE.myhtml;

namespace SeamlessIE
{
    class Correction
    {
        /// <summary>
        /// Segment returned by editable.HighlightRange. Highlight sets it, and Cleanup removes and
        /// releases it.
        /// </summary>
        IHighlightSegment highlight;
        EditableBase editable;
        Sentence sentence;
        IHTMLDocument2 document;

        /// <summary>
        /// info holds what ObjectClone.Clone returns for the constructor argument and backs Error,
        /// Suggestions and the offsets. info_original keeps the argument reference itself.
        /// </summary>
        ginger.Correction info;
        ginger.Correction info_original;

        public Correction(EditableBase editable, Sentence sentence, IHTMLDocument2 document, ginger.Correction info)
        {
            this.editable = editable;
            this.sentence = sentence;
            this.document = document;
            this.info = ObjectClone.Clone(info);
            this.info_original = info;
        }

        public void Cleanup()
        {
            Log.Main.Debug("Enter.");

            try
            {
                // editable is nulled after the decrement, so a second Cleanup call does not
                // decrement ncorrections again.
                if (editable != null)
                {
                    editable.ncorrections--;
                }
                editable = null;
                sentence = null;

                if (highlight != null)
                {
                    // A COMException from removing the segment, or from anything above, is caught
                    // below and only logged as a warning.
                    var highlight_services = document as IHighlightRenderingServices;
                    try
                    {
                        highlight_services.RemoveSegment(highlight);
                    }
                    finally
                    {
                        // Cleared too, so a repeated call does not remove the released segment again.
                        Utils.Release(highlight);
                        highlight = null;
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Main.WarnException("Correction no longer valid.", e);
            }
        }

        public override string ToString()
        {
            return String.Format("<Correction: Error='{0}'>", Error);
        }

        public void Highlight(IHTMLTxtRange sentence_range)
        {
            Log.Main.Debug("Enter.");

            IHTMLTxtRange correction_range = CreateCorrectionRange(sentence_range);
            highlight = editable.HighlightRange(document, correction_range, GetColor(info.CorrectionType));
            Utils.Release(correction_range);
        }

        string GetColor(ginger.CorrectionType type)
        {
            return "#82c42a";
        }

        public Sentence GetSentence()
        {
            return sentence;
        }

        public string Error
        {
            get
            {
                return info.MistakeText;
            }
        }

        public ginger.Correction Info
        {
            get
            {
                return info;
            }
        }

        public ginger.Correction OriginalInfo
        {
            get
            {
                return info_original;
            }
        }

        public ginger.Suggestion[] Suggestions
        {
            get
            {
                return info.Suggestions;
            }
        }

        /// <summary>
        /// Returns the index of the first suggestion whose Text equals the argument exactly
        /// (ordinal, case-sensitive), or -1 when none does.
        /// </summary>
        public int FindSuggestionIndex(string suggestion)
        {
            for (int i = 0; i < info.Suggestions.Length; i++)
            {
                if (suggestion == info.Suggestions[i].Text)
                {
                    return i;
                }
            }

            return -1;
        }

        public void Paste(IHTMLTxtRange sentence_range, string suggestion)
        {
            Log.Main.Debug("Enter, suggestion='{0}'.", suggestion);

            IHTMLTxtRange correction_range = CreateCorrectionRange(sentence_range);
            // IE bug: http://support.microsoft.com/kb/948510
            if (correction_range.htmlText.StartsWith("<") && correction_range.htmlText != correction_range.text)
            {
                // The range's HTML starts with a tag and differs from its plain text. In that case
                // the suggestion is inserted just after the mistake. A fresh range over the same
                // offsets, which still cover only the mistake, is then set to empty to delete it.
                correction_range.collapse(false);
                correction_range.text = suggestion;
                Utils.Release(correction_range);

                correction_range = CreateCorrectionRange(sentence_range);
                suggestion = "";
            }
            correction_range.text = suggestion;
            Utils.Release(correction_range);
        }

        IHTMLTxtRange CreateCorrectionRange(IHTMLTxtRange sentence_range)
        {
            // Offsets are relative to the sentence start, and MistakeTextToIndex is inclusive.
            // With From=4 and To=8, the end moves 9 characters and the start moves 4, so the range
            // covers characters 4 to 8, five in all.
            IHTMLTxtRange correction_range = sentence_range.duplicate();
            correction_range.collapse(true);
            correction_range.moveEnd("character", info.MistakeTextToIndex + 1);
            correction_range.moveStart("character", info.MistakeTextFromIndex);

            return correction_range;
        }

        public bool ContainsPointer(IHTMLTxtRange sentence_range, IMarkupPointer ptr)
        {
            IHTMLTxtRange correction_range = CreateCorrectionRange(sentence_range);

            PtrRange ptr_range = new PtrRange(document as IMarkupServices, correction_range);
            try
            {
                return ptr_range.ContainsPointer(ptr);
            }
            finally
            {
                Utils.Release(correction_range);
                ptr_range.Cleanup();
            }
        }
    }
}
