// Stands in for Add-in Express for Internet Explorer and IE's type library (Interop.SHDocVw),
// which can't be had here: the browser interfaces the module uses.
namespace Interop.SHDocVw
{
    public interface IWebBrowser2
    {
        object Document { get; }

        void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
    }

    public interface WebBrowser : IWebBrowser2
    {
    }
}
