// Stands in for Internet Explorer's browser object and MSHTML document, which can't be had here:
// the fields that hold text (input, textarea, body), their text and the live positions in it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using SeamlessIE.myhtml;

namespace InternetExplorer
{
    // A field's text is a string with one "\n" per line break; a position is an offset in it.
    // Text ranges count a line break as one character and report it as "\r\n".
    public abstract class FieldElement : HtmlElement
    {
        readonly List<WeakReference> positions = new List<WeakReference>();
        readonly List<HighlightSegment> highlights = new List<HighlightSegment>();
        MarkupContainer container;
        int live_count;

        internal FieldElement(HtmlDocument document, XmlElement node) : base(document, node)
        {
        }

        public abstract string Text { get; }

        // The highlight segments added in this field, in the order they were added.
        public ReadOnlyCollection<HighlightSegment> Highlights => highlights.AsReadOnly();

        public IHTMLTxtRange createTextRange()
        {
            return new TextRange(this, 0, Text.Length);
        }

        internal MarkupContainer Container => container ?? (container = new MarkupContainer());

        // Replaces [start, end) of Text with text and returns the length inserted. Positions
        // before the change stay, those after it shift, those in [start, end] move to start and
        // then to either side of the new text by their gravity; the change sinks are notified.
        internal int Edit(int start, int end, string text)
        {
            if (start < 0 || start > end || end > Text.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(start));
            }
            text = Clean(text ?? "");
            Replace(start, end, text);
            Shift(start, end, text.Length);
            Container.Notify();
            return text.Length;
        }

        // After a change of markup: the positions follow the text that changed between the
        // common beginning and end of the old and new text; the change sinks are notified.
        internal void Changed(string before)
        {
            string after = Text;
            int prefix = 0;
            while (prefix < before.Length && prefix < after.Length && before[prefix] == after[prefix])
            {
                prefix++;
            }
            int suffix = 0;
            while (suffix < before.Length - prefix && suffix < after.Length - prefix &&
                before[before.Length - 1 - suffix] == after[after.Length - 1 - suffix])
            {
                suffix++;
            }
            Shift(prefix, before.Length - suffix, after.Length - suffix - prefix);
            Container.Notify();
        }

        internal void Track(Position position)
        {
            positions.Add(new WeakReference(position));
            if (positions.Count > 2 * live_count + 64)
            {
                Live();
            }
        }

        internal void AddHighlight(HighlightSegment segment)
        {
            highlights.Add(segment);
        }

        internal void RemoveHighlight(HighlightSegment segment)
        {
            highlights.Remove(segment);
        }

        // The field's own change of its text; text has "\n" line breaks only.
        internal abstract void Replace(int start, int end, string text);

        internal virtual string HtmlText(int start, int end)
        {
            return Html.Escape(Html.ToCrLf(Text.Substring(start, end - start)));
        }

        internal virtual string Clean(string text)
        {
            return text.Replace("\r\n", "\n").Replace('\r', '\n');
        }

        void Shift(int start, int end, int length)
        {
            foreach (Position position in Live())
            {
                if (position.Offset > end)
                {
                    position.Offset += length - (end - start);
                }
                else if (position.Offset >= start)
                {
                    bool right = position.Gravity == _POINTER_GRAVITY.POINTER_GRAVITY_Right;
                    position.Offset = right ? start + length : start;
                }
            }
        }

