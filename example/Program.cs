// The start: plays Internet Explorer's part for the add-in. It loads a page into the browser
// stand-in, connects IEModule through the Add-in Express stand-in, raises BeforeNavigate2 and
// DocumentComplete, runs the message loop and passes on the user's actions, read one a line from
// standard input.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.IE;
using InternetExplorer;
using SeamlessIE;
using SeamlessIE.myhtml;

namespace SeamlessIE.Host
{
    /// <summary>
    /// All commands run on the thread that called Main, because the reader thread hands each one
    /// over with Invoke, so these fields are only read and written there once Main has set them.
    /// </summary>
    static class Program
    {
        static Browser browser;
        static IEModule module;
        /// <summary>
        /// Filled by the "menu" command; "click" and "draw" use whatever the last "menu" left here.
        /// Before that, "click" fails in First and "draw" writes a 1 by 1 image of 0 items.
        /// </summary>
        static List<ADXIEContextMenuItem> menu = new List<ADXIEContextMenuItem>();

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SeamlessIE.Host.exe <page.xhtml> [url]");
                // Exit code 2 means the page argument was missing; a normal quit returns 0.
                return 2;
            }
            browser = new Browser(args[0], args.Length > 1 ? args[1] : null);
            string url = browser.Document.url;
            module = new IEModule();
            // Called on the main thread, so that thread becomes the module's GUI thread; 11 is
            // passed as the browser version.
            module.Connect(browser, 11);
            // Both navigation events get the document's own url and are raised before the message
            // loop starts, so the module's handlers see the page before any command.
            module.RaiseBeforeNavigate2(url);
            module.RaiseDocumentComplete(url);

