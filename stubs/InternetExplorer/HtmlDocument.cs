// Stands in for Internet Explorer's browser object and MSHTML document, which can't be had here:
// a document read from an XHTML file, with the markup, display and highlight services, and the
// calls through which a host plays the user (focus, caret, typing, selection).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SeamlessIE.myhtml;

namespace InternetExplorer
{
    public class HtmlDocument : IHTMLDocument2, IHTMLDocument3, IHTMLDocument4,
        IMarkupServices, IDisplayServices, IHighlightRenderingServices
    {
        readonly string path;
        readonly XmlDocument xml;
        readonly Dictionary<XmlElement, HtmlElement> elements = new Dictionary<XmlElement, HtmlElement>();
        // One caret for the whole browser, shared by the documents of its frames.
        readonly Caret caret;
        // The iframe element showing this document, null for the top document.
        readonly HtmlElement frame;
        HtmlElement active;
        string selection_type = "None";

        internal HtmlDocument(string path, string url, Caret caret, HtmlElement frame)
        {
            this.path = path;
            this.caret = caret;
            this.frame = frame;
            this.url = url ?? new Uri(Path.GetFullPath(path)).AbsoluteUri;
            Uri uri;
            domain = Uri.TryCreate(this.url, UriKind.Absolute, out uri) ? uri.Host : "";
            xml = Html.Load(path);
            foreach (HtmlElement textarea in Find(xml.DocumentElement, "textarea", true))
            {
                // As in HTML, a line break right after <textarea> is not part of its text.
                XmlNode first = textarea.Node.FirstChild;
                if (first != null && first.Value != null && first.Value.StartsWith("\n"))
                {
                    first.Value = first.Value.Substring(1);
                }
            }
            foreach (HtmlElement body in Find(xml.DocumentElement, "body", true))
            {
                Html.Normalize(body.Node);
                active = active ?? body;
            }
        }

        public string url { get; }

        public string domain { get; }

        // The focused element: the body until the host focuses something.
        public IHTMLElement activeElement => active;

        public IHTMLSelectionObject selection => new SelectionObject(selection_type);

        public IHTMLElementCollection getElementsByTagName(string v)
        {
            return new ElementCollection(Find(xml.DocumentElement, v, true));
        }

        public IHTMLElement getElementById(string v)
        {
            return FindById(xml.DocumentElement, v);
        }

        public IHTMLRenderStyle createRenderStyle(string v)
        {
            return new RenderStyle();
        }

        // The element with this id in this document or, failing that, in the documents of its
        // frames; null if there is none.
        public HtmlElement FindElement(string id)
        {
            HtmlElement element = FindById(xml.DocumentElement, id);
            foreach (HtmlElement iframe in Find(xml.DocumentElement, "iframe", true))
            {
                HtmlDocument document = ((FrameElement)iframe).ContentDocument;
                element = element ?? document?.FindElement(id);
            }
            return element;
        }

        // The input, textarea or body with this id, in this document or its frames.
        public FieldElement FindField(string id)
        {
            return FindElement(id) as FieldElement;
        }

        // Focuses the element in its own document; the documents around that one get the
        // iframe holding it as their active element.
        public void Focus(HtmlElement element)
        {
            element.Document.active = element;
            for (HtmlElement iframe = element.Document.frame; iframe != null; iframe = iframe.Document.frame)
            {
                iframe.Document.active = iframe;
            }
        }

        // Places the caret in a field, at an offset of its Text.
        public void SetCaret(FieldElement field, int offset)
        {
            if (offset < 0 || offset > field.Text.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(offset));
            }
            caret.MoveTo(field, offset);
        }

        // Inserts text at the caret, as typed by the user, and leaves the caret after it.
        public void Type(string text)
        {
            if (caret.Element == null)
            {
                throw new InvalidOperationException("The caret has not been placed.");
            }
            int start = caret.Offset;
            int length = caret.Element.Edit(start, start, text);
            caret.Offset = start + length;
        }

