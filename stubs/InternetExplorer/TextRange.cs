// Stands in for Internet Explorer's browser object and MSHTML document, which can't be had here:
// text ranges over a field's text.
using System;
using SeamlessIE.myhtml;

namespace InternetExplorer
{
    // A range [Start, End) of one field's text; its ends are live positions that take in text
    // inserted at either of them.
    class TextRange : IHTMLTxtRange
    {
        public readonly FieldElement Element;
        readonly Position start = new Position();
        readonly Position end = new Position { Gravity = _POINTER_GRAVITY.POINTER_GRAVITY_Right };

        public TextRange(FieldElement element, int start, int end)
        {
            Element = element;
            this.start.MoveTo(element, start);
            this.end.MoveTo(element, end);
        }

        public int Start => start.Offset;

        public int End => end.Offset;

        public void Set(int start, int end)
        {
            this.start.Offset = start;
            this.end.Offset = end;
        }

        public string htmlText => Element.HtmlText(Start, End);

        // Line breaks read as "\r\n"; setting replaces the range's text and collapses the range
        // after the new text.
        public string text
        {
            get
            {
                return Html.ToCrLf(Element.Text.Substring(Start, End - Start));
            }
            set
            {
                int at = Start;
                int length = Element.Edit(at, End, value);
                Set(at + length, at + length);
            }
        }

        public IHTMLTxtRange duplicate()
        {
            return new TextRange(Element, Start, End);
        }

        public void collapse(bool Start)
        {
            if (Start)
            {
                Set(this.Start, this.Start);
            }
            else
            {
                Set(End, End);
            }
        }

        public int moveStart(string Unit, int Count)
        {
            int to = Move(Unit, Start, Count);
            int moved = to - Start;
            Set(to, Math.Max(to, End));
            return moved;
        }

        public int moveEnd(string Unit, int Count)
        {
            int to = Move(Unit, End, Count);
            int moved = to - End;
            Set(Math.Min(Start, to), to);
            return moved;
        }

        // how names an end of this range, then an end of SourceRange: "StartToEnd" sets this
        // range's start to SourceRange's end.
        public void setEndPoint(string how, IHTMLTxtRange SourceRange)
        {
            int to = SourceEnd(how, SourceRange);
            if (how.StartsWith("Start", StringComparison.OrdinalIgnoreCase))
            {
                Set(to, Math.Max(to, End));
            }
            else
            {
                Set(Math.Min(Start, to), to);
            }
        }

        public int compareEndPoints(string how, IHTMLTxtRange SourceRange)
        {
            int to = SourceEnd(how, SourceRange);
            int from = how.StartsWith("Start", StringComparison.OrdinalIgnoreCase) ? Start : End;
            return Math.Sign(from.CompareTo(to));
        }

        int Move(string unit, int from, int count)
        {
            if (!string.Equals(unit, "character", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Only the unit \"character\" is supported: " + unit);
            }
            return Math.Max(0, Math.Min(Element.Text.Length, from + count));
        }

        int SourceEnd(string how, IHTMLTxtRange source)
        {
            TextRange range = (TextRange)source;
            if (range.Element != Element)
            {
                throw new ArgumentException("The ranges are in different fields.");
            }
            switch (how.ToLowerInvariant())
            {
                case "starttostart":
                case "endtostart":
                    return range.Start;
                case "starttoend":
                case "endtoend":
                    return range.End;
                default:
                    throw new ArgumentException("Unknown end points: " + how);
            }
        }
    }
}