            Control gui = new Control();
            // Reading Handle creates the window handle on this thread; Invoke from the reader
            // thread needs it and then runs each action on this thread.
            IntPtr handle = gui.Handle;
            Thread reader = new Thread(() =>
            {
                string line;
                // Reading ends at end of input or at a line that is "quit" after trimming.
                while ((line = Console.In.ReadLine()) != null && line.Trim() != "quit")
                {
                    // Splits off only the command: "type name hello world" gives "type" and "name
                    // hello world"; Execute then splits the rest into the field id "name" and the
                    // text "hello world".
                    string[] words = line.Trim().Split(new[] { ' ' }, 2);
                    // Sleeping here, not on the GUI thread, keeps the message loop running, so
                    // work sent to it meanwhile gets done.
                    if (words[0] == "wait")
                        Thread.Sleep(int.Parse(words[1]));
                    else if (words[0] != "")
                        gui.Invoke(new Action(() => Execute(words[0], words.Length > 1 ? words[1] : "")));
                }
                // ExitThread ends Application.Run, after which Main returns 0.
                gui.Invoke(new Action(() =>
                {
                    Console.WriteLine("> quit");
                    module.Disconnect();
                    Application.ExitThread();
                }));
            });
            // A background thread does not keep the process alive once Main has returned.
            reader.IsBackground = true;
            reader.Start();
            Application.Run();
            return 0;
        }

        static void Execute(string command, string argument)
        {
            Console.WriteLine("> {0} {1}", command, argument);
            // A command that throws prints "failed:" with the message, and the next line is still
            // read.
            try
            {
                string[] words = argument.Split(new[] { ' ' }, 2);
                switch (command)
                {
                    case "type":
                        Caret(words[0], -1);
                        browser.Document.Type(words.Length > 1 ? words[1] : "");
                        break;
                    case "caret":
                        Caret(words[0], int.Parse(words[1]));
                        break;
                    case "select":
                        browser.Document.Select(true);
                        break;
                    case "menu":
                        Menu();
                        break;
                    case "click":
                        // The whole argument has to equal an item's text; separators have empty
                        // text, and a caption that matches nothing makes First throw.
                        module.ClickItem(menu.First(item => item.Text == argument));
                        break;
                    case "draw":
                        Draw(argument);
                        break;
                    case "keys":
                        Console.WriteLine("shortcut handled: {0}", module.PressShortcut(argument));
                        break;
                    case "show":
                        Show(browser.Document);
                        break;
                    default:
                        Console.WriteLine("unknown command: {0}", command);
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("failed: {0}", e.Message);
            }
        }

        // Focuses the field and puts the caret at the offset (-1: at the end of its text).
        static void Caret(string id, int offset)
        {
            FieldElement field = browser.Document.FindField(id);
            browser.Document.Select(false);
            browser.Document.Focus(field);
            // A negative offset puts the caret after the last character: for the text "abc" it
            // goes to 3.
            browser.Document.SetCaret(field, offset < 0 ? field.Text.Length : offset);
        }

        // A right-click at the caret: the focused field's oncontextmenu, then the module's menu.
        static void Menu()
        {
            // Null when no field has focus; only the module's menu is shown then.
            FieldElement field = Fields(browser.Document).FirstOrDefault(f => f.Document.activeElement == f);
            if (field != null)
                Console.WriteLine("oncontextmenu: cancelBubble={0}", field.FireEvent("oncontextmenu").cancelBubble);
            // Replaces the list that "click" and "draw" use.
            menu = module.ShowContextMenu();
            Console.WriteLine("menu: {0} items", menu.Count);
            foreach (ADXIEContextMenuItem item in menu)
                Console.WriteLine("  {0}", item is ADXIEContextMenuSeparatorItem ? "----" : item.Text);
        }

        static void Draw(string path)
        {
            // Items are stacked top to bottom: the image is as wide as the widest item and as tall
            // as all of them together, so heights 20 and 8 give a height of 28, and the second
            // item is drawn from top 20.
            List<Size> sizes = menu.Select(item => module.MeasureItem(item)).ToList();
            using (Bitmap bitmap = new Bitmap(Math.Max(1, sizes.Max(s => (int?)s.Width) ?? 1), Math.Max(1, sizes.Sum(s => s.Height))))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    int top = 0;
                    for (int i = 0; i < menu.Count; i++)
                    {
                        // Items are drawn unselected, each as wide as the whole image.
                        module.DrawItem(menu[i], graphics, new Rectangle(0, top, bitmap.Width, sizes[i].Height), false);
                        top += sizes[i].Height;
                    }
                }
                bitmap.Save(path, ImageFormat.Png);
            }
            Console.WriteLine("drew {0} items to {1}", menu.Count, path);
        }

        // Each field's text, with its underlined ranges in [brackets].
        static void Show(IHTMLDocument2 document)
        {
            foreach (FieldElement field in Fields(document))
            {
                StringBuilder text = new StringBuilder(field.Text);
                // Inserting from the highest Start leaves earlier offsets valid, and inserting End
                // before Start keeps Start valid: "teh cat" with Start 0 and End 3 gives "[teh]
                // cat".
                foreach (HighlightSegment segment in field.Highlights.OrderByDescending(s => s.Start))
                {
                    text.Insert(segment.End, "]");
                    text.Insert(segment.Start, "[");
                }
                // Newlines are printed as \n so each field stays on one output line.
                Console.WriteLine("{0} {1}: {2}", field.tagName.ToLower(), field.id, text.ToString().Replace("\n", "\\n"));
            }
        }

        // The inputs, textareas and editable bodies of the document and of its frames' documents.
        static IEnumerable<FieldElement> Fields(IHTMLDocument2 document)
        {
            IHTMLDocument3 document3 = (IHTMLDocument3)document;
            foreach (string tag in new[] { "input", "textarea", "body" })
                foreach (object element in document3.getElementsByTagName(tag))
                    if (element is FieldElement && (tag != "body" || ((IHTMLElement3)element).isContentEditable))
                        yield return (FieldElement)element;
            // Fields of frame documents follow the fields of the document itself, in frame order,
            // recursively for nested frames.
            foreach (object frame in document3.getElementsByTagName("iframe"))
            {
                IHTMLWindow2 window = ((IHTMLFrameBase2)frame).contentWindow;
                if (window != null)
                    foreach (FieldElement field in Fields(window.document))
                        yield return field;
            }
        }
    }
}