        // Selects text (selection.type "Text") or clears the selection ("None").
        public void Select(bool selected)
        {
            selection_type = selected ? "Text" : "None";
        }

        public void CreateMarkupPointer(out IMarkupPointer ppPointer)
        {
            ppPointer = new MarkupPointer();
        }

        public void MovePointersToRange(IHTMLTxtRange pIRange, IMarkupPointer pPointerStart,
            IMarkupPointer pPointerFinish)
        {
            TextRange range = (TextRange)pIRange;
            ((Position)pPointerStart).MoveTo(range.Element, range.Start);
            ((Position)pPointerFinish).MoveTo(range.Element, range.End);
        }

        public void MoveRangeToPointers(IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish,
            IHTMLTxtRange pIRange)
        {
            Position start = (Position)pPointerStart;
            Position end = (Position)pPointerFinish;
            TextRange range = (TextRange)pIRange;
            if (start.Element != range.Element || end.Element != range.Element)
            {
                throw new ArgumentException("The pointers are not in the range's element.");
            }
            range.Set(Math.Min(start.Offset, end.Offset), Math.Max(start.Offset, end.Offset));
        }

        public void CreateDisplayPointer(out IDisplayPointer ppDispPointer)
        {
            ppDispPointer = new DisplayPointer();
        }

        public void GetCaret(out IHTMLCaret ppCaret)
        {
            ppCaret = caret;
        }

        public void AddSegment(IDisplayPointer pDispPointerStart, IDisplayPointer pDispPointerEnd,
            IHTMLRenderStyle pIRenderStyle, out IHighlightSegment ppISegment)
        {
            Position start = (Position)pDispPointerStart;
            Position end = (Position)pDispPointerEnd;
            if (start.Element == null || start.Element != end.Element)
            {
                throw new ArgumentException("The display pointers are not in one field.");
            }
            HighlightSegment segment = new HighlightSegment(start, end, (RenderStyle)pIRenderStyle);
            start.Element.AddHighlight(segment);
            ppISegment = segment;
        }

        public void RemoveSegment(IHighlightSegment pISegment)
        {
            HighlightSegment segment = (HighlightSegment)pISegment;
            segment.Element.RemoveHighlight(segment);
        }

        // The one wrapper of an XML element, so the same element is always the same object.
        internal HtmlElement Wrap(XmlElement node)
        {
            if (node == null)
            {
                return null;
            }
            HtmlElement element;
            if (!elements.TryGetValue(node, out element))
            {
                element = HtmlElement.Create(this, node);
                elements[node] = element;
            }
            return element;
        }

        // The elements named tag ("*" for all) in document order under root.
        internal List<HtmlElement> Find(XmlElement root, string tag, bool self)
        {
            List<HtmlElement> found = new List<HtmlElement>();
            bool match = tag == "*" || string.Equals(root.LocalName, tag, StringComparison.OrdinalIgnoreCase);
            if (self && match)
            {
                found.Add(Wrap(root));
            }
            foreach (XmlNode child in root.ChildNodes)
            {
                if (child is XmlElement)
                {
                    found.AddRange(Find((XmlElement)child, tag, true));
                }
            }
            return found;
        }

        internal HtmlDocument LoadFrame(HtmlElement frame, string src)
        {
            string frame_url = src;
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                frame_url = new Uri(uri, src).AbsoluteUri;
            }
            return new HtmlDocument(Path.Combine(Path.GetDirectoryName(path), src), frame_url, caret, frame);
        }

        HtmlElement FindById(XmlElement root, string id)
        {
            foreach (HtmlElement element in Find(root, "*", true))
            {
                if (element.id == id)
                {
                    return element;
                }
            }
            return null;
        }
    }

    class Window : IHTMLWindow2
    {
        public Window(IHTMLDocument2 document)
        {
            this.document = document;
        }

        public IHTMLDocument2 document { get; }
    }

    class SelectionObject : IHTMLSelectionObject
    {
        public SelectionObject(string type)
        {
            this.type = type;
        }

        public string type { get; }
    }
}
