// Stands in for Internet Explorer's browser object and MSHTML document, which can't be had here:
// markup and display pointers, the caret, change notification and highlight segments.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SeamlessIE.myhtml;

namespace InternetExplorer
{
    // A live position in a field's text: edits of the field move it (see FieldElement.Edit).
    class Position
    {
        public FieldElement Element;
        public int Offset;
        public _POINTER_GRAVITY Gravity = _POINTER_GRAVITY.POINTER_GRAVITY_Left;

        public void MoveTo(FieldElement element, int offset)
        {
            if (element != null && element != Element)
            {
                element.Track(this);
            }
            Element = element;
            Offset = offset;
        }

        public void MoveTo(Position other)
        {
            MoveTo(other.Element, other.Offset);
        }

        // -1, 0 or 1; null when the positions are not in the same field.
        public int? Compare(Position other)
        {
            if (Element == null || Element != other.Element)
            {
                return null;
            }
            return Offset.CompareTo(other.Offset);
        }
    }

    class MarkupPointer : Position, IMarkupPointer
    {
        public void SetGravity(_POINTER_GRAVITY Gravity)
        {
            this.Gravity = Gravity;
        }

        public void GetContainer(out IMarkupContainer ppContainer)
        {
            ppContainer = Element?.Container;
        }

        public void MoveToPointer(IMarkupPointer pPointer)
        {
            MoveTo((Position)pPointer);
        }

        public void IsLeftOfOrEqualTo(IMarkupPointer pPointerThat, out int pfResult)
        {
            pfResult = Compare((Position)pPointerThat) <= 0 ? 1 : 0;
        }

        public void IsRightOfOrEqualTo(IMarkupPointer pPointerThat, out int pfResult)
        {
            pfResult = Compare((Position)pPointerThat) >= 0 ? 1 : 0;
        }

        public void IsEqualTo(IMarkupPointer pPointerThat, out int pfAreEqual)
        {
            pfAreEqual = Compare((Position)pPointerThat) == 0 ? 1 : 0;
        }
    }

    class DisplayPointer : Position, IDisplayPointer
    {
        public void SetPointerGravity(_POINTER_GRAVITY eGravity)
        {
            Gravity = eGravity;
        }

        public void MoveToMarkupPointer(IMarkupPointer pPointer, IDisplayPointer pDispLineContext)
        {
            MoveTo((Position)pPointer);
        }
    }

    // Text inserted at the caret goes before it.
    class Caret : Position, IHTMLCaret
    {
        public Caret()
        {
            Gravity = _POINTER_GRAVITY.POINTER_GRAVITY_Right;
        }

        public void MoveMarkupPointerToCaret(IMarkupPointer pIMarkupPointer)
        {
            ((Position)pIMarkupPointer).MoveTo(this);
        }
    }

    // The container of one field's text.
    class MarkupContainer : IMarkupContainer2
    {
        static uint last_cookie;
        readonly Dictionary<uint, IHTMLChangeSink> sinks = new Dictionary<uint, IHTMLChangeSink>();

        public void RegisterForDirtyRange(IHTMLChangeSink pChangeSink, out uint pdwCookie)
        {
            pdwCookie = ++last_cookie;
            sinks[pdwCookie] = pChangeSink;
        }

        public void UnRegisterForDirtyRange(uint dwCookie)
        {
            sinks.Remove(dwCookie);
        }

        // As in the browser, the sinks hear of a change from the message loop, once the edit that
        // made it is over; with no message loop on the thread they hear at once.
        public void Notify()
        {
            SynchronizationContext context = SynchronizationContext.Current;
            if (context == null)
            {
                NotifySinks();
                return;
            }
            context.Post(state => NotifySinks(), null);
        }

        void NotifySinks()
        {
            foreach (IHTMLChangeSink sink in sinks.Values.ToList())
            {
                sink.Notify();
            }
        }
    }

    // A highlighted part of a field; its ends follow edits like pointers, with the gravity the
    // display pointers had when it was added.
    public class HighlightSegment : IHighlightSegment
    {
        readonly Position start = new Position();
        readonly Position end = new Position();

        internal HighlightSegment(Position start, Position end, RenderStyle style)
        {
            this.start.Gravity = start.Gravity;
            this.start.MoveTo(start);
            this.end.Gravity = end.Gravity;
            this.end.MoveTo(end);
            Style = style;
        }

        public FieldElement Element => start.Element;

        public int Start => start.Offset;

        public int End => end.Offset;

        public RenderStyle Style { get; }

        // The part of the field's Text it covers.
        public string Text => End > Start ? Element.Text.Substring(Start, End - Start) : "";
    }

    public class RenderStyle : IHTMLRenderStyle
    {
        public string defaultTextSelection { get; set; } = "";
        public string textBackgroundColor { get; set; } = "";
        public string textColor { get; set; } = "";
        public string textDecoration { get; set; } = "";
        public string textDecorationColor { get; set; } = "";
        public string textUnderlineStyle { get; set; } = "";
    }
}
