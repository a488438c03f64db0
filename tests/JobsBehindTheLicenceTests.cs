using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AddinExpress.IE;
using DalviLin;
using SeamlessIE.ginger;
using SeamlessIE.Properties;
using Xunit;

namespace SeamlessIE.Tests
{
    /// <summary>
    /// The licence stays refused: each test starts where the spelling callback would, with a
    /// sentence given its corrections by Sentence.SetCorrections.
    /// </summary>
    public class JobsBehindTheLicenceTests
    {
        const string Page = "<textarea id='comment'>Fine here. I am hapy to tset it.</textarea>" +
                            "<input type='text' id='subject' value='The hapy news'/>";
        /// <summary>
        /// Within this sentence "hapy" spans offsets 5 to 8 and "tset" spans 13 to 16, the
        /// inclusive ends the reports below show.
        /// </summary>
        const string Sentence = "I am hapy to tset it.";

        /// <summary>
        /// Reports are strings that begin with the method name and an opening parenthesis; the
        /// matches are copied under the list's own lock, so the result stays usable once the lock
        /// is released.
        /// </summary>
        static List<string> Reports(string name)
        {
            lock (GTrackingManager.Reports)
                return GTrackingManager.Reports.Where(report => report.StartsWith(name + "(")).ToList();
        }

        /// <summary>
        /// A correction the service stand-in never makes: a grammar one, or one that can't be
        /// added to the dictionary.
        /// </summary>
        static TextCorrection Made(int from, int to, string mistake, string suggestion, CorrectionType type, bool can_add)
        {
            // From and to are inclusive sentence offsets: "Qwzy" in "We met Qwzy today." is 7 to
            // 10, and the comma in "Red,blue." is 3 to 3. The one word info spans the same range
            // and carries the can_add flag that decides whether the menu offers Add to dictionary.
            ginger.Correction correction = new ginger.Correction();
            correction.MistakeTextFromIndex = from;
            correction.MistakeTextToIndex = to;
            correction.MistakeText = mistake;
            correction.CorrectionType = type;
            correction.Suggestions = new[] { new Suggestion { Text = suggestion } };
            correction.MistakeWordInfos = new[] { new MistakeWordInfo { CanAddToPersonalDictionary = can_add, FromIndex = from, ToIndex = to } };
            return new TextCorrection { OriginalText = mistake, Corrections = new[] { correction } };
        }

