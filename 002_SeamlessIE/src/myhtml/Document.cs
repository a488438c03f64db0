/*
 * Declares the COM views of a loaded page that callers work through. A document gives its active
 * element, selection and url (IHTMLDocument2) and finds elements by id or tag (IHTMLDocument3). An
 * element leads to its parent, its owning document, its computed style and, for fields and bodies,
 * a text range. A frame leads through contentWindow to another window and that window's document.
 * Callers move between views of one object by casting, as from IHTMLDocument2 to IHTMLDocument3,
 * so any object handed out as a document or element has to implement each interface a caller casts
 * it to.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace SeamlessIE.myhtml
{
    // Document, window, element and collection interfaces of the browser's HTML object model.
    // Only the members this add-in calls are declared, so the vtable layout differs from the
    // full interfaces; a managed document model can implement them directly.

    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLDocument2
    {
        /// <summary>
        /// The host finds the focused field by comparing this with each field by reference, so it
        /// has to return the same object that the collections hand out.
        /// </summary>
        IHTMLElement activeElement { get; }
        IHTMLSelectionObject selection { get; }
        string domain { get; }
        string url { get; }
    }

    [ComImport, Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLDocument3
    {
        /// <summary>
        /// The host asks for lower-case names (input, textarea, body, iframe) and walks the result
        /// with foreach, which works because IHTMLElementCollection extends IEnumerable.
        /// </summary>
        IHTMLElementCollection getElementsByTagName(string v);
        IHTMLElement getElementById(string v);
    }

    [ComImport, Guid("3050F69A-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLDocument4
    {
        IHTMLRenderStyle createRenderStyle(string v);
    }

    [ComImport, Guid("332C4427-26CB-11D0-B483-00C04FD90119"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLWindow2
    {
        /// <summary>
        /// The host follows this from each iframe's window to collect the fields of nested
        /// documents recursively.
        /// </summary>
        IHTMLDocument2 document { get; }
    }

    [ComImport, Guid("3050F6DB-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLFrameBase2
    {
        /// <summary>
        /// The host skips a frame whose window is null, so null is an allowed value here.
        /// </summary>
        IHTMLWindow2 contentWindow { get; }
    }

    [ComImport, Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLSelectionObject
    {
        // "None", "Text" or "Control".
        string type { get; }
    }

    [ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLElement
    {
        string id { get; }
        /// <summary>
        /// The host lower-cases this before printing, so either case gives the same output.
        /// </summary>
        string tagName { get; }
        string className { get; }
        string title { get; }
        string innerHTML { get; }
        IHTMLElement parentElement { get; }
        // The owning document; callers cast it to IHTMLDocument2, IMarkupServices and so on.
        object document { get; }
        object getAttribute(string strAttributeName, int lFlags);
        void insertAdjacentHTML(string where, string html);
    }

    [ComImport, Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLElement2
    {
        IHTMLCurrentStyle currentStyle { get; }
        IHTMLElementCollection getElementsByTagName(string v);
        // pDisp is called with DISPID 0 when the event fires.
        bool attachEvent(string @event, object pDisp);
        void detachEvent(string @event, object pDisp);
    }

    [ComImport, Guid("3050F673-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLElement3
    {
        /// <summary>
        /// The host counts a body as an editable field only when this is true; inputs and textareas
        /// are counted whatever it says.
        /// </summary>
        bool isContentEditable { get; }
        bool disabled { get; }
    }

    [ComImport, Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLElementCollection : IEnumerable
    {
        /// <summary>
        /// Callers walk the collection with foreach and do not read this count.
        /// </summary>
        int length { get; }
        // Returns the element at the index, or null when there is none.
        object item(object name, object index);
    }

    [ComImport, Guid("3050F3DB-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLCurrentStyle
    {
        string display { get; }
        string visibility { get; }
    }

    [ComImport, Guid("3050F2A6-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLInputTextElement
    {
        /// <summary>
        /// The same method is declared again on the textarea and body interfaces, so a caller has
        /// to pick the cast that matches the element's kind before it can get a range.
        /// </summary>
        IHTMLTxtRange createTextRange();
    }

    [ComImport, Guid("3050F2AA-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLTextAreaElement
    {
        IHTMLTxtRange createTextRange();
    }

    [ComImport, Guid("3050F1D8-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLBodyElement
    {
        IHTMLTxtRange createTextRange();
    }
}
