/*
 * Keeps the list of editable elements found in a document and its iframes, and forwards periodic
 * work and user actions to them. FindNewEditables rescans the page on each call: tracked editables
 * not found again are cleaned up and dropped, and new ones are added and started. The update and
 * correction methods first drop editables whose IsValid is false, then call the editable or
 * editables involved. An editable that throws a COMException is cleaned up, and invalid ones are
 * dropped again afterwards. Many methods end by removing the "editable" entry from the NLog mapped
 * diagnostic context.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SeamlessIE
{
  class EditablesManager
  {
    private IEModule iemodule;
    /// <summary>
    /// Editables currently tracked; FindNewEditables calls Start on each one once, at the moment it
    /// is added here.
    /// </summary>
    List<EditableBase> editables = new List<EditableBase>();
    /// <summary>
    /// Stored by SetCaretPointer and returned unchanged by GetCaretPointer; nothing else in this
    /// class reads it.
    /// </summary>
    myhtml.IMarkupPointer caret_pointer;

    public EditablesManager(IEModule iemodule)
    {
      this.iemodule = iemodule;
    }

    /// <summary>
    /// Invalid editables are cleaned up during removal and the remaining ones in the loop, so every
    /// tracked editable gets Cleanup once before the module reference is dropped.
    /// </summary>
    public void Cleanup()
    {
      Log.Main.Debug("Enter.");
      RemoveAllInvalid();
      foreach (var editable in editables)
        editable.Cleanup();
      NLog.MDC.Remove("editable");
      iemodule = null;
    }

    /// <summary>
    /// Calls Cleanup on each editable whose IsValid returns false before it leaves the list; valid
    /// ones stay in their order.
    /// </summary>
    private void RemoveAllInvalid()
    {
      editables.RemoveAll(delegate(EditableBase element)
      {
        if (element.IsValid())
          return false;
        element.Cleanup();
        return true;
      });
    }

    /// <summary>
    /// Segments only editables flagged needs_segmenting. One that throws is cleaned up, and the
    /// final RemoveAllInvalid drops it if it now reports invalid.
    /// </summary>
    public void UpdateSegmentation()
    {
      Log.Cron.Debug("Enter.");
      RemoveAllInvalid();
      foreach (var editable in editables)
      {
        if (editable.needs_segmenting)
        {
          try
          {
            editable.UpdateSegmentation();
          }
          catch (COMException ex)
          {
            Log.Main.WarnException("Editable no longer valid.", ex);
            editable.Cleanup();
          }
        }
      }
      RemoveAllInvalid();
      NLog.MDC.Remove("editable");
    }

    public void UpdateSpelling()
    {
      Log.Cron.Debug("Enter.");
      // Does nothing unless the user is verified, the correction server is online and the license
      // is good, checked in that order.
      if (!iemodule.VerifyUser())
        return;
      if (!iemodule.Services.IsCorrectionServerOnline())
        return;
      if (!iemodule.Services.IsLicenseGood())
        return;

      RemoveAllInvalid();
      foreach (var editable in editables)
      {
        if (editable.needs_spelling)
        {
          try
          {
            editable.UpdateSpelling(false);
          }
          catch (COMException ex)
          {
            Log.Main.WarnException("Editable no longer valid.", ex);
            editable.Cleanup();
          }
        }
      }
      RemoveAllInvalid();
      NLog.MDC.Remove("editable");
    }

    public void WorkaroundRTLBug()
    {
      Log.Cron.Debug("Enter.");
      // Runs only when the static BrowserVersion is 9 or higher; every tracked editable is
      // checked, not only flagged ones.
      if (IEModule.BrowserVersion < 9)
        return;
      RemoveAllInvalid();
      foreach (var editable in editables)
      {
        try
        {
          editable.SenseRTLBug();
        }
        catch (COMException ex)
        {
          Log.Main.WarnException("Editable no longer valid.", ex);
          editable.Cleanup();
        }
      }
      RemoveAllInvalid();
      NLog.MDC.Remove("editable");
    }

    /// <summary>
    /// Returns the result of the first editable whose range contains ptr, or null when none
    /// contains it.
    /// </summary>
    public Correction FindCorrection(myhtml.IMarkupPointer ptr)
    {
      Log.Main.Debug("Enter.");
      RemoveAllInvalid();
      foreach (var editable in editables)
      {
        if (editable.ContainsPointer(ptr))
        {
          NLog.MDC.Remove("editable");
          return editable.FindCorrection(ptr);
        }
      }
      NLog.MDC.Remove("editable");
      return null;
    }

    /// <summary>
    /// Only the first editable containing ptr attaches its context menu handling.
    /// </summary>
    public void AttachOnContextMenu(myhtml.IMarkupPointer ptr)
    {
      Log.Main.Debug("Enter.");
      RemoveAllInvalid();
      foreach (var editable in editables)
      {
        if (editable.ContainsPointer(ptr))
        {
          editable.AttachOnContextMenu(ptr);
          break;
        }
      }
      RemoveAllInvalid();
      NLog.MDC.Remove("editable");
    }


    public void SetCaretPointer(myhtml.IMarkupPointer ptr)
    {
      caret_pointer = ptr;
    }

    public myhtml.IMarkupPointer GetCaretPointer()
    {
      return caret_pointer;
    }

    /// <summary>
    /// Applies the suggestion in the first editable containing ptr. For an
    /// EditableBodySignatureManager, this is also where the signature may be inserted.
    /// </summary>
    public void SetSuggestion(myhtml.IMarkupPointer ptr, string suggestion)
    {
      Log.Main.Debug("Enter, suggestion='{0}'.", suggestion);
      RemoveAllInvalid();
      foreach (var editable in editables)
      {
        try
        {
          if (editable.ContainsPointer(ptr))
          {
            editable.SetSuggestion(ptr, suggestion);
            break;
          }
        }
        catch (COMException ex)
        {
          Log.Main.WarnException("Editable no longer valid.", ex);
          editable.Cleanup();
        }
      }
      RemoveAllInvalid();
      NLog.MDC.Remove("editable");
    }

    public void IgnoreCorrection(myhtml.IMarkupPointer ptr)
    {
      Log.Main.Debug("Enter.");
      Correction correction = FindCorrection(ptr);
      if (correction == null)
      {
        Log.Main.Warn("Correction not found.");
        return;
      }

      // The ignore is reported for every found correction, before the spelling and non-spelling
      // branches split.
      iemodule.Services.ReportIgnoreCorrection2(correction.Error,
                                                correction.GetSentence().NormalText,
                                                correction.OriginalInfo.MistakeTextFromIndex,
                                                correction.OriginalInfo.MistakeTextToIndex,
                                                correction.Info.CorrectionType.ToString());

      // A non-spelling correction is removed only from its own sentence. A spelling correction is
      // ignored by its error text in every editable, so the same word stops being flagged
      // everywhere.
      if (correction.Info.CorrectionType != ginger.CorrectionType.Spelling)
      {
        Log.Main.Info("Ignore correction instance, correction={0}.", correction);
        correction.GetSentence().Corrections.Remove(correction);
        correction.Cleanup();
        return;
      }
      Log.Main.Info("Ignore spelling correction in all editables, correction={0}.", correction);
      RemoveAllInvalid();
      foreach (var editable in editables)
      {
        try
        {
          editable.IgnoreSpelling(correction.Error);
        }
        catch (COMException ex)
        {
          Log.Main.WarnException("Editable no longer valid.", ex);
          editable.Cleanup();
        }
      }
      RemoveAllInvalid();
      NLog.MDC.Remove("editable");
    }

    public void AddToDictionary(myhtml.IMarkupPointer ptr)
    {
      Log.Main.Debug("Enter.");
      Correction correction = FindCorrection(ptr);
      if (correction == null)
      {
        Log.Main.Warn("Correction not found.");
        return;
      }

      // Allowed only when the correction covers exactly one mistake word whose info permits a
      // personal-dictionary entry; a null array or null entry denies it. Example: two mistake
      // words give Length 2, so the request is logged as an error and nothing is reported or
      // added.
      bool correctionCanBeAddedToDictionary = false;
      if (correction.Info.MistakeWordInfos != null &&
          correction.Info.MistakeWordInfos.Length == 1 &&
          correction.Info.MistakeWordInfos[0] != null)
      {
        correctionCanBeAddedToDictionary = correction.Info.MistakeWordInfos[0].CanAddToPersonalDictionary;
      }
      if (!correctionCanBeAddedToDictionary)
      {
        Log.Main.Error("Request to add non-spelling error to dictionary, correction={0}.", correction);
        return;
      }

      iemodule.Services.ReportAddToDictionary2(correction.Error, 
                                               correction.GetSentence().NormalText,
                                               correction.OriginalInfo.MistakeTextFromIndex,
                                               correction.OriginalInfo.MistakeTextToIndex);
      // After the word is added to the speller, IgnoreCorrection finds the same correction again.
      // For a spelling correction it ignores the word in all editables, and it also reports an
      // ignore.
      iemodule.Speller.AddToDictionary(correction.Error);
      IgnoreCorrection(ptr);
    }

    bool IsBlackListed(myhtml.IHTMLDocument2 document)
    {
      // Disable on search engines
      List<string> blacklisted_domains = new List<string>();
      blacklisted_domains.Add("www.google.com");
      blacklisted_domains.Add("video.google.com");
      blacklisted_domains.Add("maps.google.com");
      blacklisted_domains.Add("news.google.com");
      blacklisted_domains.Add("www.bing.com");

      List<string> whitelisted_list = new List<string>();
      whitelisted_list.Add("www.google.com/calendar");

      try
      {
        if (!blacklisted_domains.Contains(document.domain))
          return false;
        foreach (string whitelist_item in whitelisted_list)
        {
          if (document.url.Contains(whitelist_item))
            return false;
        }
        Log.Main.Info("Ignore blacklisted domain, document.domain='{0}'.", document.domain);
        return true;
      }
      catch (COMException)
      {
        // about:blank causes COMException "Insufficient memory to continue the execution of the program"
        Log.Main.Info("Ignore document without domain.");
        return true;
      }
    }

    /// <summary>
    /// On a blacklisted document, every tracked editable is cleaned up, the list is cleared and
    /// false is returned. Otherwise the method returns true only when at least one scanned editable
    /// was not already in the list, as judged by List.Contains; removals alone return false.
    /// </summary>
    public bool FindNewEditables(myhtml.IHTMLDocument2 document)
    {
      Log.Cron.Debug("Enter, document.url={0}.", document.url);

      if (IsBlackListed(document))
      {
        foreach (EditableBase editable in editables)
        {
          editable.Cleanup();
          Log.Main.Info("Clean up old editable, editable={0}.", editable);
        }
        NLog.MDC.Remove("editable");
        editables.Clear();
        return false;
      }

      Stopwatch stopwatch = new Stopwatch();
      stopwatch.Start();

      // Remove inactive elements
      RemoveAllInvalid();

      // Find new editables
      List<EditableBase> new_editables = FindEditables(document);

      // Cleanup old editables
      foreach (EditableBase editable in editables)
      {
        // Editables missing from the new scan are cleaned up here and removed from the list just
        // below.
        if (!new_editables.Contains(editable))
        {
          editable.Cleanup();
          Log.Main.Info("Clean up old editable, editable={0}.", editable);
        }
      }
      NLog.MDC.Remove("editable");

      // Remove old editables
      {
        int num = editables.RemoveAll(delegate(EditableBase element)
          {
            return !new_editables.Contains(element);
          });
        if (num > 0)
          Log.Main.Info("Remove {0} old editables.", num);
      }
      bool changed = false;
      {
        foreach (EditableBase new_editable in new_editables)
        {
          if (!editables.Contains(new_editable))
          {
            changed = true;
            editables.Add(new_editable);
            new_editable.Start();
            Log.Main.Info("Start new editable, editable={0}.", new_editable);
          }
        }
      }
      NLog.MDC.Remove("editable");

      stopwatch.Stop();
      // Timing is logged only when the scan took more than 10 ms.
      if (stopwatch.ElapsedMilliseconds > 10)
        Log.Time.Info("Time elapsed: {0} ms.", stopwatch.ElapsedMilliseconds);
      return changed;
    }

    /// <summary>
    /// Collects this document's editables, then recurses into each iframe whose element passes a
    /// one-level check, so nested frames are searched at any depth. A frame that throws
    /// InvalidCastException or UnauthorizedAccessException is skipped. A COMException outside those
    /// inner catches discards the whole document's results and returns an empty list.
    /// </summary>
    List<EditableBase> FindEditables(myhtml.IHTMLDocument2 document)
    {
      Log.Cron.Debug("Enter, document.url={0}.", document.url);
      try
      {
        List<EditableBase> new_editables = FindFrameEditables(document as myhtml.IHTMLDocument3);
        myhtml.IHTMLDocument3 document3 = document as myhtml.IHTMLDocument3;
        myhtml.IHTMLElementCollection frames = document3.getElementsByTagName("iframe");
        if (frames == null)
        {
          Log.Main.Warn("Document frames collection is null! document.url={0}.", document.url);
          return new_editables;
        }
        for (int i = 0; i < frames.length; ++i)
        {
          object index = i;
          try
          {
            myhtml.IHTMLFrameBase2 frame = frames.item(index, index) as myhtml.IHTMLFrameBase2;
            if (frame != null)
            {
              myhtml.IHTMLElement frame_element = frame as myhtml.IHTMLElement;
              if(frame_element == null)
              {
                continue;
              }

              // Depth 1 checks only the iframe element's own disabled, visibility and display
              // values, not those of its ancestors.
              if (!IsElementInteractive(frame_element, 1))
              {
                continue;
              }

              myhtml.IHTMLWindow2 frame_window = frame.contentWindow;
              if (frame_window == null)
              {
                continue;
              }

              myhtml.IHTMLDocument2 frame_document = frame_window.document;
              if (frame_document == null)
              {
                Log.Main.Error("Failed to get frame window document. document.url={0}.", document.url);
                continue;
              }
              new_editables.AddRange(FindEditables(frame_document));
            }
            else
            {
              Log.Main.Error("Failed to get IHTMLFrameBase2 document.url={0}.", document.url);
              continue;
            }
          }
          catch (InvalidCastException ex)
          {
            Log.Cron.InfoException("Caught exception while trying to get frame window document.", ex);
          }
          catch (UnauthorizedAccessException ex)
          {
            Log.Cron.InfoException("Caught exception while trying to get frame window document.", ex);
          }
        }
        return new_editables;
      }
      catch (COMException ex)
      {
        Log.Main.WarnException("Failed to find editables.", ex);
        return new List<EditableBase>();
      }
    }

    List<EditableBase> FindFrameEditables(myhtml.IHTMLDocument3 document)
    {
      Log.Cron.Debug("Enter.");

      // Find purchase thank-you tag.
      myhtml.IHTMLDocument2 _document = iemodule.GetDocument();
      // Fetches the license status again, passing true, when all of these hold: the module's
      // document URL contains the configured domain, this document has an element with the
      // configured purchase tag id, and the license is a trial.
      if (_document.url != null &&
          _document.url.Contains(Properties.Settings.Default.GingerDomain) &&
          null != document.getElementById(Properties.Settings.Default.PurchaseTag) &&
          iemodule.Services.IsLicenseTrial())
      {
        Log.Main.Warn("Found purchase thank-you tag in page.");
        iemodule.Services.GetLicenseStatus(true);
      }

      List<EditableBase> new_editables = new List<EditableBase>();
      // INPUT TEXT
      foreach (myhtml.IHTMLElement element in document.getElementsByTagName("input"))
      {
        // Only INPUT elements whose type attribute is text, compared case-insensitively, become
        // editables.
        if (element.getAttribute("type", 0).ToString().ToLower() == "text" && IsElementInteractive(element))
        {
          Log.Cron.Info("Found INPUT text element, id={0}.", element.id);
          new_editables.Add(new EditableInput(element, iemodule));
        }
      }

      // TEXTAREA
      foreach (myhtml.IHTMLElement element in document.getElementsByTagName("textarea"))
      {
        if (IsElementInteractive(element))
        {
          Log.Cron.Info("Found TEXTAREA element, id={0}.", element.id);
          new_editables.Add(new EditableTextArea(element, iemodule));
        }
      }

      // contentEditable
      foreach (myhtml.IHTMLElement element in document.getElementsByTagName("body"))
      {
        myhtml.IHTMLElement3 element3 = element as myhtml.IHTMLElement3;
        // A body counts as editable when it reports isContentEditable or its contentEditable
        // attribute is "true".
        bool contentEditable = element3.isContentEditable || element.getAttribute("contentEditable", 0).ToString().ToLower() == "true";
        if (contentEditable && IsElementInteractive(element))
        {
          myhtml.IHTMLDocument2 document2 = (myhtml.IHTMLDocument2)document;
          // On mail.google.com, only a body whose class is exactly "editable LW-avf" gets
          // signature insertion; other bodies become plain EditableBody.
          if (document2.domain == "mail.google.com")
          {
            if (element.className == "editable LW-avf")
            {
              new_editables.Add(new EditableBodySignatureManager(element, iemodule));
            }
            else
            {
              new_editables.Add(new EditableBody(element, iemodule));
            }
          }
          else
          {
            Log.Cron.Info("Found contentEditable BODY element, id={0}.", element.id);
            new_editables.Add(new EditableBody(element, iemodule));
          }
        }
      }

      return new_editables;
    }

    /// <summary>
    /// Non-body elements are rejected when spellcheck is "false" or readonly is "true". Next, any
    /// non-textarea with spellcheck "true" is accepted without the ancestor check, and an element
    /// titled "Search, add, or invite" is rejected. Otherwise the element and up to four ancestors
    /// must pass the recursive check.
    /// </summary>
    static bool IsElementInteractive(myhtml.IHTMLElement element)
    {
      string spellcheck = element.getAttribute("spellcheck", 0).ToString().ToLower();

      if (element.tagName.ToLower() != "body")
      {
        if (spellcheck == "false" || element.getAttribute("readonly", 0).ToString().ToLower() == "true")
          return false;
      }
      if (element.tagName.ToLower() != "textarea" && spellcheck == "true")
        return true; // Gmail hack
      if (element.title == "Search, add, or invite")
        return false;

      return IsElementInteractive(element, 5);
    }

    /// <summary>
    /// Checks depth elements while walking up parentElement. Reaching depth 0, or an element with
    /// no parent, returns true; with depth 5 that means the element plus four ancestors. A hidden
    /// or disabled ancestor beyond that limit is not seen.
    /// </summary>
    static bool IsElementInteractive(myhtml.IHTMLElement element, int depth)
    {
      if (depth == 0)
        return true;
      myhtml.IHTMLElement3 element3 = element as myhtml.IHTMLElement3;
      if (element3.disabled)
        return false;
      myhtml.IHTMLElement2 element2 = element as myhtml.IHTMLElement2;
      if (element2.currentStyle.visibility == "hidden")
        return false;
      if (element2.currentStyle.display == "none")
        return false;
      element = element.parentElement;
      if (element == null)
        return true;
      return IsElementInteractive(element, depth - 1);
    }
  }
}
