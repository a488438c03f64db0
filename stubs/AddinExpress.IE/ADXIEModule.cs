// Stands in for Add-in Express for Internet Explorer and IE's type library (Interop.SHDocVw),
// which can't be had here: the module base class, with public calls through which a host
// plays the browser's part.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.IE
{
    public class ADXIEModule : Component
    {
        private const string BrowserHelperObjectsKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
        private const int IconColumnWidth = 20;
        private const int AcceleratorColumnWidth = 16;

        private readonly List<ADXIEContextMenuItem> contextMenu = new List<ADXIEContextMenuItem>();
        private Control guiThread;

        public class ADXIEContextMenuCommandDispatcher
        {
        }

        public class ADXIECommandDispatcher
        {
        }

        public event ADXIEConnect_EventHandler OnConnect;
        public event EventHandler OnDisconnect;
        public event ADXIEBeforeNavigate2_EventHandler BeforeNavigate2;
        public event ADXIEDocumentComplete_EventHandler DocumentComplete;
        public event ADXIESendMessage_EventHandler OnSendMessage;
        public event EventHandler OnCreateContextMenu;

        // The browser the module is connected to.
        public object IEObj { get; private set; }

        // The browser's current document.
        public object HTMLDocumentObj
        {
            get
            {
                Interop.SHDocVw.IWebBrowser2 browser = IEObj as Interop.SHDocVw.IWebBrowser2;
                return browser == null ? null : browser.Document;
            }
        }

        public int IEVersion { get; private set; }

        public List<ADXIEContextMenuItem> ContextMenu
        {
            get { return contextMenu; }
        }

        public bool HandleShortcuts { get; set; }

        public bool LoadInMainProcess { get; set; }

        public string ModuleName { get; set; }

        public virtual IContainer GetContainer()
        {
            return null;
        }

        // Delivers OnSendMessage on the thread that connected the module and waits for it, as a
        // sent window message does, even when called from another thread.
        public void SendMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            ADXIESendMessageEventArgs e = new ADXIESendMessageEventArgs(msg, wParam, lParam);
            if (guiThread != null && guiThread.InvokeRequired)
                guiThread.Invoke(new Action(() => RaiseSendMessage(e)));
            else
                RaiseSendMessage(e);
        }

        public static void RegisterIEModuleInternal(Type t)
        {
            Registry.LocalMachine.CreateSubKey(BrowserHelperObjectKey(t)).Close();
        }

        public static void UnregisterIEModuleInternal(Type t)
        {
            Registry.LocalMachine.DeleteSubKeyTree(BrowserHelperObjectKey(t), false);
        }

        // Host side: connects the module to a browser (an Interop.SHDocVw.IWebBrowser2) on the
        // calling thread, which becomes the module's GUI thread.
        public void Connect(object browser, int ieVersion)
        {
            IEObj = browser;
            IEVersion = ieVersion;
            if (guiThread != null)
                guiThread.Dispose();
            // A hidden control made on this thread, with its handle, carries SendMessage here.
            guiThread = new Control();
            guiThread.CreateControl();
            IntPtr handle = guiThread.Handle;
            if (OnConnect != null)
                OnConnect(this, Thread.CurrentThread.ManagedThreadId);
        }

        public void Disconnect()
        {
            if (OnDisconnect != null)
                OnDisconnect(this, EventArgs.Empty);
            IEObj = null;
            if (guiThread != null)
            {
                guiThread.Dispose();
                guiThread = null;
            }
        }

        public void RaiseBeforeNavigate2(string url)
        {
            if (BeforeNavigate2 != null)
                BeforeNavigate2(new ADXIEBeforeNavigate2EventArgs(url));
        }

        public void RaiseDocumentComplete(string url)
        {
            if (DocumentComplete != null)
                DocumentComplete(IEObj, url);
        }

        // Raises OnCreateContextMenu and returns the items to show, in Position order.
        public List<ADXIEContextMenuItem> ShowContextMenu()
        {
            if (OnCreateContextMenu != null)
                OnCreateContextMenu(this, EventArgs.Empty);
            return contextMenu.Where(item => item.Visible).OrderBy(item => item.Position).ToList();
        }

        public void ClickItem(ADXIEContextMenuItem item)
        {
            ADXIEContextMenuCommandItem command = item as ADXIEContextMenuCommandItem;
            if (command != null)
                command.RaiseClick();
        }

        // Returns the item's size: the caption's, changed by OnMeasureMenuItem for owner-drawn items.
        public Size MeasureItem(ADXIEContextMenuItem item)
        {
            ADXIEMeasureMenuItemEventArgs e = new ADXIEMeasureMenuItemEventArgs();
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                SizeF text = graphics.MeasureString(item.Text, SystemFonts.MenuFont);
                e.ItemWidth = (int)Math.Ceiling(text.Width) + IconColumnWidth + AcceleratorColumnWidth;
                e.ItemHeight = item is ADXIEContextMenuSeparatorItem ? 8 : SystemFonts.MenuFont.Height + 6;
            }
            ADXIEContextMenuCommandItem command = item as ADXIEContextMenuCommandItem;
            if (command != null && command.OwnerDraw)
                command.RaiseMeasure(e);
            return new Size(e.ItemWidth, e.ItemHeight);
        }

        // Owner-drawn items are drawn by OnDrawMenuItem on an HDC of the graphics; others get
        // plain menu drawing.
        public void DrawItem(ADXIEContextMenuItem item, Graphics g, Rectangle rect, bool selected)
        {
            Rectangle textRect = new Rectangle(rect.Left + IconColumnWidth, rect.Top,
                Math.Max(0, rect.Width - IconColumnWidth - AcceleratorColumnWidth), rect.Height);
            ADXIEContextMenuCommandItem command = item as ADXIEContextMenuCommandItem;
            if (command != null && command.OwnerDraw)
            {
                IntPtr hdc = g.GetHdc();
                try
                {
                    command.RaiseDraw(new ADXIEDrawMenuItemEventArgs(hdc, rect, textRect, selected));
                }
                finally
                {
                    g.ReleaseHdc(hdc);
                }
                return;
            }
            g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, rect);
            if (command == null)
            {
                int y = rect.Top + rect.Height / 2;
                g.DrawLine(SystemPens.ControlDark, textRect.Left, y, rect.Right, y);
                return;
            }
            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(item.Text, SystemFonts.MenuFont,
                    selected ? SystemBrushes.HighlightText : SystemBrushes.MenuText, textRect, format);
            }
        }

        // Raises OnAction on the module's keyboard shortcuts with the given text; returns whether
        // there was one.
        public bool PressShortcut(string shortcutText)
        {
            IContainer container = GetContainer();
            if (!HandleShortcuts || container == null)
                return false;
            ADXIEKeyboardShortcut[] shortcuts = container.Components.OfType<ADXIEKeyboardShortcut>()
                .Where(shortcut => shortcut.ShortcutText == shortcutText).ToArray();
            foreach (ADXIEKeyboardShortcut shortcut in shortcuts)
                shortcut.RaiseAction();
            return shortcuts.Length > 0;
        }

        private void RaiseSendMessage(ADXIESendMessageEventArgs e)
        {
            if (OnSendMessage != null)
                OnSendMessage(e);
        }

        private static string BrowserHelperObjectKey(Type t)
        {
            return BrowserHelperObjectsKey + @"\" + t.GUID.ToString("B").ToUpperInvariant();
        }
    }
}