        [Fact]
        public void CorrectionsAreUnderlinedOverTheMistakenCharacters()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Page))
                {
                    host.Scan();
                    host.Correct("comment", Sentence);

                    IList<InternetExplorer.HighlightSegment> highlights = host.Field("comment").Highlights;
                    Assert.Equal(new[] { "hapy", "tset" }, highlights.Select(h => h.Text));
                    // 16 is the field offset: the 11 characters before the sentence plus hapy's 5
                    // within it.
                    Assert.Equal(16, highlights[0].Start);
                    InternetExplorer.RenderStyle style = highlights[0].Style;
                    // Text and background stay transparent so that only the dashed underline
                    // changes what the reader sees.
                    Assert.Equal("transparent", style.textColor);
                    Assert.Equal("transparent", style.textBackgroundColor);
                    Assert.Equal("underline", style.textDecoration);
                    Assert.Equal("thick-dash", style.textUnderlineStyle);
                    Assert.Equal("#82c42a", style.textDecorationColor);
                }
            });
        }

        [Fact]
        public void ContextMenuOnACorrectionListsItsItems()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Page))
                {
                    host.Scan();
                    // The first correction's Info supplies the suggestions the menu is expected to
                    // show.
                    ginger.Correction hapy = host.Correct("comment", Sentence).Corrections[0].Info;
                    // Counted now because reports from earlier tests are still in the shared list.
                    int opened = Reports("ReportContextMenuOpened").Count;

                    bool cancelBubble;
                    // Offset 17 lies inside "hapy", which covers field offsets 16 to 19.
                    List<ADXIEContextMenuItem> menu = host.RightClick("comment", 17, out cancelBubble);
                    // cancelBubble is set when the click lands on a correction; a click on clean
                    // text leaves it false.
                    Assert.True(cancelBubble);
                    string[] suggestions = hapy.Suggestions.Take(Settings.Default.MaxSuggestions).Select(s => s.Text).ToArray();
                    string header = ((ADXIEContextMenuCommandItem)Host.Private(host.Module, "ContextMenuHeader")).Caption;
                    // Expected order: the header, at most MaxSuggestions suggestions, Ignore
                    // correction, Add to dictionary, Buy Now, then a separator.
                    Assert.Equal(new[] { header }.Concat(suggestions).Concat(new[] { "Ignore correction", "Add to dictionary", "Buy Now", "----" }),
                        Host.Captions(menu));
                    // A second right-click builds the same list, so items do not pile up across
                    // menus.
                    Assert.Equal(Host.Captions(menu), Host.Captions(host.RightClick("comment", 17)));
                    // Each of the two right-clicks adds exactly one report.
                    Assert.Equal(opened + 2, Reports("ReportContextMenuOpened").Count);
                    // The report carries the mistake, its sentence, the inclusive sentence offsets
                    // 5 and 8, and the correction type.
                    Assert.Equal("ReportContextMenuOpened(SeamlessIE, hapy, " + Sentence + ", 5, 8, Spelling)", Reports("ReportContextMenuOpened").Last());

                    // The setting is read each time a menu is built; Reload then restores the
                    // saved settings so later tests see the defaults.
                    Settings.Default.MaxSuggestions = 2;
                    Assert.Equal(new[] { header }.Concat(suggestions.Take(2)), Host.Captions(host.RightClick("comment", 17)).Take(3));
                    Settings.Default.Reload();

                    // With the document's Select flag set, the menu gets no items even over a
                    // correction.
                    host.Browser.Document.Select(true);
                    Assert.Empty(host.RightClick("comment", 17));
                    host.Browser.Document.Select(false);
                    host.RightClick("comment", 17);
                    // ShowContextMenu without a right-click now runs on the subject field, which
                    // has no corrections, so nothing is added.
                    host.Browser.Document.Focus(host.Field("subject"));
                    Assert.Empty(host.Module.ShowContextMenu());
                }
            });
        }

        [Fact]
        public void ApplyingASuggestionReplacesTheMistakeAndShiftsLaterCorrections()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Page + "<input type='text' id='list' value='Red,blue.'/>"))
                {
                    host.Scan();
                    Sentence sentence = host.Correct("comment", Sentence);
                    // The second correction is kept so the test can check that its offsets follow
                    // the edit made before it.
                    Correction tset = sentence.Corrections[1];

                    // Click picks the first item whose caption starts with "happy".
                    host.Click(host.RightClick("comment", 17), "happy");

                    Assert.Equal("Fine here. I am happy to tset it.", host.Field("comment").Text);
                    // "happy" is one character longer than "hapy", so tset moves from 13..16 to
                    // 14..17.
                    Assert.Equal(14, tset.Info.MistakeTextFromIndex);
                    Assert.Equal(17, tset.Info.MistakeTextToIndex);
                    Assert.Equal(new[] { "tset" }, host.Field("comment").Highlights.Select(h => h.Text));
                    Assert.StartsWith("ReportSelectSuggestion2(SeamlessIE, hapy, ", Reports("ReportSelectSuggestion2").Last());
                    // The report keeps the mistake's original offsets 5 and 8, not shifted ones.
                    Assert.Contains(", happy, " + Sentence + ", 5, 8, ", Reports("ReportSelectSuggestion2").Last());

                    // A correction whose one suggestion is a comma followed by a space, placed on
                    // the comma at offset 3.
                    host.Correct("list", "Red,blue.", Made(3, 3, ",", ", ", (CorrectionType)2, false));
                    List<ADXIEContextMenuItem> menu = host.RightClick("list", 3);
                    // The item's caption is the suggestion followed by the AddSpace setting, while
                    // applying it inserts the suggestion alone, as the next assertion shows.
                    Assert.Equal(", " + Settings.Default.AddSpace, menu[1].Text);
                    host.Click(menu, ",");
                    Assert.Equal("Red, blue.", host.Field("list").Text);
                }
            });
        }

        [Fact]
        public void IgnoringDropsAGrammarCorrectionAloneAndASpellingOneInEveryField()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Page + "<input type='text' id='other' value='So hapy.'/>"))
                {
                    host.Scan();
                    host.Correct("comment", Sentence);
                    host.Correct("other", "So hapy.");
                    // Made gives the subject a correction of a type other than Spelling over
                    // "The", offsets 0 to 2, standing in for a grammar correction.
                    host.Correct("subject", "The hapy news", Made(0, 2, "The", "A", (CorrectionType)2, false));
                    int ignored = Reports("ReportIgnoreCorrection2").Count;

                    // Ignoring that correction clears only the subject; the comment's spelling
                    // corrections stay.
                    host.Click(host.RightClick("subject", 1), "Ignore correction");
                    Assert.Empty(host.Field("subject").Highlights);
                    Assert.Equal(new[] { "hapy", "tset" }, host.Field("comment").Highlights.Select(h => h.Text));

                    // Ignoring a spelling correction drops the same mistake from every field: the
                    // "other" field loses its "hapy" as well.
                    host.Click(host.RightClick("comment", 17), "Ignore correction");
                    Assert.Equal(new[] { "tset" }, host.Field("comment").Highlights.Select(h => h.Text));
                    Assert.Empty(host.Field("other").Highlights);
                    // One report per Ignore click, two in all.
                    Assert.Equal(ignored + 2, Reports("ReportIgnoreCorrection2").Count);
                    Assert.Equal("ReportIgnoreCorrection2(SeamlessIE, hapy, " + Sentence + ", 5, 8, Spelling)", Reports("ReportIgnoreCorrection2").Last());
                }
            });
        }

        [Fact]
        public void AddingToTheDictionaryIsAcceptedEverywhereAndRefusedForOtherCorrections()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host("<textarea id='comment'>We met Qwzx today.</textarea><input type='text' id='subject' value='Qwzx and I'/>"))
                {
                    host.Scan();
                    host.Correct("comment", "We met Qwzx today.");
                    host.Correct("subject", "Qwzx and I");

                    // Offset 8 lies inside "Qwzx", which spans field offsets 7 to 10.
                    host.Click(host.RightClick("comment", 8), "Add to dictionary");

                    Assert.Empty(host.Field("comment").Highlights);
                    Assert.Empty(host.Field("subject").Highlights);
                    // The cached corrections for the sentence are dropped, so it cannot come back
                    // underlined from the cache.
                    Assert.Null(CorrectionsCache.GetValue("We met Qwzx today."));
                    Assert.Equal("ReportAddToDictionary2(SeamlessIE, Qwzx, We met Qwzx today., 7, 10)", Reports("ReportAddToDictionary2").Last());
                    Assert.Equal(new[] { "Zzkvv" }, Host.Check(host.Module, "Qwzx met Zzkvv.").Corrections.Select(c => c.MistakeText));
                }
                using (Host host = new Host("<textarea id='comment'>We met Qwzy today.</textarea>"))
                {
                    host.Scan();
                    // can_add is false here, so the word may not be added.
                    host.Correct("comment", "We met Qwzy today.", Made(7, 10, "Qwzy", "Quay", CorrectionType.Spelling, false));
                    int added = Reports("ReportAddToDictionary2").Count;

                    Assert.DoesNotContain("Add to dictionary", Host.Captions(host.RightClick("comment", 8)));
                    EditablesManager manager = (EditablesManager)Host.Private(host.Module, "editables");
                    // Calling AddToDictionary directly at the caret is refused too: no report is
                    // written and the underline stays.
                    manager.AddToDictionary(manager.GetCaretPointer());

                    Assert.Equal(added, Reports("ReportAddToDictionary2").Count);
                    Assert.Single(host.Field("comment").Highlights);
                }
            });
        }

        [Fact]
        public void HeaderAndBuyNowNavigate()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Page))
                {
                    host.Scan();
                    host.Correct("comment", Sentence);

                    // The first item is the header; clicking it opens the contact address, and Buy
                    // Now opens the buy page, in that order.
                    host.Module.ClickItem(host.RightClick("comment", 17)[0]);
                    host.Click(host.RightClick("comment", 17), "Buy Now");

                    Assert.Equal(new[] { Settings.Default.ContactURL, "http://localhost/buy" }, host.Browser.Navigations);
                }
            });
        }

        [Fact]
        public void MailSignatureIsInsertedOnceBeforeTheQuoteAndItsRemovalReportedOnce()
        {
            Gui.Run(() =>
            {
                string frame = "<body id='message' contenteditable='true' class='editable LW-avf'>I am hapy.<div class='gmail_quote'>Old text</div></body>";
                // On the mail address the frame's body is kept by the signature-aware field type.
                using (Host host = new Host("<iframe id='compose' src='frame.xhtml'></iframe>", "https://mail.google.com/mail/u/0/", frame))
                {
                    host.Scan();
                    host.Correct("message", "I am hapy.");
                    int signatures = Reports("ReportEmailWithSignature").Count;

                    // Applying a suggestion is what inserts the signature into the message.
                    host.Click(host.RightClick("message", 6), "happy");

                    string html = host.Field("message").innerHTML;
                    Assert.StartsWith("I am happy.", host.Field("message").Text);
                    // The signature div must come before the quoted text, not after it.
                    Assert.True(html.IndexOf("<div id=\"signature\">") < html.IndexOf("gmail_quote"));
                    Assert.StartsWith("ReportEmailWithSignature(SeamlessIE, Added, local-signature-1, ", Reports("ReportEmailWithSignature").Last());

                    // The signature is removed and text is typed after it; each pump lets the
                    // module's timers and messages run before the next step.
                    host.Browser.Document.FindElement("signature").Remove();
                    Gui.Pump(100);
                    host.Type("message", " Bye.");
                    Gui.Pump(100);

                    List<string> reports = Reports("ReportEmailWithSignature").Skip(signatures).ToList();
                    // Exactly two new reports, one Added and one Removed: typing after the removal
                    // neither inserts the signature again nor reports the removal twice.
                    Assert.Equal(2, reports.Count);
                    Assert.StartsWith("ReportEmailWithSignature(SeamlessIE, Removed, local-signature-1, ", reports[1]);
                }
            });
        }

        [Fact]
        public void OwnerDrawnMenuPaintsTheHeaderImagesAndTheItems()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Page))
                {
                    host.Scan();
                    host.Correct("comment", Sentence);
                    List<ADXIEContextMenuItem> menu = host.RightClick("comment", 17);

                    // The header item's height is the header image's height plus the bottom margin
                    // setting.
                    Assert.Equal(Images.green_header.Height + Settings.Default.MenuHeaderBottomMargin, host.Module.MeasureItem(menu[0]).Height);
                    using (Bitmap bitmap = new Bitmap(200, 60))
                    {
                        using (Graphics graphics = Graphics.FromImage(bitmap))
                        {
                            // A black fill lets the test tell painted pixels from untouched ones.
                            graphics.Clear(Color.Black);
                            // The header is drawn in rows 0 to 27 and the first suggestion in rows
                            // 30 to 59.
                            host.Module.DrawItem(menu[0], graphics, new Rectangle(0, 0, 200, 28), false);
                            host.Module.DrawItem(menu[1], graphics, new Rectangle(0, 30, 200, 30), false);
                        }
                        // The header's left, middle and right sample pixels match the logo, the
                        // strip and the envelope images.
                        Assert.Equal(Images.green_header_logo.GetPixel(0, 0), bitmap.GetPixel(2, 2));
                        Assert.Equal(Images.green_header.GetPixel(0, 0), bitmap.GetPixel(100, 2));
                        Assert.Equal(Images.green_header_envelope.GetPixel(0, 0), bitmap.GetPixel(190, 2));
                        // Row 27 lies inside the header's rectangle yet is left black.
                        Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(100, 27).ToArgb());
                        // Collects the distinct colours of a 150 by 26 pixel area inside the
                        // suggestion item.
                        List<int> item = Enumerable.Range(20, 150).SelectMany(x => Enumerable.Range(32, 26).Select(y => bitmap.GetPixel(x, y).ToArgb())).Distinct().ToList();
                        Assert.Contains(SystemColors.Menu.ToArgb(), item);
                        Assert.Contains(SystemColors.MenuText.ToArgb(), item);
                    }
                }
            });
        }
    }
}
