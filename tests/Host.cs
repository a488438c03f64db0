using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AddinExpress.IE;
using InternetExplorer;
using NLog;
using NLog.Targets;
using SeamlessIE.ginger;

namespace SeamlessIE.Tests
{
    /// <summary>
    /// Plays the browser's part as the example host does: a page in the browser stand-in and an
    /// IEModule connected to it. Use on the Gui thread.
    /// </summary>
    class Host : IDisposable
    {
        public readonly Browser Browser;
        public readonly IEModule Module = new IEModule();

        public Host(string body, string url = "http://localhost/page", string frame = "<body></body>")
        {
            string dir = Path.Combine(Path.GetTempPath(), "seamlessie-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "page.xhtml"), Page("<body>" + body + "</body>"));
            File.WriteAllText(Path.Combine(dir, "frame.xhtml"), Page(frame));
            Browser = new Browser(Path.Combine(dir, "page.xhtml"), url);
            Module.Connect(Browser, 11);
            Module.RaiseBeforeNavigate2(url);
            Module.RaiseDocumentComplete(url);
        }

        static string Page(string body)
        {
            return "<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>t</title></head>" + body + "</html>";
        }

        /// <summary>
        /// Lets the module's scan timer run once, as after a page load.
        /// </summary>
        public void Scan()
        {
            Module.RaiseDocumentComplete(Browser.Document.url);
            Gui.Pump(1200);
        }

        public FieldElement Field(string id)
        {
            return Browser.Document.FindField(id);
        }

        /// <summary>
        /// Focuses the field and puts the caret at offset, as a click there does.
        /// </summary>
        public void Caret(string id, int offset)
        {
            Browser.Document.Focus(Field(id));
            Browser.Document.SetCaret(Field(id), offset);
        }

        public void Type(string id, string text)
        {
            Caret(id, Field(id).Text.Length);
            Browser.Document.Type(text);
        }

        /// <summary>
        /// The corrections the service stand-in computes for a sentence, through ServicesProxy
        /// and Speller as the add-in joins them.
        /// </summary>
        public static TextCorrection Check(IEModule module, string sentence)
        {
            TextCorrection answer = null;
            module.Services.CreateInstances();
            module.Speller.SpellCheck(sentence, false, correction => answer = correction);
            Gui.WaitFor(() => answer != null);
            return answer;
        }

        /// <summary>
        /// Gives the field's sentence its corrections, as the spelling callback does once the
        /// licence check has passed; by default those the service stand-in computes.
        /// </summary>
        public Sentence Correct(string id, string sentence, TextCorrection correction = null)
        {
            EditableBase editable = Editable(id);
            Sentence target = Sentences(editable).Single(s => s.NormalText == sentence);
            target.SetCorrections(editable.CreateTextRange(), correction ?? Check(Module, sentence));
            return target;
        }

        /// <summary>
        /// A right-click at offset in the field: its oncontextmenu event, then the module's menu.
        /// </summary>
        public List<ADXIEContextMenuItem> RightClick(string id, int offset, out bool cancelBubble)
        {
            Caret(id, offset);
            cancelBubble = Field(id).FireEvent("oncontextmenu").cancelBubble;
            return Module.ShowContextMenu();
        }

        public List<ADXIEContextMenuItem> RightClick(string id, int offset)
        {
            bool cancelBubble;
            return RightClick(id, offset, out cancelBubble);
        }

        public static string[] Captions(List<ADXIEContextMenuItem> menu)
        {
            return menu.Select(item => item is ADXIEContextMenuSeparatorItem ? "----" : item.Text).ToArray();
        }

        public void Click(List<ADXIEContextMenuItem> menu, string caption)
        {
            Module.ClickItem(menu.First(item => item.Text.StartsWith(caption)));
        }

        /// <summary>
        /// The fields the module is keeping, read from its private state.
        /// </summary>
        public List<EditableBase> Editables
        {
            get
            {
                object manager = Private(Module, "editables");
                return manager == null ? new List<EditableBase>() : (List<EditableBase>)Private(manager, "editables");
            }
        }

        public EditableBase Editable(string id)
        {
            return Editables.Find(editable => editable.ToString().Contains("element.id=" + id + ">"));
        }

        public static List<Sentence> Sentences(EditableBase editable)
        {
            return (List<Sentence>)Private(editable, "sents");
        }

        /// <summary>
        /// Runs the action and returns what the logger wrote meanwhile, in the layout given.
        /// </summary>
        public static IList<string> Logged(string logger, string layout, Action action)
        {
            MemoryTarget memory = new MemoryTarget { Name = "captured_" + logger, Layout = layout };
            LogManager.Configuration.AddRuleForAllLevels(memory, logger);
            LogManager.ReconfigExistingLoggers();
            try
            {
                action();
            }
            finally
            {
                LogManager.Configuration.RemoveTarget(memory.Name);
            }
            return memory.Logs;
        }

        public static object Private(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
                if (info != null)
                    return info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public void Dispose()
        {
            Module.Disconnect();
        }
    }
}
