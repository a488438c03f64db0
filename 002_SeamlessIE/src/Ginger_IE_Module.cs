/*
 * Adds an in-page grammar and spelling checker to Internet Explorer through Add-in Express, with
 * one IEModule per browser connection. Two timers drive the work: a scan timer, started on each
 * DocumentComplete, looks for editable fields in the current HTML document, and an update timer,
 * scheduled by NotifyChange or by the WM_SPELL message, re-runs segmentation, spelling and
 * correction processing at a throttled rate. Right-clicking a detected mistake rebuilds the custom
 * context menu with a header, suggestions and fixed actions. One hidden native window, shared by
 * every module in the process, records whether an external edit transaction is open. While a
 * transaction is open or the product is disabled, the EditablesManager is dropped, and it is
 * rebuilt on the next tick that finds neither condition.
 */
using AddinExpress.IE;
using Microsoft.Win32;
using NLog;
using SeamlessIE.Properties;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[assembly: GuidAttribute("408B15E4-6E30-4624-B876-7BB6FA33FF66")]
namespace SeamlessIE
{
    /// <summary>
    /// COM-visible Add-in Express module that IE instantiates. Handlers are attached in
    /// InitializeComponent, and each one catches its own exceptions: it reports them to
    /// CrashReporter and rethrows only when Utils.IsDebug is true.
    /// </summary>
    [Guid("0877C1FC-19C6-4FE2-8E3D-699D8EDB2964")]
    [ComVisible(true)]
    public class IEModule : ADXIEModule
    {
        /// <summary>
        /// Custom message number that NotifySpell posts to this module and IEModule_OnSendMessage
        /// recognises. It only needs to stay equal between those two methods.
        /// </summary>
        private const int WM_SPELL = 2024;
        /// <summary>
        /// Created in OnConnect and kept for the module's lifetime; the timer ticks and menu
        /// handlers call it without a null check.
        /// </summary>
        private ServicesProxy services;
        /// <summary>
        /// Null whenever a transaction is open or the product is disabled (see the timer ticks);
        /// any code that uses it outside those ticks must check for null or refresh it first.
        /// </summary>
        private EditablesManager editables;
        /// <summary>
        /// Created together with services in OnConnect; MaintainEditables calls it unconditionally.
        /// </summary>
        private Speller speller;
        /// <summary>
        /// Static, so it holds the IE version reported by whichever module connected last in the
        /// process.
        /// </summary>
        internal static int BrowserVersion;
        /// <summary>
        /// Polls the document for editables; it is started only from DocumentComplete, not at
        /// construction.
        /// </summary>
        private System.Windows.Forms.Timer timerScan;
        /// <summary>
        /// One-shot timer: its tick handler stops it first, and ScheduleUpdate restarts it when
        /// needed.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdate;
        /// <summary>
        /// Earliest UTC time, in DateTime ticks, at which the next update may run without a delay.
        /// It starts at 0, so the first ScheduleUpdate always runs at once.
        /// </summary>
        private long ticks;
        /// <summary>
        /// Sequence number written into the NLog mapped diagnostic context, so log lines from one
        /// maintenance pass can be grouped together.
        /// </summary>
        private long maintenance_counter;
        private ADXIEContextMenuCommandItem ContextMenuHeader;
        private ADXIEKeyboardShortcut adxieKeyboardShortcutReloadConfig;
        /// <summary>
        /// -1 means not yet recorded; the first context-menu build stores the menu size at that
        /// moment, and items beyond that count are treated as dynamic.
        /// </summary>
        private int initial_menu_items = -1;
        /// <summary>
        /// Static latch: after the services library fails to load once, every module in the process
        /// skips further user checks.
        /// </summary>
        private static bool failed_verify_user = false;
        /// <summary>
        /// Static so the version lookup and its log line happen only once per process, in Inits.
        /// </summary>
        private static string product_version;

        /// <summary>
        /// Shared across all modules in the process; it is read by both timer ticks, so they rely
        /// on it being non-null while any module is connected.
        /// </summary>
        static private MyNativeWindowListener g_oWinListener;
        /// <summary>
        /// Count of modules that entered OnConnect; the listener is destroyed when OnDisconnect
        /// brings it back to zero.
        /// </summary>
        static private int g_nConnectedModules;

        [ComVisible(true)]
        public class IECustomContextMenuCommands : IEModule.ADXIEContextMenuCommandDispatcher
        {
        }

        [ComVisible(true)]
        public class IECustomCommands : IEModule.ADXIECommandDispatcher
        {
        }



