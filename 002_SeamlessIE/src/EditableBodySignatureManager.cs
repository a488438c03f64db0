/*
 * Adds an HTML signature to an editable body the first time a suggestion is applied, and then
 * watches whether the user deletes it. SetSuggestion calls SetSignature while signatures are
 * enabled and none has been placed. SetSignature fills the shared static fields through
 * InitSignatureDetailes when they are empty. It then inserts the signature either before the first
 * div with class gmail_quote or at the end of the body. UpdateSegmentation later searches the body
 * HTML for m_sSignatureCookie, and reports a removal the first time it is missing. Each insertion
 * and removal is reported to the services with a yyyyMMdd-HHmmss timestamp.
 */
using System;

namespace SeamlessIE
{
  /// <summary>
  /// Extends base class with email signature insertion
  /// </summary>
  internal class EditableBodySignatureManager : EditableBody
  {
    /// <summary>
    /// Static, so the ID and HTML fetched by one instance are reused by every later instance;
    /// SetSignature fetches again only while m_sSignature is empty.
    /// </summary>
    static string m_sSignatureID = "";
    static string m_sSignature = "";
    /// <summary>
    /// Text searched for in the body HTML, both to decide whether a signature is already present
    /// (SetSignature) and whether it was deleted (UpdateSegmentation).
    /// </summary>
    string m_sSignatureCookie = "<span title=\"Ginger Signature\"></span>";

    /// <summary>
    /// Read once in the constructor; while it is false, SetSuggestion never inserts a signature.
    /// </summary>
    bool m_bSignatureEnabled;

    /// <summary>
    /// Set after insertion, or when an existing marker is found before any quote; it stops further
    /// insertions and enables the removal check.
    /// </summary>
    bool m_bSignatureSet;
    /// <summary>
    /// Latches to true so a removal is reported only once per instance.
    /// </summary>
    bool m_bSignatureRemovedByUser;

    IEModule m_oIEModule;

    public EditableBodySignatureManager(myhtml.IHTMLElement element, IEModule iemodule)
      : base(element, iemodule)
    {
      m_oIEModule = iemodule;

      m_oIEModule.Services.IsSignatureEnabled(out m_bSignatureEnabled);
    }

    /// <summary>
    /// Fills the static fields from the services and returns true. It returns false, leaving the
    /// fields as they were, only when the call throws a COMException.
    /// </summary>
    protected bool InitSignatureDetailes()
    {
      try
      {
        string sSignatureID;
        string sHTMLEmailSignature;
        m_oIEModule.Services.GetGingerHTMLSignature(out sSignatureID, out sHTMLEmailSignature);       

        m_sSignatureID = sSignatureID;
        m_sSignature = sHTMLEmailSignature;
        
        return true;
      }
      catch (System.Runtime.InteropServices.COMException ex)
      {
        Log.Main.WarnException("InitSignatureDetailes failed with exception!", ex);
      }

      return false;
    }

    /// <summary>
    /// Method which also add a signature to all Email
    /// </summary>
    /// <param name="ptr"></param>
    /// <param name="suggestion"></param>
    public override void SetSuggestion(myhtml.IMarkupPointer ptr, string suggestion)
    {
      try
      {
        base.SetSuggestion(ptr, suggestion);

        // Runs after the base has applied the suggestion, so the signature appears together with
        // the first accepted suggestion.
        if (m_bSignatureEnabled && !m_bSignatureSet)
        {
          SetSignature();
        }

      }
      catch (System.Runtime.InteropServices.COMException ex)
      {
        Log.Main.WarnException("SetSuggestion failed with exception!", ex);
      }
    }

