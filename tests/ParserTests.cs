/*
 * Tests for the text parser. They check that segmentation keeps every character, so the joined
 * pieces rebuild the input exactly. They also check that reply and forward header detection
 * returns the header's start index, or -1 when there is none.
 */
using System.Collections.Generic;
using Xunit;

namespace SeamlessIE.Tests
{
    public class ParserTests
    {
        [Fact]
        public void SegmentTextSplitsSentencesAndWhitespaceRunsThatAddUpToTheText()
        {
            // The abbreviation "Dr." and the citation "[2]" stay inside their sentences, while the
            // double space and the newline become pieces of their own.
            string text = "Dr. Smith came home. Did he stay? Yes!  It rained.[2] Then\nit stopped.";
            List<string> pieces = Parser.SegmentText(text);

            Assert.Equal(new[] { "Dr. Smith came home.", " ", "Did he stay?", " ", "Yes!", "  ",
                                 "It rained.[2]", " ", "Then", "\n", "it stopped." }, pieces);
            Assert.Equal(text, string.Concat(pieces));

            string longText = new string('a', 500) + ". End.";
            pieces = Parser.SegmentText(longText);
            // The 500-letter run has no period, yet the first piece is only 475 characters long;
            // the next check shows the split loses nothing.
            Assert.Equal(475, pieces[0].Length);
            Assert.Equal(longText, string.Concat(pieces));
        }

        [Fact]
        public void FindReplyIndexFindsReplyAndForwardHeaders()
        {
            string reply = "Thanks, see you.\n\nOn Mon, Jan 5, 2015 at 10:00 AM, Bob <bob@example.org> wrote:\n> Hi";
            Assert.Equal(reply.IndexOf("On Mon"), Parser.FindReplyIndex(reply));

            string forward = "FYI.\n---------- Forwarded Message ----------\nFrom: Ann\nDate: today\nSubject: Plans\n\nText";
            Assert.Equal(forward.IndexOf("----------"), Parser.FindReplyIndex(forward));

            // A line beginning with "From" that is not part of a header block gives -1.
            Assert.Equal(-1, Parser.FindReplyIndex("No quoted text here.\nFrom the desk of Ann."));
        }
    }
}