        /// <summary>
        /// Constructor used by COM; an exception from InitializeComponent is only logged, which can
        /// leave the timers and menu fields unset.
        /// </summary>
        public IEModule()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Log.Main.Error(e.ToString());
            }
        }

        /// <summary>
        /// Designer constructor; unlike the parameterless one, it lets initialisation exceptions
        /// propagate.
        /// </summary>
        public IEModule(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            InitializeComponent();
        }

        #region AddIn Express Automatic Code

        // Required by Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by AddIn Express
        // It can be modified using AddIn Express Form Designer.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerScan = new System.Windows.Forms.Timer(this.components);
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.ContextMenuHeader = new AddinExpress.IE.ADXIEContextMenuCommandItem(this.components);
            this.adxieKeyboardShortcutReloadConfig = new AddinExpress.IE.ADXIEKeyboardShortcut(this.components);
            // 
            // timerScan
            // 
            this.timerScan.Interval = 2000;
            this.timerScan.Tick += new System.EventHandler(this.timerScan_Tick);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Interval = 1;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // ContextMenuHeader
            // 
            this.ContextMenuHeader.Caption = "Ginger";
            this.ContextMenuHeader.Items = null;
            this.ContextMenuHeader.OwnerDraw = true;
            this.ContextMenuHeader.Visible = false;
            this.ContextMenuHeader.OnClick += new AddinExpress.IE.ADXIEMenuItemClick_EventHandler(this.ContextMenuHeader_OnClick);
            this.ContextMenuHeader.OnDrawMenuItem += new AddinExpress.IE.ADXIEDrawMenuItem_EventHandler(this.ContextMenuHeader_OnDrawMenuItem);
            this.ContextMenuHeader.OnMeasureMenuItem += new AddinExpress.IE.ADXIEMeasureMenuItem_EventHandler(this.ContextMenuHeader_OnMeasureMenuItem);
            // 
            // adxieKeyboardShortcutReloadConfig
            // 
            this.adxieKeyboardShortcutReloadConfig.ShortcutText = "Ctrl+Shift+R";
            this.adxieKeyboardShortcutReloadConfig.OnAction += new AddinExpress.IE.ADXIEKeyboardShortcut_EventHandler(this.adxieKeyboardShortcutReloadConfig_OnAction);
            // 
            // this
            // 
            this.ContextMenu.Add(this.ContextMenuHeader);
            this.HandleShortcuts = true;
            this.LoadInMainProcess = false;
            this.ModuleName = "Ginger Grammar & Spell Checker";
            this.BeforeNavigate2 += new AddinExpress.IE.ADXIEBeforeNavigate2_EventHandler(this.IEModule_BeforeNavigate2);
            this.DocumentComplete += new AddinExpress.IE.ADXIEDocumentComplete_EventHandler(this.IEModule_DocumentComplete);
            this.OnConnect += new AddinExpress.IE.ADXIEConnect_EventHandler(this.IEModule_OnConnect);
            this.OnDisconnect += new System.EventHandler(this.IEModule_OnDisconnect);
            this.OnSendMessage += new AddinExpress.IE.ADXIESendMessage_EventHandler(this.IEModule_OnSendMessage);
            this.OnCreateContextMenu += new System.EventHandler(this.IEModule_OnCreateContextMenu);

        }

        /// <summary>
        /// Creates the container lazily, because the dynamic menu items built in the context-menu
        /// handler are created inside it.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            return components;
        }

        /// <summary>
        /// Called during COM registration of the assembly; it delegates to Add-in Express, which
        /// records the type as an IE module.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterIEModule(System.Type t)
        {
            AddinExpress.IE.ADXIEModule.RegisterIEModuleInternal(t);
        }

        /// <summary>
        /// Reverse of RegisterIEModule, run during COM unregistration.
        /// </summary>
        [ComUnregisterFunction()]
        public static void UnregisterIEModule(System.Type t)
        {
            AddinExpress.IE.ADXIEModule.UnregisterIEModuleInternal(t);
        }

        /// <summary>
        /// Null when the host object does not implement the WebBrowser interface; the Navigate
        /// calls in the click handlers rely on it being non-null.
        /// </summary>
        public Interop.SHDocVw.WebBrowser IEApp
        {
            get { return IEObj as Interop.SHDocVw.WebBrowser; }
        }

        /// <summary>
        /// The getter can throw COM or reflection errors once the page is gone, so callers should
        /// go through GetDocument, which turns those errors into null.
        /// </summary>
        internal myhtml.IHTMLDocument2 HTMLDocument
        {
            get { return HTMLDocumentObj as myhtml.IHTMLDocument2; }
        }

        #endregion AddIn Express Automatic Code

        internal Speller Speller
        {
            get { return speller; }
        }

        internal ServicesProxy Services
        {
            get { return services; }
        }

        /// <summary>
        /// Runs once per browser connection. It builds the per-module helpers and joins the
        /// process-wide listener window.
        /// </summary>
        private void IEModule_OnConnect(
            object sender,
            int threadId)
        {
            if (Log.IsInitialized())
            {
                Log.Main.Debug("Enter.");
            }
            // Set before the try block, so the version is recorded even if helper creation fails.
            BrowserVersion = IEVersion;
            try
            {
                // Counted before anything can throw, as OnDisconnect always counts down.
                g_nConnectedModules++;
                services = new ServicesProxy();
                speller = new Speller(this);
                editables = new EditablesManager(this);

                // OnDisconnect removes this handler with a new delegate instance; that works
                // because delegates compare equal by target and method.
                SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(OnPowerModeChanged);

                // One listener window serves all modules in the process, since it is static; it is
                // created by the first module to connect and kept until the last one disconnects.
                if (g_oWinListener == null)
                    g_oWinListener = new MyNativeWindowListener();

            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Releases the per-module helpers and, for the last module in the process, the shared
        /// listener window.
        /// </summary>
        private void IEModule_OnDisconnect(
            object sender,
            EventArgs e)
        {
            Log.Main.Debug("Enter.");
            try
            {
                // Editables is null while a transaction is in progress or the product is disabled;
                // services and speller are created together in OnConnect, so a non-null speller
                // means services exists too.
                if (editables != null)
                    editables.Cleanup();
                if (speller != null)
                {
                    speller.Cleanup();
                    services.Cleanup();
                }

                SystemEvents.PowerModeChanged -= new PowerModeChangedEventHandler(OnPowerModeChanged);

                // The shared listener window is destroyed once the last module in the process
                // disconnects; the reference is cleared first, so a later connect creates a new one.
                if (--g_nConnectedModules == 0 && g_oWinListener != null)
                {
                    MyNativeWindowListener listener = g_oWinListener;
                    g_oWinListener = null;
                    listener.DestroyHandle();
                }
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Only logs the power event; a resume is logged at warning level so it stands out next to
        /// later failures.
        /// </summary>
        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            Log.Main.Info("Enter, event={0}.", e.Mode.ToString());

            if (e.Mode == PowerModes.Resume)
                Log.Main.Warn("Resume from suspend or hibernate!");
        }

        /// <summary>
        /// Only logs navigation; scanning is triggered later, by DocumentComplete.
        /// </summary>
        private void IEModule_BeforeNavigate2(AddinExpress.IE.ADXIEBeforeNavigate2EventArgs e)
        {
            if (Log.IsInitialized())
            {
                Log.Main.Debug("Enter, e.Url={0}", e.Url);
            }
        }

        /// <summary>
        /// Starting the scan timer again after every completed document (frames included) makes
        /// sure the new page gets scanned.
        /// </summary>
        private void IEModule_DocumentComplete(object pDisp, string url)
        {
            if (Log.IsInitialized())
            {
                Log.Main.Debug("Enter, url={0}", url);
            }
            try
            {
                // Scan again, in case entered editable too late
                timerScan.Interval = 1000;
                // The first tick fires after 1000 ms; the tick handler then resets the interval to
                // 2000 ms for later polls.
                timerScan.Start();
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Entry point for other classes to request a refresh after content changes; the request is
        /// throttled by ScheduleUpdate.
        /// </summary>
        internal void NotifyChange()
        {
            Log.Main.Debug("Enter.");
            ScheduleUpdate();
        }

        /// <summary>
        /// Throttles updates so that heavy passes cannot run back-to-back, and ignores the request
        /// if an update is already pending.
        /// </summary>
        private void ScheduleUpdate()
        {
            Log.Main.Debug("Enter.");
            if (timerUpdate.Enabled)
            {
                return;
            }
            // Waits until ticks, capped at 5000 ms. For example, if the last update took 40 ms,
            // ticks was set 200 ms after its end; a request 50 ms later gives 150 ms.
            long interval_msec = Math.Min(5000L, (ticks - DateTime.UtcNow.Ticks) / TimeSpan.TicksPerMillisecond);
            // Once the throttle window has passed (including the initial ticks of 0), the update
            // runs synchronously instead of going through the timer.
            if (interval_msec <= 0)
            {
                timerUpdate_Tick(null, null);
                return;
            }
            // The cast cannot overflow, because Math.Min caps the value at 5000.
            timerUpdate.Interval = (int)interval_msec;
            timerUpdate.Start();
            Log.Main.Debug("Started timer, timerUpdate.Interval={0}.", timerUpdate.Interval);
        }

        /// <summary>
        /// Performs one throttled update pass: it checks for a transaction or disabled state,
        /// maintains the editables, and then sets the next throttle deadline.
        /// </summary>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            Log.Main.Debug("Enter.");
            try
            {
                // Stopped first so that the timer acts as one-shot; ScheduleUpdate tests Enabled
                // to see whether an update is still pending.
                timerUpdate.Stop();
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                bool isDisabled = false;

                services.IsProductDisabled(out isDisabled);

                // Same gate as in timerScan_Tick: an open external transaction or a disabled
                // product discards all editable tracking.
                if (g_oWinListener.InTransaction || isDisabled)
                {
                    Log.Main.Debug("m_bInExtrenalEditTransaction == true");
                    if (editables != null)
                    {
                        editables.Cleanup();
                        editables = null;
                    }
                }
                else
                {
                    // Rebuilds the manager after a transaction ends or the product is enabled
                    // again; existing fields are rediscovered by the next scan tick.
                    if (editables == null)
                        editables = new EditablesManager(this);

                    MaintainEditables();
                }

                stopwatch.Stop();
                // Sets the next allowed update to five times this pass's duration from now; for
                // example, a 30 ms pass blocks immediate updates for 150 ms.
                ticks = DateTime.UtcNow.Ticks + stopwatch.ElapsedMilliseconds * TimeSpan.TicksPerMillisecond * 5;
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Called from each scan tick, but the static product_version makes the lookup and log
        /// happen only once per process.
        /// </summary>
        private void Inits()
        {
            if (product_version == null)
            {
                product_version = VersionInfo.GetVersion("adxloader.dll");
                // Logged at error level so it survives strict log filters; the message tag marks
                // it as informational.
                Log.Main.Error("[NOT-ERROR] Seamless IE version = '{0}', IE version = '{1}'.", product_version, Utils.GetIEVersion());
            }

        }

        /// <summary>
        /// Periodic scan: it finds new editable fields in the current document and then runs a
        /// maintenance pass on them.
        /// </summary>
        private void timerScan_Tick(object sender, EventArgs e)
        {
            Log.Cron.Trace("Enter.");
            try
            {
                // Restores the regular poll interval after the shorter first tick set by
                // DocumentComplete.
                timerScan.Interval = 2000;
                myhtml.IHTMLDocument2 doc = GetDocument();

                // No usable document (not loaded yet, or already torn down): this tick is skipped
                // and the timer keeps running.
                if (doc == null)
                    return;

                Inits();
                // Called on every tick before the disabled check, so the service instances exist
                // for IsProductDisabled and the license calls.
                services.CreateInstances();

                bool isDisabled = false;

                services.IsProductDisabled(out isDisabled);

                if (g_oWinListener.InTransaction || isDisabled)
                {
                    Log.Main.Debug("m_bInExtrenalEditTransaction == true");
                    if (editables != null)
                    {
                        editables.Cleanup();
                        editables = null;
                    }
                }
                else
                {
                    if (editables == null)
                        editables = new EditablesManager(this);

                    // Only newly found editables make the license status be requested again,
                    // through GetLicenseStatus(true) below.
                    bool foundNewEditables = editables.FindNewEditables(doc);
                    editables.WorkaroundRTLBug();
                    MaintainEditables();
                    if (foundNewEditables)
                        Services.GetLicenseStatus(true);
                }
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug())
                    throw;
            }
        }

        /// <summary>
        /// Requests an update by posting WM_SPELL to this module, so that ScheduleUpdate runs from
        /// the module's own message handler and not from the caller.
        /// </summary>
        internal void NotifySpell()
        {
            Log.Main.Debug("Enter.");
            SendMessage(WM_SPELL, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Receives messages sent by SendMessage; only WM_SPELL is acted on, and any other message
        /// number is ignored.
        /// </summary>
        private void IEModule_OnSendMessage(AddinExpress.IE.ADXIESendMessageEventArgs e)
        {
            Log.Main.Debug("Enter.");
            try
            {
                int message = e.Message;
                if (message == WM_SPELL)
                    ScheduleUpdate();

            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug())
                    throw;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the document object has become invalid; every
        /// caller in this class checks for null.
        /// </summary>
        internal myhtml.IHTMLDocument2 GetDocument()
        {
            try
            {
                return HTMLDocument;
            }
            catch (TargetInvocationException te)
            {
                Log.Main.WarnException("Document no longer valid.", te);
                return null;
            }
            catch (COMException ce)
            {
                Log.Main.WarnException("Document no longer valid.", ce);
                return null;
            }
        }

        /// <summary>
        /// Builds a markup pointer at the document's current caret. It returns null when there is
        /// no document, and the context-menu code passes that result on as is.
        /// </summary>
        internal myhtml.IMarkupPointer GetCaretPointer()
        {
            myhtml.IHTMLDocument2 doc = GetDocument();
            if (doc == null)
            {
                return null;
            }
            // Both interfaces are obtained by casting the same document object to the MSHTML
            // display and markup service interfaces.
            myhtml.IDisplayServices display_services = doc as myhtml.IDisplayServices;
            myhtml.IMarkupServices markup_services = doc as myhtml.IMarkupServices;
            myhtml.IHTMLCaret caret;
            display_services.GetCaret(out caret);
            myhtml.IMarkupPointer caret_pointer;
            markup_services.CreateMarkupPointer(out caret_pointer);
            // The caret is moved into a newly created pointer, so the caller owns a pointer that
            // later caret movement does not change.
            caret.MoveMarkupPointerToCaret(caret_pointer);
            return caret_pointer;
        }

        /// <summary>
        /// Rebuilds the dynamic part of the context menu for the correction under the caret. The
        /// header and dynamic items are shown only when an active correction is found.
        /// </summary>
        private void IEModule_OnCreateContextMenu(object sender, EventArgs e)
        {
            Log.Main.Info("Enter.");
            try
            {
                // Make sure that we're timely even if a sync (not async) event happened
                MaintainEditables();

                // Remember initial number of context menu items
                if (initial_menu_items < 0)
                    initial_menu_items = ContextMenu.Count;

                // Hidden before any early return, so menus opened outside a correction show no
                // header.
                ContextMenuHeader.Visible = false;

                // Remove menu items from the bottom (up to the initial count) to avoid duplicate items in subsequent calls
                // Removed items are disposed too, which takes them out of the components container.
                while (ContextMenu.Count > initial_menu_items)
                {
                    ADXIEContextMenuItem removed = ContextMenu[initial_menu_items];
                    ContextMenu.RemoveAt(initial_menu_items);
                    removed.Dispose();
                }

                // The caret position, not the mouse position, decides which correction the menu
                // refers to.
                myhtml.IMarkupPointer position = GetCaretPointer();
                // Editables is null while a transaction is in progress or the product is disabled.
                Correction correction = editables == null ? null : editables.FindCorrection(position);
                if (correction == null)
                {
                    Log.Main.Info("Correction not found.");
                    return;
                }

                // Corrections in an editable that is no longer active get no menu, although the
                // usage report below is skipped as well.
                if (!correction.GetSentence().Editable.IsActive())
                    return;

                Services.ReportContextMenuOpened
                (
                    correction.Error,
                    correction.GetSentence().NormalText,
                    correction.OriginalInfo.MistakeTextFromIndex,
                    correction.OriginalInfo.MistakeTextToIndex,
                    correction.Info.CorrectionType.ToString()
                );

                // The stored pointer is the one the click handlers read back through
                // editables.GetCaretPointer, so they act on this correction even after the caret
                // moves.
                editables.SetCaretPointer(position);
                // Attach to mouse up, in case the user wants to move caret without fixing
                editables.AttachOnContextMenu(position);

                // Positions are numbered consecutively from 0: header, then suggestions, then the
                // items from AddResidentItems, which continue from the returned counter value.
                int pos = 0;
                ContextMenuHeader.Position = pos++;
                ContextMenuHeader.Visible = true;

                // A placeholder line with no click handler, so an empty suggestion list still
                // shows something under the header.
                if (correction.Suggestions.Length == 0)
                {
                    ADXIEContextMenuCommandItem header = new ADXIEContextMenuCommandItem(components);
                    header.Position = pos++;
                    header.Caption = "No suggestion";
                    header.Items = null;
                    ContextMenu.Add(header);
                }

                foreach (ginger.Suggestion suggestion in correction.Suggestions)
                {
                    ADXIEContextMenuCommandItem menu_item = new ADXIEContextMenuCommandItem(components);

                    menu_item.Position = pos++;
                    menu_item.Items = null;
                    // Case for a one-character mistake whose suggestion is the same character
                    // after trimming; its caption gets the AddSpace setting appended and a handler
                    // that trims it back.
                    if ((correction.Error.Length == 1) && (suggestion.Text.Trim() == correction.Error))
                    {
                        menu_item.Caption = suggestion.Text + Settings.Default.AddSpace; ;
                        menu_item.OnClick += new ADXIEMenuItemClick_EventHandler(ContextMenuSuggestionSpace_OnClick);
                    }
                    else
                    {
                        menu_item.Caption = suggestion.Text;
                        menu_item.OnClick += new ADXIEMenuItemClick_EventHandler(ContextMenuSuggestion_OnClick);
                    }

                    menu_item.OwnerDraw = true;
                    // Suggestions whose text equals the first suggestion's text are drawn bold;
                    // the rest use regular weight.
                    menu_item.OnDrawMenuItem += (suggestion.Text == correction.Suggestions[0].Text ?
                        new ADXIEDrawMenuItem_EventHandler(ContextMenuItem_OnDrawMenuItem_Primary) :
                        new ADXIEDrawMenuItem_EventHandler(ContextMenuItem_OnDrawMenuItem_Auxiliary));

                    Log.Main.Info("Add menu item, suggestion.Text='{0}'.", suggestion.Text);
                    ContextMenu.Add(menu_item);
                    // The limit is checked against the whole menu, including the initial items.
                    // For example, with one initial item and MaxSuggestions 5, at most five
                    // suggestions are added.
                    if (ContextMenu.Count > Settings.Default.MaxSuggestions)
                    {
                        break;
                    }
                }

                // Add to dictionary is offered only when exactly one mistake word is recorded, it
                // is non-null, and it allows personal-dictionary additions.
                bool spelling = false;
                if
                (
                    (correction.Info.MistakeWordInfos != null) &&
                    (correction.Info.MistakeWordInfos.Length == 1) &&
                    (correction.Info.MistakeWordInfos[0] != null)
                )
                {
                    spelling = correction.Info.MistakeWordInfos[0].CanAddToPersonalDictionary;
                }
                AddResidentItems(spelling, pos);

            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Appends the fixed actions after the suggestions, starting at the given position. Ignore
        /// is always added, Add to dictionary only for spelling mistakes, Buy Now only for trial
        /// licenses, and a separator closes the group.
        /// </summary>
        private void AddResidentItems(bool spelling, int position)
        {
            ADXIEContextMenuCommandItem menu_item = new ADXIEContextMenuCommandItem(components);
            menu_item.Position = position++;
            menu_item.Caption = "Ignore correction";
            menu_item.Items = null;
            menu_item.OnClick += new ADXIEMenuItemClick_EventHandler(ContextMenuIgnore_OnClick);
            menu_item.OwnerDraw = true;
            menu_item.OnDrawMenuItem += new ADXIEDrawMenuItem_EventHandler(ContextMenuItem_OnDrawMenuItem_Override);
            ContextMenu.Add(menu_item);

            if (spelling)
            {
                menu_item = new ADXIEContextMenuCommandItem(components);
                menu_item.Position = position++;
                menu_item.Caption = "Add to dictionary";
                menu_item.Items = null;
                menu_item.OnClick += new ADXIEMenuItemClick_EventHandler(ContextMenuAdd2Dict_OnClick);
                menu_item.OwnerDraw = true;
                menu_item.OnDrawMenuItem += new ADXIEDrawMenuItem_EventHandler(ContextMenuItem_OnDrawMenuItem_Override);
                ContextMenu.Add(menu_item);
            }

            // The license state is queried each time a menu is built, so the Buy Now item follows
            // the current license.
            if (Services.IsLicenseTrial())
            {
                menu_item = new ADXIEContextMenuCommandItem(components);
                menu_item.Position = position++;
                menu_item.Caption = "Buy Now";
                menu_item.Items = null;
                menu_item.OnClick += new ADXIEMenuItemClick_EventHandler(ContextMenuBuy_OnClick);
                menu_item.OwnerDraw = true;
                menu_item.OnDrawMenuItem += new ADXIEDrawMenuItem_EventHandler(ContextMenuItem_OnDrawMenuItem_Override);
                ContextMenu.Add(menu_item);
            }

            // The closing separator gets the last position number.
            ADXIEContextMenuSeparatorItem separator_item = new ADXIEContextMenuSeparatorItem(components);
            separator_item.Position = position++;
            separator_item.Items = null;
            ContextMenu.Add(separator_item);
        }

        /// <summary>
        /// Trims the caption to its first two characters before applying it. For a one-character
        /// suggestion, that keeps the character plus the first character of the appended AddSpace
        /// setting.
        /// </summary>
        private void ContextMenuSuggestionSpace_OnClick(object sender, object eventObject)
        {
            ADXIEContextMenuCommandItem menu_item = sender as ADXIEContextMenuCommandItem;
            menu_item.Caption = menu_item.Caption.Substring(0, 2);
            ContextMenuSuggestion_OnClick(sender, eventObject);
        }

        /// <summary>
        /// Applies the clicked suggestion at the correction recorded when the menu opened.
        /// </summary>
        private void ContextMenuSuggestion_OnClick(object sender, object eventObject)
        {
            Log.Main.Info("Enter.");
            try
            {
                // Make sure that we're timely even if a sync (not async) event happened
                MaintainEditables();
                ADXIEContextMenuCommandItem menuItem = sender as ADXIEContextMenuCommandItem;
                // The caption text is what gets applied, so any change to the caption format also
                // changes the inserted text.
                editables.SetSuggestion(editables.GetCaretPointer(), menuItem.Caption);
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Opens the LearningURL setting, with the user value from the services filled in as its
        /// format argument, in the current frame.
        /// </summary>
        private void ContextMenuExplain_OnClick(object sender, object eventObject)
        {
            Log.Main.Info("Enter.");
            try
            {
                string url = string.Format(Settings.Default.LearningURL, Services.GetGingerUser());
                // The navigation flags are passed to Navigate unchanged; the same value is used by
                // the other navigating handlers.
                object dummy = 2048;
                object targetFrameName = "_self";
                object postData = null;
                object headers = null;
                IEApp.Navigate(url, ref dummy, ref targetFrameName, ref postData, ref headers);
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Asks the services for the purchase URL and opens it in the current frame.
        /// </summary>
        private void ContextMenuBuy_OnClick(object sender, object eventObject)
        {
            Log.Main.Info("Enter.");
            try
            {
                string url = Services.GetBuyURL();
                object dummy = 2048;
                object targetFrameName = "_self";
                object postData = null;
                object headers = null;
                IEApp.Navigate(url, ref dummy, ref targetFrameName, ref postData, ref headers);
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Marks the correction recorded when the menu opened as ignored.
        /// </summary>
        private void ContextMenuIgnore_OnClick(object sender, object eventObject)
        {
            Log.Main.Info("Enter.");
            try
            {
                // Make sure that we're timely even if a sync (not async) event happened
                MaintainEditables();
                editables.IgnoreCorrection(editables.GetCaretPointer());
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Adds the mistaken word of the correction recorded when the menu opened to the
        /// dictionary.
        /// </summary>
        private void ContextMenuAdd2Dict_OnClick(object sender, object eventObject)
        {
            Log.Main.Info("Enter.");
            try
            {
                // Make sure that we're timely even if a sync (not async) event happened
                MaintainEditables();
                editables.AddToDictionary(editables.GetCaretPointer());
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// One maintenance pass: segmentation, then spelling for the editables if they exist, then
        /// correction processing by the speller. It is shared by the timers and the menu handlers.
        /// </summary>
        private void MaintainEditables()
        {
            // The counter is used and then incremented, so the first pass is tagged 0; the key is
            // removed at the end so later log lines are not tagged.
            NLog.MDC.Set("maintenance", (maintenance_counter++).ToString());

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            if (editables != null)
            {
                editables.UpdateSegmentation();
                editables.UpdateSpelling();
            }

            speller.ProcessCorrections();

            stopwatch.Stop();
            // Only passes longer than 10 ms are logged, to the timing log.
            if (stopwatch.ElapsedMilliseconds > 10)
                Log.Time.Info("Time elapsed: {0} ms.", stopwatch.ElapsedMilliseconds);

            NLog.MDC.Remove("maintenance");
        }

        /// <summary>
        /// Returns true only when the services report a non-empty user name. If the services
        /// library is missing, it returns false now and on all later calls.
        /// </summary>
        internal bool VerifyUser()
        {
            if (failed_verify_user)
                return false;

            try
            {
                return (services.GetGingerUser() != "");
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Log.Main.ErrorException("Failed to load Ginger services library.", ex);
                // Set only for FileNotFoundException; other exceptions propagate to the caller and
                // do not set the latch.
                failed_verify_user = true;
                return false;
            }
        }

        /// <summary>
        /// Owner-draw handler for the primary suggestion, in bold menu text.
        /// </summary>
        private void ContextMenuItem_OnDrawMenuItem_Primary(object sender, AddinExpress.IE.ADXIEDrawMenuItemEventArgs e)
        {
            try
            {
                DrawMenuItem(sender, e, SystemColors.MenuText, FontStyle.Bold);
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Owner-draw handler for the other suggestions, in regular weight.
        /// </summary>
        private void ContextMenuItem_OnDrawMenuItem_Auxiliary(object sender, AddinExpress.IE.ADXIEDrawMenuItemEventArgs e)
        {
            try
            {
                DrawMenuItem(sender, e, SystemColors.MenuText, FontStyle.Regular);
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Owner-draw handler for the fixed action items; it currently draws the same way as the
        /// other suggestions.
        /// </summary>
        private void ContextMenuItem_OnDrawMenuItem_Override(object sender, AddinExpress.IE.ADXIEDrawMenuItemEventArgs e)
        {
            try
            {
                DrawMenuItem(sender, e, SystemColors.MenuText, FontStyle.Regular);
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Draws one owner-drawn item: the library's highlight background when selected, otherwise
        /// a plain menu-coloured fill, with the item text on top.
        /// </summary>
        private void DrawMenuItem(object sender, AddinExpress.IE.ADXIEDrawMenuItemEventArgs e, Color color, FontStyle style)
        {
            Log.Main.Debug("Enter.");
            try
            {
                AddinExpress.IE.IMenuItem item = (AddinExpress.IE.IMenuItem)sender;
                Graphics graphics = Graphics.FromHdc(e.HDC);
                if (graphics == null)
                {
                    Log.Main.Warn("Failed to create Graphics instance.");
                    return;
                }

                // Selected items are drawn in white on the highlight background, whatever color
                // the caller passed.
                if (e.Selected)
                    color = Color.White;

                Font font = new Font(SystemInformation.MenuFont, style);
                SolidBrush background = new SolidBrush(SystemColors.Menu);
                SolidBrush foreground = new SolidBrush(color);
                try
                {
                    // Selection highlighting is left to Add-in Express, so it matches the system
                    // menu style; unselected items are filled by hand.
                    if (e.Selected)
                        e.DrawMenuItem(AddinExpress.IE.ADXIEDrawMenuItemEventArgs.ADXIEMenuItemElement.Background);
                    else
                        graphics.FillRectangle(background, e.ItemRect);

                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;

                    // The text rectangle is stretched to the item's right edge and moved 1 pixel
                    // left, so long suggestions are not clipped before the edge.
                    Rectangle text_rectangle = e.TextRect;
                    text_rectangle.Width += e.ItemRect.Right - e.TextRect.Right;
                    text_rectangle.X -= 1;
                    graphics.DrawString(item.Text, font, foreground, text_rectangle, format);
                }
                finally
                {
                    foreground.Dispose();
                    background.Dispose();
                    font.Dispose();
                    graphics.Dispose();
                }
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// Draws the branded header from bitmap resources, using the rollover set while the item is
        /// selected.
        /// </summary>
        private void ContextMenuHeader_OnDrawMenuItem(object sender, AddinExpress.IE.ADXIEDrawMenuItemEventArgs e)
        {
            Log.Main.Debug("Enter.");
            try
            {
                Graphics graphics = Graphics.FromHdc(e.HDC);
                if (graphics == null)
                {
                    Log.Main.Warn("Failed to create Graphics instance.");
                    return;
                }
                try
                {
                    Bitmap background = e.Selected ? Images.green_header_rollover : Images.green_header;
                    Bitmap logo = e.Selected ? Images.green_header_logo_rollover : Images.green_header_logo;
                    Bitmap envelope = e.Selected ? Images.green_header_envelope_rollover : Images.green_header_envelope;
                    TextureBrush brush = new TextureBrush(background);
                    try
                    {
                        // The fill stops MenuHeaderBottomMargin pixels above the item's bottom,
                        // leaving a strip below the header that is not painted.
                        graphics.FillRectangle(brush,
                            e.ItemRect.Left, e.ItemRect.Top,
                            e.ItemRect.Width, e.ItemRect.Height - Settings.Default.MenuHeaderBottomMargin);
                        graphics.DrawImage(logo, e.ItemRect.Left, e.ItemRect.Top, logo.Width, logo.Height);
                        // The envelope image is right-aligned; the logo is drawn at the top-left
                        // corner.
                        graphics.DrawImage(envelope,
                            e.ItemRect.Right - envelope.Width, e.ItemRect.Top,
                            envelope.Width, envelope.Height);
                    }
                    finally
                    {
                        brush.Dispose();
                    }
                }
                finally
                {
                    graphics.Dispose();
                }
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug()) throw;
            }
        }

        /// <summary>
        /// The header height is the background image height plus the bottom margin, which keeps it
        /// consistent with the fill done in the draw handler.
        /// </summary>
        private void ContextMenuHeader_OnMeasureMenuItem(object sender, AddinExpress.IE.ADXIEMeasureMenuItemEventArgs e)
        {
            try
            {
                e.ItemHeight = Images.green_header.Height + Settings.Default.MenuHeaderBottomMargin;
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug())
                    throw;
            }
        }

        /// <summary>
        /// Opens the ContactURL setting in the current frame when the header is clicked.
        /// </summary>
        private void ContextMenuHeader_OnClick(object sender, object eventObject)
        {
            try
            {
                object dummy = 2048;
                object targetFrameName = "_self";
                object postData = null;
                object headers = null;
                IEApp.Navigate(Settings.Default.ContactURL, ref dummy, ref targetFrameName, ref postData, ref headers);
            }
            catch (Exception ex)
            {
                CrashReporter.Report(ex);
                if (Utils.IsDebug())
                    throw;
            }
        }

        /// <summary>
        /// Ctrl+Shift+R rereads the settings, so values read later (URLs, MaxSuggestions, AddSpace,
        /// header margin) take the reloaded values without restarting IE.
        /// </summary>
        private void adxieKeyboardShortcutReloadConfig_OnAction(object sender)
        {
            Settings.Default.Reload();
        }
    } // IEModule

    /// <summary>
    /// Hidden native window that holds the external-transaction flag shared by all modules in the
    /// process.
    /// </summary>
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    class MyNativeWindowListener : NativeWindow
    {
        /// <summary>
        /// The window reacts only to these two message numbers: the start message sets the flag and
        /// the end message clears it.
        /// </summary>
        private const int WM_GINGER_EXTERNAL_TRANSACTION_START = 0x80FA;
        private const int WM_GINGER_EXTERNAL_TRANSACTION_END = 0x80FB;

        /// <summary>
        /// Starts false; if window creation fails it stays false, because no messages can arrive.
        /// </summary>
        private bool m_bInTransaction = false;

        /// <summary>
        /// Creates the window at once; a failure is logged and swallowed, leaving an object without
        /// a handle.
        /// </summary>
        public MyNativeWindowListener()
        {
            Log.Main.Error("MyNativeWindowListener Enter.");
            try
            {
                CreateParams cp = new CreateParams();

                if (cp != null)
                {
                    // A fixed caption string; it is the only identifying value given to the window
                    // here.
                    cp.Caption = "{3659D35C-3446-46ee-946D-EC5A0E02AD26}";
                    // Popup style, 1x1 pixel at the screen origin; no visible flag is set.
                    cp.Style = unchecked((int)0x80000000); //WS_POPUP
                    cp.Height = 1;
                    cp.Width = 1;
                    cp.X = 0;
                    cp.Y = 0;

                    CreateHandle(cp);
                }

            }
            catch (Exception ex)
            {
                Log.Main.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Read by both IEModule timer ticks to decide whether to discard the editables.
        /// </summary>
        public bool InTransaction
        {
            get { return m_bInTransaction; }
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_GINGER_EXTERNAL_TRANSACTION_START:
                    {
                        m_bInTransaction = true;

                        break;
                    }

                case WM_GINGER_EXTERNAL_TRANSACTION_END:
                    {

                        m_bInTransaction = false;
                        break;
                    }
            }


            // listen to all Windows messages
            base.WndProc(ref m);
        }
    }
} // SeamlessIE
