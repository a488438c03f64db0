using System.Runtime.InteropServices;

namespace SeamlessIE.myhtml
{
    // Text range over the characters of a document or a text field. Units are "character",
    // endpoint names are "StartToStart", "StartToEnd", "EndToStart" and "EndToEnd".
    [ComImport, Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLTxtRange
    {
        string htmlText { get; }
        // Setting text replaces the content of the range.
        string text { get; set; }
        IHTMLTxtRange duplicate();
        void collapse(bool Start);
        // Both return the number of units actually moved.
        int moveStart(string Unit, int Count);
        int moveEnd(string Unit, int Count);
        void setEndPoint(string how, IHTMLTxtRange SourceRange);
        // Returns -1, 0 or 1.
        int compareEndPoints(string how, IHTMLTxtRange SourceRange);
    }
}