        // The positions in this field; the list drops those collected or moved elsewhere.
        HashSet<Position> Live()
        {
            HashSet<Position> live = new HashSet<Position>();
            foreach (WeakReference reference in positions)
            {
                Position position = reference.Target as Position;
                if (position != null && position.Element == this)
                {
                    live.Add(position);
                }
            }
            positions.Clear();
            foreach (Position position in live)
            {
                positions.Add(new WeakReference(position));
            }
            live_count = live.Count;
            return live;
        }
    }

    // An input's text is its value attribute.
    class InputElement : FieldElement, IHTMLInputTextElement
    {
        public InputElement(HtmlDocument document, XmlElement node) : base(document, node)
        {
        }

        public override string Text => Attribute(Node, "value") ?? "";

        internal override void Replace(int start, int end, string text)
        {
            Node.SetAttribute("value", Text.Substring(0, start) + text + Text.Substring(end));
        }

        internal override string Clean(string text)
        {
            return text.Replace("\r", "").Replace("\n", "");
        }
    }

    // A textarea's text is its content.
    class TextAreaElement : FieldElement, IHTMLTextAreaElement
    {
        public TextAreaElement(HtmlDocument document, XmlElement node) : base(document, node)
        {
        }

        public override string Text => Node.InnerText;

        internal override void Replace(int start, int end, string text)
        {
            Node.InnerText = Text.Substring(0, start) + text + Text.Substring(end);
        }
    }

    // A body's text is that of its text nodes, with a line break where a block starts or ends a
    // line and one per <br/>. Text set through a range goes into the text nodes; its line
    // breaks become <br/>.
    class BodyElement : FieldElement, IHTMLBodyElement
    {
        public BodyElement(HtmlDocument document, XmlElement node) : base(document, node)
        {
        }

        public override string Text => new Layout(Node).Text;

        // Emptied text nodes are kept, so an emptied line stays a line and offsets stay right.
        internal override void Replace(int start, int end, string text)
        {
            Layout layout = new Layout(Node);
            foreach (Layout.Piece piece in layout.Pieces)
            {
                if (piece.Node == null && piece.Start >= start && piece.Start < end)
                {
                    throw new NotSupportedException("Removing the line break between two blocks.");
                }
            }
            foreach (Layout.Piece piece in layout.Pieces)
            {
                XmlText node = piece.Node as XmlText;
                if (node != null)
                {
                    int from = Math.Max(start, piece.Start);
                    int to = Math.Min(end, piece.Start + node.Length);
                    if (from < to)
                    {
                        node.DeleteData(from - piece.Start, to - from);
                    }
                }
                else if (piece.Node != null && piece.Start >= start && piece.Start < end)
                {
                    piece.Node.ParentNode.RemoveChild(piece.Node);
                }
            }
            if (text != "")
            {
                Insert(new Layout(Node), start, text);
            }
        }

        // The markup of the elements that the range takes in or cuts, and the text in it.
        internal override string HtmlText(int start, int end)
        {
            StringBuilder html = new StringBuilder();
            if (start < end)
            {
                AppendHtml(html, Node, new Layout(Node), start, end);
            }
            return html.ToString();
        }

        void Insert(Layout layout, int offset, string text)
        {
            foreach (Layout.Piece piece in layout.Pieces)
            {
                XmlText node = piece.Node as XmlText;
                if (node != null && piece.Start <= offset && offset <= piece.Start + node.Length)
                {
                    if (text.IndexOf('\n') < 0)
                    {
                        node.InsertData(offset - piece.Start, text);
                    }
                    else
                    {
                        XmlNode tail = node.SplitText(offset - piece.Start);
                        InsertLines(tail.ParentNode, tail, text);
                    }
                    return;
                }
            }
            foreach (Layout.Piece piece in layout.Pieces)
            {
                if (piece.Node is XmlElement && piece.Start == offset)
                {
                    InsertLines(piece.Node.ParentNode, piece.Node, text);
                    return;
                }
            }
            InsertLines(Node, null, text);
        }

        void InsertLines(XmlNode parent, XmlNode next, string text)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    parent.InsertBefore(Node.OwnerDocument.CreateElement("br", Node.NamespaceURI), next);
                }
                if (lines[i] != "")
                {
                    parent.InsertBefore(Node.OwnerDocument.CreateTextNode(lines[i]), next);
                }
            }
        }

        static void AppendHtml(StringBuilder html, XmlNode parent, Layout layout, int start, int end)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                int[] span;
                if (!layout.Spans.TryGetValue(node, out span))
                {
                    continue;
                }
                if (node is XmlText)
                {
                    int from = Math.Max(start, span[0]);
                    int to = Math.Min(end, span[1]);
                    if (from < to)
                    {
                        html.Append(Html.Escape(node.Value.Substring(from - span[0], to - from)));
                    }
                }
                else if (span[0] <= start && span[1] >= end)
                {
                    AppendHtml(html, node, layout, start, end);
                }
                else if ((span[0] < end && span[1] > start) ||
                    (span[0] == span[1] && start < span[0] && span[0] < end))
                {
                    html.Append(Html.StartTag((XmlElement)node));
                    if (!Html.IsVoid(node.LocalName))
                    {
                        AppendHtml(html, node, layout, start, end);
                        html.Append("</" + node.LocalName + ">");
                    }
                }
            }
        }
    }

    // The text of a body and where each piece of it comes from.
    class Layout
    {
        // A text node, a <br/> element, or null for the line break between blocks.
        public struct Piece
        {
            public int Start;
            public XmlNode Node;
        }

        public readonly List<Piece> Pieces = new List<Piece>();
        // Start and end offsets of the text nodes and elements.
        public readonly Dictionary<XmlNode, int[]> Spans = new Dictionary<XmlNode, int[]>();
        readonly StringBuilder text = new StringBuilder();
        bool started;
        bool line_start = true;
        bool pending_break;

        public Layout(XmlElement body)
        {
            Walk(body);
        }

        public string Text => text.ToString();

        void Walk(XmlNode parent)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                int start = text.Length;
                if (node is XmlText)
                {
                    Break();
                    start = text.Length;
                    Add(node, node.Value);
                    line_start = false;
                }
                else if (node is XmlElement && node.LocalName.ToLowerInvariant() == "br")
                {
                    Break();
                    start = text.Length;
                    Add(node, "\n");
                    line_start = true;
                }
                else if (node is XmlElement && !Html.IsHidden(node.LocalName))
                {
                    bool block = Html.IsBlock(node.LocalName);
                    if (block)
                    {
                        EndLine();
                    }
                    Walk(node);
                    if (block)
                    {
                        EndLine();
                    }
                }
                else
                {
                    continue;
                }
                Spans[node] = new[] { start, text.Length };
            }
        }

        void Add(XmlNode node, string value)
        {
            Pieces.Add(new Piece { Start = text.Length, Node = node });
            text.Append(value);
            started = true;
        }

        // A block edge ends the line if there is text on it; the break is written before the
        // next text, so a trailing block edge adds nothing.
        void EndLine()
        {
            pending_break = pending_break || (started && !line_start);
        }

        void Break()
        {
            if (pending_break)
            {
                Pieces.Add(new Piece { Start = text.Length, Node = null });
                text.Append('\n');
                pending_break = false;
            }
        }
    }
}
