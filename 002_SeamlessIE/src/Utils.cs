using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace SeamlessIE
{
  static class Utils
  {
    public static string Substring(string str, int len)
    {
      return Substring(str, len, false);
    }

    public static string Substring(string str, int len, bool truncated_indicator)
    {
      if (str == null)
        return "<null>";
      if (str.Length <= len)
        return str;
      if (truncated_indicator)
        return str.Substring(0, len) + "...";
      return str.Substring(0, len);
    }

    public static string Hash(object o)
    {
      return Substring(String.Format("{0:X}", o.GetHashCode()), 4);
    }

    public static bool IsNullOrWhiteSpaces(string s)
    {
      if (s == null)
        return true;
      return !Regex.IsMatch(s, @"\S", RegexOptions.Singleline);
    }

    public static void Release(object obj)
    {
      // The stand-ins are managed objects, which ReleaseComObject refuses.
      if (!Marshal.IsComObject(obj))
        return;
      do
      { } while (Marshal.ReleaseComObject(obj) > 0);
    }

    public static int StepOverWhitespaces(myhtml.IHTMLTxtRange text_range)
    {
      return StepOverWhitespaces(text_range, 0);
    }

    public static int StepOverWhitespaces(myhtml.IHTMLTxtRange text_range, int n)
    {
      if (n > 0)
        text_range.moveEnd("character", n);
      int i = 0;
      do
      {
        // NOTE: In Internet Explorer 9 /r/n characters are counted as individual character, so text.Length is greater.
        // At the end of the text the range cannot grow, and what it stepped over is kept.
        if (text_range.moveEnd("character", 1) == 0)
          return n + i;
        ++i;
      } while (IsNullOrWhiteSpaces(text_range.text));
      text_range.moveEnd("character", -1);
      return n + i - 1;
    }

    // http://support.microsoft.com/kb/228527/EN-US/ (COM Service Provider)
    // http://msdn.microsoft.com/en-us/library/aa752040.aspx (Accessing an Object Model of a Different Origin)

    [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"),
      InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    private interface IServiceProvider
    {
      [PreserveSig]
      int QueryService(ref Guid guidService, ref Guid riid,
                       [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
    }

    static Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
    static Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E");

    public static myhtml.IHTMLDocument2 GetDocumentFromWindow(myhtml.IHTMLWindow2 window)
    {
      try
      {
        return window.document;
      }
      catch (UnauthorizedAccessException)
      {
        // This exception occurs when window belongs to a different domain.
        // Try querying for a service on that window.
        IServiceProvider provider = window as IServiceProvider;
        object iwebbrowser;
        provider.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out iwebbrowser);
        Interop.SHDocVw.IWebBrowser2 webbrowser2 = iwebbrowser as Interop.SHDocVw.IWebBrowser2;
        myhtml.IHTMLDocument2 document = webbrowser2.Document as myhtml.IHTMLDocument2;
        // provider is the caller's window under another interface, so only webbrowser2 is released.
        Release(webbrowser2);
        return document;
      }
    }

    public static bool IsDebug()
    {
#if DEBUG
      return true;
#else
      return false;
#endif
    }

    public static string GetIEVersion()
    {
      using (Microsoft.Win32.RegistryKey ms_internet = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer"))
      {
        if (ms_internet == null)
          return null;
        return ms_internet.GetValue("Version").ToString();
      }
    }
  }
}
