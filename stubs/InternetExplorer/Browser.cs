// Stands in for Internet Explorer's browser object and MSHTML document, which can't be had here:
// the browser, showing one page read from a file.
using System;
using System.Collections.Generic;

namespace InternetExplorer
{
    public class Browser : Interop.SHDocVw.WebBrowser
    {
        // url is the address the page claims; without one it is the file's own file:// URL.
        public Browser(string pagePath, string url = null)
        {
            Document = new HtmlDocument(pagePath, url, new Caret(), null);
        }

        // The top document.
        public HtmlDocument Document { get; }

        object Interop.SHDocVw.IWebBrowser2.Document => Document;

        // Every URL given to Navigate, in order; nothing is loaded.
        public List<string> Navigations { get; } = new List<string>();

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData,
            ref object Headers)
        {
            Navigations.Add(URL);
            Console.WriteLine("Navigate: " + URL);
        }
    }
}