    public override void UpdateSegmentation()
    {
      try
      {
        base.UpdateSegmentation();

        // Checks only after a signature was placed, and only until one removal has been reported.
        if (!m_bSignatureRemovedByUser && m_bSignatureSet)
        {
          string editor_text = element.innerHTML;
          int ix = editor_text.IndexOf(m_sSignatureCookie);
          if (ix < 0)
          {
            m_bSignatureRemovedByUser = true;
            m_oIEModule.Services.ReportEmailSignature("Removed", m_sSignatureID, DateTime.Now.ToString("yyyyMMdd-HHmmss"));
          }
        }
      }
      catch (System.Runtime.InteropServices.COMException ex)
      {
        Log.Main.WarnException("UpdateSegmentation failed with exception!", ex);
      }
    }


    public void SetSignature()
    {
      try
      {  
        // A failed fetch ends the method without inserting anything or setting m_bSignatureSet, so
        // the next suggestion tries again.
        if (m_sSignature.Length <= 0)
        {
          if (!InitSignatureDetailes())
          {
            return;
          }
        }

        int iQuoteIdx = -1;

        //HTML body
        string sBodyHTML = element.innerHTML;

        string sPrevEmailText = "";

        myhtml.IHTMLElement oGmailQuoteLabelElement = null;

        //GMail
        {
          // Takes the first div whose class is exactly gmail_quote; the position of its inner HTML
          // within the body HTML becomes iQuoteIdx.
          myhtml.IHTMLElement2 body = (myhtml.IHTMLElement2)element;

          myhtml.IHTMLElementCollection divs = body.getElementsByTagName("div");
          for (int i = 0; i < divs.length; i++)
          {
            object index = i;
            try
            {
              myhtml.IHTMLElement oIHTMLElement = divs.item(index, index) as myhtml.IHTMLElement;
              if (oIHTMLElement != null)
              {
                if (oIHTMLElement.className == "gmail_quote")
                {
                  oGmailQuoteLabelElement = oIHTMLElement;
                  sPrevEmailText = oGmailQuoteLabelElement.innerHTML;
                  break;
                }
              }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
              Log.Main.WarnException("Exception:", ex);
            }
          }

          // With no such div, or an empty one, iQuoteIdx stays -1 and the signature goes at the
          // end of the body.
          if(sPrevEmailText.Length > 0)
          {
            iQuoteIdx = sBodyHTML.IndexOf(sPrevEmailText);
          }
        }

        int iSignatureCookieIdx = sBodyHTML.IndexOf(m_sSignatureCookie);
        // An existing marker counts only when it comes before the quote; one inside the quoted
        // earlier message does not stop a new insertion.
        if (iSignatureCookieIdx >= 0)
        {
          if (iQuoteIdx == -1)
          {
            m_bSignatureSet = true;
            return;
          }
          else
          {
            if(iSignatureCookieIdx < iQuoteIdx)
            {
              m_bSignatureSet = true;
              return;
            }
          }
        }

        // The signature is wrapped in a blank div on each side. It is appended at the body's end,
        // or placed just before the quote div, so it sits between the new text and the quoted
        // text.
        if (iQuoteIdx == -1)
        {
          element.insertAdjacentHTML("beforeEnd", "<div>&nbsp;</div>");
          element.insertAdjacentHTML("beforeEnd", m_sSignature);
          element.insertAdjacentHTML("beforeEnd", "<div>&nbsp;</div>");
        }
        else
        {
          if (oGmailQuoteLabelElement != null)
          {
            oGmailQuoteLabelElement.insertAdjacentHTML("beforeBegin", "<div>&nbsp;</div>");
            oGmailQuoteLabelElement.insertAdjacentHTML("beforeBegin", m_sSignature);
            oGmailQuoteLabelElement.insertAdjacentHTML("beforeBegin", "<div>&nbsp;</div>");
          }
        }

        // Set before reporting, so a COMException thrown by the report still prevents a second
        // insertion.
        m_bSignatureSet = true;
        m_oIEModule.Services.ReportEmailSignature("Added", m_sSignatureID, DateTime.Now.ToString("yyyyMMdd-HHmmss"));
      }
      catch (System.Runtime.InteropServices.COMException ex)
      {
        Log.Main.WarnException("SetSignature failed with exception!", ex);
      }
    }

  }
}
