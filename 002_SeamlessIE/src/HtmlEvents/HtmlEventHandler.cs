namespace HtmlEvents
{
  /// <summary>
  /// Handler that HtmlEventProxy calls with the page's event object.
  /// </summary>
  public delegate void HtmlEventHandler(object sender, SeamlessIE.myhtml.IHTMLEventObj2 evt);
}
