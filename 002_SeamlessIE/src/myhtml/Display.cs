/*
 * Declares the MSHTML interfaces used to find the caret, place display pointers and add or remove
 * highlight segments styled by a render style. These are IUnknown interfaces, so each call goes to
 * the vtable slot given by the member's position in its declaration. Reordering or inserting
 * members changes which native method runs.
 */
using System.Runtime.InteropServices;

namespace SeamlessIE.myhtml
{
    // Display services: the caret, display pointers and highlight segments drawn with a render
    // style over a part of the document without changing its markup.

    [ComImport, Guid("3050F69D-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDisplayServices
    {
        /// <summary>
        /// Creates an unpositioned display pointer; it is placed later with MoveToMarkupPointer.
        /// </summary>
        void CreateDisplayPointer(out IDisplayPointer ppDispPointer);
        void GetCaret(out IHTMLCaret ppCaret);
    }

    [ComImport, Guid("3050F69E-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDisplayPointer
    {
        /// <summary>
        /// Gravity decides which side of content inserted exactly at the pointer it stays on.
        /// </summary>
        void SetPointerGravity(_POINTER_GRAVITY eGravity);
        // pDispLineContext may be null.
        void MoveToMarkupPointer(IMarkupPointer pPointer, IDisplayPointer pDispLineContext);
    }

    [ComImport, Guid("3050F604-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLCaret
    {
        void MoveMarkupPointerToCaret(IMarkupPointer pIMarkupPointer);
    }

    [ComImport, Guid("3050F606-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHighlightRenderingServices
    {
        /// <summary>
        /// The segment spans the text between the two display pointers. Keep the returned segment,
        /// since RemoveSegment needs it to take the highlight away.
        /// </summary>
        void AddSegment(IDisplayPointer pDispPointerStart, IDisplayPointer pDispPointerEnd,
            IHTMLRenderStyle pIRenderStyle, out IHighlightSegment ppISegment);
        void RemoveSegment(IHighlightSegment pISegment);
    }

    [ComImport, Guid("3050F690-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHighlightSegment
    {
    }

    [ComImport, Guid("3050F6AE-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLRenderStyle
    {
        /// <summary>
        /// The render style's values are passed as strings.
        /// </summary>
        string defaultTextSelection { get; set; }
        string textBackgroundColor { get; set; }
        string textColor { get; set; }
        string textDecoration { get; set; }
        string textDecorationColor { get; set; }
        string textUnderlineStyle { get; set; }
    }
}
