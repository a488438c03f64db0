/*
 * Text helpers. One finds where a quoted reply or forward header block begins in a message. One
 * splits text into sentence-sized segments with one large regular expression. One rebuilds a text
 * range's text so that its positions line up with how the range moves by characters. For that last
 * job, GetNormalText splits the range text at line breaks and feeds each piece to _GetNormalText,
 * which walks a shared scanner range forward. Both rely on the scanner being left collapsed at the
 * point reached.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using SeamlessIE.myhtml;


namespace SeamlessIE
{
    class Parser
    {
        // Detects whether an email is a reply/forward.
        // Return -1 if not found, otherwise index of signature .
        public static int FindReplyIndex(string text)
        {
            Log.Main.Debug("Enter");

            // Singleline lets the dot in "at.+?wrote:" span line breaks. IgnorePatternWhitespace
            // makes the layout whitespace in the patterns insignificant, which is why real spaces
            // are written as \s. Only the first match's start is returned.
            Match reply_fwd_match = Regex.Match(text, reply_fwd_signature, RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            if (!reply_fwd_match.Success)
            {
                return -1;
            }

            Log.Main.Info("Found reply signature at index={0}.", reply_fwd_match.Index);
            return reply_fwd_match.Index;
        }

        static public List<string> SegmentText(string text)
        {
            Log.Main.Debug("Enter");

            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            // The alternatives consume a whitespace run, text up to a terminator, line end or
            // closing tag, or a 475-character chunk, so consecutive matches are expected to tile
            // the text. A zero-length match stops the loop, and a length total that differs from
            // the text length is only logged.
            MatchCollection seg_matches = Regex.Matches(text, segment_regex, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

            int total_matches = 0;
            List<string> sentences = new List<string>();
            foreach (Match seg_match in seg_matches)
            {
                if (seg_match.Length == 0)
                {
                    break;
                }

                total_matches += seg_match.Length;
                sentences.Add(seg_match.Value);
            }

            if (total_matches != text.Length)
            {
                Log.Main.Error("Sentences don't add up to text-range length.");
            }
            // Only a whitespace-only segment at the very end is dropped; whitespace segments
            // earlier in the list stay.
            if (sentences.Count > 0 && Utils.IsNullOrWhiteSpaces(sentences[sentences.Count - 1]))
            {
                sentences.RemoveAt(sentences.Count - 1);
            }

            sw.Stop();

            if (sw.ElapsedMilliseconds > 10)
            {
                Log.Time.Info("Time elapsed: {0} ms.", sw.ElapsedMilliseconds);
            }
            Log.Main.Info("Found {0} sentences.", sentences.Count);

            return sentences;
        }

        // Returns the text of the range, with line breaks and skipped content
        // normalized so that offsets follow the range's characters.
        public static string GetNormalText(IHTMLTxtRange text_range)
        {
            if (Utils.IsNullOrWhiteSpaces(text_range.text))
            {
                return "";
            }

            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            string normal_text = "";
            // Splitting on \r\n\s* swallows every following whitespace, including further breaks,
            // so an empty piece can only come first or last. An empty next piece therefore means
            // the text ended with a break, and the loop stops.
            string[] lines = Regex.Split(text_range.text, @"\r\n\s*", RegexOptions.Singleline);
            IHTMLTxtRange scanner = text_range.duplicate();
            scanner.collapse(true);
            for (int i = 0; i < lines.Length - 1; i++)
            {
                normal_text = normal_text + _GetNormalText(lines[i], scanner) + "\n";
                if (lines[i + 1] == "")
                {
                    break;
                }

                // Each skipped run adds as many \n as the count returned by
                // Utils.StepOverWhitespaces, capped at 16; a count of 3 appends "\n\n\n". The
                // scanner is then collapsed past the run.
                int nwhitespaces = Utils.StepOverWhitespaces(scanner);
                normal_text += "\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n".Substring(0, Math.Min(16, nwhitespaces));
                scanner.collapse(false);
            }
            normal_text += _GetNormalText(lines[lines.Length - 1], scanner);

            // The scanner now spans from where scanning stopped to the range end. If that span is
            // not empty, one trailing character is added: a space if its text starts with a space,
            // otherwise a newline.
            scanner.setEndPoint("EndToEnd", text_range);
            if (scanner.compareEndPoints("StartToEnd", scanner) != 0)
            {
                if (scanner.text != null && scanner.text.StartsWith(" "))
                {
                    normal_text += " ";
                }
                else
                {
                    normal_text += "\n";
                }
            }

            sw.Stop();

            if (sw.ElapsedMilliseconds > 20)
            {
                Log.Time.Info("Time elapsed: {0} ms, text.Length={1}", sw.ElapsedMilliseconds, normal_text.Length);
            }
            Utils.Release(scanner);
            return normal_text;
        }

        // Scans one line of text with the scanner range, filling in
        // content that the range doesn't expose as text.
        static string _GetNormalText(string text, IHTMLTxtRange scanner)
        {
            if (text == "")
            {
                return "";
            }

            // Fast path: when moving the end by the piece's length yields exactly the piece, the
            // scanner is left collapsed after it and the piece is returned unchanged.
            scanner.moveEnd("character", text.Length);
            if (scanner.text == text)
            {
                scanner.collapse(false);
                return text;
            }
            scanner.collapse(true);

            string result = "";
            int step = 10;
            int scanned = 0;
            int last_slow_length = 0;
            int nchars = 0;
            // Progress is counted in non-whitespace characters only, so whitespace differences
            // between the piece and the range's text do not change when the loop ends.
            int total_chars = Regex.Replace(text, @"\s+", "", RegexOptions.Singleline).Length;
            while (nchars < total_chars)
            {
                // Once more than 5 characters have been added since single stepping began,
                // scanning returns to blocks of 10.
                if (result.Length > last_slow_length + 5)
                {
                    step = 10;
                }

                int count = Math.Min(step, total_chars - nchars);
                scanner.moveEnd("character", count);
                scanned += count;
                string scanned_text = scanner.text;

                if (scanned_text == null)
                {
                    // When the moved span exposes no text, count filler characters stand in for it
                    // and the scanner moves past it.
                    result += GetFiller(count);
                    scanner.collapse(false);
                    scanned = 0;
                }
                else if (step == 10 && scanned_text.Length == scanned && !scanned_text.Contains("\r\n"))
                {
                    // Reached when the span's text is as long as the characters moved and holds no
                    // line break. The span keeps growing uncommitted until nchars plus its length
                    // comes within 10 of the piece's total, and then it is appended.
                    if (nchars + scanned_text.Length + 10 >= total_chars)
                    {
                        result += scanned_text;
                        nchars += Regex.Replace(scanned_text, @"\s+", "", RegexOptions.Singleline).Length;
                        scanner.collapse(false);
                        scanned = 0;
                    }
                }
                else if (step == 10)
                {
                    // Go back and continue one character at a time.
                    scanner.moveEnd("character", -count);
                    // Any other block result, such as a length mismatch or a line break, is
                    // undone. The text covered before that block is committed, and
                    // last_slow_length marks where single stepping started.
                    scanned -= count;
                    step = 1;
                    scanned_text = scanner.text;
                    if (scanned_text != null)
                    {
                        result += scanned_text;
                        nchars += Regex.Replace(scanned_text, @"\s+", "", RegexOptions.Singleline).Length;
                        scanner.collapse(false);
                        scanned = 0;
                    }
                    last_slow_length = result.Length;
                }
                else
                {
                    // Single step: the character is appended, and it counts toward nchars only
                    // when it is not a space, tab, CR or LF.
                    result += scanned_text;
                    if (!" \t\r\n".Contains(scanned_text))
                    {
                        nchars++;
                    }
                    scanner.collapse(false);
                    scanned = 0;
                }
            }

            return result;
        }

        static string GetFiller(int length)
        {
            // count never exceeds step, which is at most 10, so Substring stays within the
            // 10-character strings. The filler is newlines below browser version 9 and spaces from
            // 9 on.
            if (IEModule.BrowserVersion < 9)
            {
                return "\n\n\n\n\n\n\n\n\n\n".Substring(0, length);
            }
            return "          ".Substring(0, length);
        }

        static string gmail_reply_signature = @"On\s+(Sun|Mon|Tue|Wed|Thu|Fri|Sat),\s+
            (Jan|Feb|Mar|Apr|May|Jun|Jul|Aug|Sep|Oct|Nov|Dec)\s+\d+,\s+\d+\s+
            at.+?wrote:\s*\n";
        static string gmail_fwd_signature = @"-+\sForwarded\sMessage\s-+\s*\n
            (>\s+)?From:\s[^\n]*\n\s*
            (>\s+)?Date:\s[^\n]*\n\s*
            (>\s+)?Subject:\s[^\n]*\n\s*";

        /// <summary>
        /// Each header pattern allows an optional "&gt; " quote prefix per line. Where a {0,10}?
        /// group appears, up to 10 other non-blank lines between headers are matched lazily.
        /// </summary>
        static string hotmail_reply_signature = @"(>\s+)?From:\s[^\n]*\n\s*
            (>\s+)?To:\s[^\n]*\n\s*
            (\S[^\n]*\n\s*){0,10}?
            (>\s+)?Subject:\s[^\n]*\n\s*
            (\S[^\n]*\n\s*){0,10}?
            (>\s+)?Date:\s[^\n]*\n\s*";
        static string hotmail_reply_signature2 = @"(>\s+)?Date:\s[^\n]*\n\s*
            (>\s+)?Subject:\s[^\n]*\n\s*
            (\S[^\n]*\n\s*){0,10}?
            (>\s+)?From:\s[^\n]*\n\s*
            (>\s+)?To:\s[^\n]*\n\s*";
        static string hotmail_reply_signature3 = @"(>\s+)?From:\s[^\n]*\n\s*
            (\S[^\n]*\n\s*){0,10}?
            (>\s+)?To:\s[^\n]*\n\s*
            (\S[^\n]*\n\s*){0,10}?
            (>\s+)?Date:\s[^\n]*\n\s*
            (\S[^\n]*\n\s*){0,10}?
            (>\s+)?Subject:\s[^\n]*\n\s*";

        static string yahoo_reply_signature = @"(-+\sForwarded\sMessage\s-+\s*\n)?
            (>\s+)?From:\s[^\n]*\n\s*
            (>\s+)?To:\s[^\n]*\n\s*
            (\S[^\n]*\n\s*){0,10}?
            (>\s+)?Sent:\s[^\n]*\n\s*
            (>\s+)?Subject:\s[^\n]*\n\s*";

        /// <summary>
        /// This field must stay declared after the strings it joins, because static initializers
        /// run in textual order and an earlier one would read null. The same holds for
        /// segment_regex and abbrv.
        /// </summary>
        static string reply_fwd_signature = "(" + gmail_reply_signature + ")" +
            "|(" + gmail_fwd_signature + ")" +
            "|(" + hotmail_reply_signature + ")" +
            "|(" + hotmail_reply_signature2 + ")" +
            "|(" + hotmail_reply_signature3 + ")" +
            "|(" + yahoo_reply_signature + ")";

        /// <summary>
        /// A dot after any of these words does not end a segment. The lookbehind using them is
        /// case-sensitive through (?-i:), so "no." is skipped while "No." ends a sentence.
        /// </summary>
        static string abbrv = @"Mr|Mrs|Ms|Dr|etc|e\.g|i\.e|a\.k\.a|st|sq|no|tel|W\.C|A\.M|p\.m|Ltd|Jr|esp|dept|vol|Ph\.D|D\.C|U\.S|O\.K|P\.O|U\.K|U\.S\.A|I\.D|Incl|Inc|Cs|Ld|Abbr|Gov|jun|B\.C|A\.D|Cont|Ibid|Sun|Mon|Tue|Wed|Thu|Fri|Sat|Jan|Feb|Mar|Apr|Jun|Jul|Aug|Sept|Oct|Nov|Dec|\.\.";

        /// <summary>
        /// Lazy [^\n]{0,475}? stops at the first terminator followed by whitespace or CRLF, at a
        /// line end, or at a closing td, li, h, p or div tag. If none lies within 475 characters,
        /// the last alternative takes up to 475 characters of anything.
        /// </summary>
        static string segment_regex = @"\s+                                                   # Match sequences of white spaces.
                | [^\n]{0,475}? 
                (
                    (
                        (?-i:(?<!\b("+abbrv+@"))) \. |  # Match a dot not part of an abbreviation.
                        \? | ! | 
                        \.\[\d+\]              # Match a Wikipedia style reference at end of sentence.
                    ) (?=\r\n|\s)
                    | 
                    (?=\r?\n)                                                  # Match to end of line.
                    | 
                    (
                        </td> | </li> | </h\d> | </p> | </div>                   # Match closing tags.
                    )       
                )
                | .{0,475}   # Match max length strings.";

    } // end of class Parser
}
