/*
 * Fills the static corrections cache with three replies, invalidates the spelling error "qwert"
 * and checks that only an entry whose reply marks "qwert" as a Spelling mistake is dropped; the
 * same mistake text under another correction type, or "qwert" appearing only in the original text,
 * keeps the entry.
 */
using SeamlessIE.ginger;
using Xunit;

namespace SeamlessIE.Tests
{
    public class CorrectionsCacheTests
    {
        static TextCorrection Reply(string text, string mistake, CorrectionType type)
        {
            ginger.Correction correction = new ginger.Correction();
            correction.MistakeText = mistake;
            correction.CorrectionType = type;
            TextCorrection reply = new TextCorrection();
            reply.OriginalText = text;
            reply.Corrections = new[] { correction };
            return reply;
        }

        [Fact]
        public void InvalidateSpellingErrorDropsOnlyEntriesWithThatSpellingError()
        {
            CorrectionType grammar = (CorrectionType)2;
            CorrectionsCache.SetValue("The qwert cat.", Reply("The qwert cat.", "qwert", CorrectionType.Spelling));
            CorrectionsCache.SetValue("A qwert dog.", Reply("A qwert dog.", "qwert", grammar));
            // Kept because its spelling mistake is "Qwerty", so matching is on the whole mistake
            // text and not on a substring or the original text.
            CorrectionsCache.SetValue("Qwerty qwert.", Reply("Qwerty qwert.", "Qwerty", CorrectionType.Spelling));

            CorrectionsCache.InvalidateSpellingError("qwert");

            Assert.Null(CorrectionsCache.GetValue("The qwert cat."));
            Assert.NotNull(CorrectionsCache.GetValue("A qwert dog."));
            Assert.NotNull(CorrectionsCache.GetValue("Qwerty qwert."));
        }
    }
}
