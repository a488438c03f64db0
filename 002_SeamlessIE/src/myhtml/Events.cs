using System.Runtime.InteropServices;

namespace SeamlessIE.myhtml
{
    // Event object passed to handlers attached with IHTMLElement2.attachEvent.

    [ComImport, Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLEventObj
    {
        // True stops the event from reaching handlers of enclosing elements.
        bool cancelBubble { get; set; }
    }

    [ComImport, Guid("3050F48B-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLEventObj2
    {
        // Event name without the "on" prefix, e.g. "contextmenu".
        string type { get; }
    }
}
