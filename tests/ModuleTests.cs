/*
 * Runs the module end to end through the Host and Gui helpers: which fields a scan keeps on
 * ordinary, search and mail pages, the purchase tag on the service's domain, registration as a
 * browser helper object, resplitting on typing, nothing checked while the licence is refused, the
 * settings shortcut, and how listener messages, a disabled product and disconnecting take fields
 * down. Private state is read by reflection, the field list through Host and the static listener
 * window here, whose WndProc is called directly to deliver messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using SeamlessIE.Properties;
using Xunit;

namespace SeamlessIE.Tests
{
    public class ModuleTests
    {
        /// <summary>
        /// Only subject, comment and an editable frame body survive a scan; each other field has
        /// one trait that gets it skipped: disabled, hidden, inside display none, read-only,
        /// spellcheck off, the given title, or checkbox type.
        /// </summary>
        const string Fields =
            "<p><input type='text' id='subject' value='Weekly report'/></p>" +
            "<textarea id='comment'>The meeting went well. We agreed on the plan.</textarea>" +
            "<iframe id='editor' src='frame.xhtml'></iframe>" +
            "<input type='text' id='disabled' disabled='disabled' value='x'/>" +
            "<input type='text' id='hidden' style='visibility: hidden' value='x'/>" +
            "<div style='display: none'><input type='text' id='inside_none' value='x'/></div>" +
            "<input type='text' id='readonly' readonly='true' value='x'/>" +
            "<textarea id='code' spellcheck='false'>x</textarea>" +
            "<input type='text' id='search' title='Search, add, or invite' value='x'/>" +
            "<input type='checkbox' id='box'/>";
        /// <summary>
        /// A contenteditable body in the frame: it is kept as an EditableBody on ordinary pages and
        /// as an EditableBodySignatureManager on the mail address.
        /// </summary>
        const string Frame = "<body id='message' contenteditable='true' class='editable LW-avf'>Dear Ann, thanks.</body>";

        static string[] Ids(Host host)
        {
            // ToString has the form "<Editable: element.tagName=..., element.id=...>", which
            // Host.Editable also matches on.
            return host.Editables.Select(editable => editable.ToString()).ToArray();
        }

        [Fact]
        public void ScanFindsTheInteractiveFieldsAndSkipsTheOthers()
        {
            Gui.Run(() =>
            {
                const string read_only_and_untyped = "<input type='text' id='ro' readonly='readonly' value='Read only'/><input id='untyped' value='No type here'/>";
                using (Host host = new Host(Fields + read_only_and_untyped, "http://localhost/page", Frame))
                {
                    host.Scan();
                    // The list runs inputs, then textareas, then the frame's body, not document
                    // order: "untyped" comes after all of Fields yet precedes "comment". An input
                    // with no type attribute is kept.
                    Assert.Equal(new[] {
                        "<Editable: element.tagName=INPUT, element.id=subject>",
                        "<Editable: element.tagName=INPUT, element.id=untyped>",
                        "<Editable: element.tagName=TEXTAREA, element.id=comment>",
                        "<Editable: element.tagName=BODY, element.id=message>" }, Ids(host));
                    Assert.IsType<EditableBody>(host.Editable("message"));
                }
                using (Host host = new Host(Fields, "http://www.google.com/search?q=x", Frame))
                {
                    // On the search address no field is kept at all.
                    host.Scan();
                    Assert.Empty(host.Editables);
                }
                using (Host host = new Host(Fields, "https://mail.google.com/mail/u/0/", Frame))
                {
                    host.Scan();
                    Assert.IsType<EditableBodySignatureManager>(host.Editable("message"));
                }
            });
        }

        [Fact]
        public void PurchaseThankYouTagOnTheServiceDomainRefreshesTheLicence()
        {
            // Logged wraps the whole Gui.Run, so lines written to the Main logger during the scan
            // are captured.
            IList<string> main_log = Host.Logged("Main", "${message}", () => Gui.Run(() =>
            {
                using (Host host = new Host("<p id='" + Settings.Default.PurchaseTag + "'>Thank you</p>", "http://" + Settings.Default.GingerDomain + "/thanks"))
                {
                    host.Scan();
                }
            }));
            Assert.Contains("Found purchase thank-you tag in page.", main_log);
            // SkipWhile makes the check order-aware: the refresh must come at or after the tag
            // line.
            Assert.Contains("Refresh License Status.", main_log.SkipWhile(line => line != "Found purchase thank-you tag in page."));
        }

        [Fact]
        public void RegistrationHandsTheModuleToTheHostAsABrowserHelperObject()
        {
            // The key lives under the local machine hive, so registering creates it and
            // unregistering must delete it.
            string key = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\{0877C1FC-19C6-4FE2-8E3D-699D8EDB2964}";
            IEModule.RegisterIEModule(typeof(IEModule));
            using (RegistryKey registered = Registry.LocalMachine.OpenSubKey(key))
                Assert.NotNull(registered);
            IEModule.UnregisterIEModule(typeof(IEModule));
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
        }

        [Fact]
        public void TypingResplitsOnlyTheChangedSentence()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Fields))
                {
                    host.Scan();
                    List<Sentence> before = Host.Sentences(host.Editable("comment"));
                    // The whitespace between sentences is kept as a sentence of its own.
                    Assert.Equal(new[] { "The meeting went well.", " ", "We agreed on the plan." }, before.Select(s => s.NormalText));

                    host.Type("comment", " Then we left");
                    // The pump lets the module handle the typing before the sentences are read.
                    Gui.Pump(100);

                    List<Sentence> after = Host.Sentences(host.Editable("comment"));
                    Assert.Equal(new[] { "The meeting went well.", " ", "We agreed on the plan.", " ", "Then we left" },
                        after.Select(s => s.NormalText));
                    // Same shows the unchanged first sentence object was kept, not rebuilt.
                    Assert.Same(before[0], after[0]);

                    // Stepping over whitespace that runs to the end of the field stops there.
                    host.Type("comment", "  ");
                    myhtml.IHTMLTxtRange tail = host.Editable("comment").CreateTextRange();
                    // Moving the start to two characters before the end, then collapsing to the
                    // start, leaves an empty range just before the trailing spaces.
                    tail.moveStart("character", tail.text.Length - 2);
                    tail.collapse(true);
                    // Run on a task with a five-second wait, so a step that never returns fails
                    // the test instead of hanging it; 2 spaces are stepped over.
                    Assert.True(Task.Run(() => Assert.Equal(2, Utils.StepOverWhitespaces(tail))).Wait(5000));
                    // The range now covers exactly the two trailing spaces.
                    Assert.Equal("  ", tail.text);
                }
            });
        }

        [Fact]
        public void WithTheLicenceRefusedNothingIsCheckedOrUnderlined()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host("<textarea id='comment'>Thsi has a mistake.</textarea>"))
                {
                    host.Scan();
                    host.Type("comment", " Anothr one.");
                    // Half a second lets any check the typing might start run before the cache and
                    // highlights are inspected.
                    Gui.Pump(500);

                    Assert.False(host.Module.Services.IsLicenseGood());
                    Assert.Null(CorrectionsCache.GetValue("Thsi has a mistake."));
                    Assert.Null(CorrectionsCache.GetValue("Anothr one."));
                    Assert.Empty(host.Field("comment").Highlights);
                }
            });
        }

        [Fact]
        public void RightClickWithoutCorrectionAddsNoItems()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Fields))
                {
                    host.Scan();
                    bool cancelBubble;
                    // Offset 5 lies in "meeting", which has no correction, so no items are added
                    // and cancelBubble stays false.
                    Assert.Empty(host.RightClick("comment", 5, out cancelBubble));
                    Assert.False(cancelBubble);
                }
            });
        }

        [Fact]
        public void CtrlShiftRReloadsTheSettings()
        {
            Gui.Run(() =>
            {
                using (Host host = new Host(Fields))
                {
                    // The shortcut reloads the saved settings, bringing MaxSuggestions back from 1
                    // to its saved value, 8.
                    Settings.Default.MaxSuggestions = 1;
                    Assert.True(host.Module.PressShortcut("Ctrl+Shift+R"));
                    Assert.Equal(8, Settings.Default.MaxSuggestions);
                }
            });
        }

        static NativeWindow Listener()
        {
            // The listener is a static field, so it is read with a null target and is shared by
            // every module in the process.
            return (NativeWindow)typeof(IEModule).GetField("g_oWinListener", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        static void WindowMessage(int message)
        {
            // Calls the protected WndProc by reflection with zero parameters, delivering the
            // message at once instead of posting it.
            NativeWindow listener = Listener();
            typeof(NativeWindow).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(listener, new object[] { Message.Create(listener.Handle, message, IntPtr.Zero, IntPtr.Zero) });
        }

        [Fact]
        public void TransactionOrDisabledProductTearsTheFieldsDownUntilItEnds()
        {
            Gui.Run(() =>
            {
                // A second module connected first shares the listener window, so closing it below
                // must leave the window alone.
                Host closing = new Host(Fields);
                NativeWindow listener = Listener();
                using (Host host = new Host(Fields))
                {
                    host.Scan();
                    EditableBase comment = host.Editable("comment");
                    // Two fields: subject and comment, since the default frame has no editable
                    // body.
                    Assert.Equal(2, host.Editables.Count);
                    // Another tab in the process closing leaves the shared listener window alone.
                    Assert.Empty(Host.Logged("Crash", "${message}", closing.Dispose));

                    // After this message a scan keeps nothing and the old field object is no
                    // longer valid; after the next message a scan keeps both fields again.
                    WindowMessage(0x80FA);
                    host.Scan();
                    Assert.Empty(host.Editables);
                    Assert.False(comment.IsValid());
                    WindowMessage(0x80FB);
                    host.Scan();
                    Assert.Equal(2, host.Editables.Count);

                    // Disabling the product through the services controller takes the fields down
                    // the same way, and enabling it brings them back.
                    new DalviLin.ServicesController().DisableProduct(true);
                    host.Scan();
                    Assert.Empty(host.Editables);
                    new DalviLin.ServicesController().DisableProduct(false);
                    host.Scan();
                    Assert.Equal(2, host.Editables.Count);
                }
                // The last tab closing destroys it, and the next connect makes a new one.
                using (Host later = new Host(Fields))
                    Assert.NotSame(listener, Listener());
            });
        }

        [Fact]
        public void DisconnectCleansUpTheFields()
        {
            Gui.Run(() =>
            {
                Host host = new Host(Fields, "http://localhost/page", Frame);
                host.Scan();
                List<EditableBase> fields = host.Editables;
                // Three fields: subject, comment and the frame's body.
                Assert.Equal(3, fields.Count);

                host.Dispose();

                // Disconnecting invalidates every field kept before it and leaves the services
                // proxy uninitialized.
                Assert.All(fields, field => Assert.False(field.IsValid()));
                Assert.False(host.Module.Services.IsProxyInitialized());

                // A tab closed while a transaction holds its fields down still releases the services.
                Host busy = new Host(Fields);
                busy.Scan();
                // Fields are taken down by the message before the tab closes; disposing must still
                // release the services proxy.
                WindowMessage(0x80FA);
                busy.Scan();
                Assert.Empty(busy.Editables);
                WindowMessage(0x80FB);
                busy.Dispose();
                Assert.False(busy.Module.Services.IsProxyInitialized());
            });
        }
    }
}
