using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AddinExpress.IE;
using InternetExplorer;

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
