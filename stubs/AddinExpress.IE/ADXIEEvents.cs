// Stands in for Add-in Express for Internet Explorer and IE's type library (Interop.SHDocVw),
// which can't be had here: the delegates and event arguments the module uses.
using System;
using System.Drawing;

namespace AddinExpress.IE
{
    public delegate void ADXIEConnect_EventHandler(object sender, int threadId);

    public delegate void ADXIEBeforeNavigate2_EventHandler(ADXIEBeforeNavigate2EventArgs e);

    public delegate void ADXIEDocumentComplete_EventHandler(object pDisp, string url);

    public delegate void ADXIESendMessage_EventHandler(ADXIESendMessageEventArgs e);

    public delegate void ADXIEMenuItemClick_EventHandler(object sender, object eventObject);

    public delegate void ADXIEDrawMenuItem_EventHandler(object sender, ADXIEDrawMenuItemEventArgs e);

    public delegate void ADXIEMeasureMenuItem_EventHandler(object sender, ADXIEMeasureMenuItemEventArgs e);

    public delegate void ADXIEKeyboardShortcut_EventHandler(object sender);

    public class ADXIEBeforeNavigate2EventArgs : EventArgs
    {
        public ADXIEBeforeNavigate2EventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }

    public class ADXIESendMessageEventArgs : EventArgs
    {
        public ADXIESendMessageEventArgs(int message, IntPtr wParam, IntPtr lParam)
        {
            Message = message;
            WParam = wParam;
            LParam = lParam;
        }

        public int Message { get; private set; }

        public IntPtr WParam { get; private set; }

        public IntPtr LParam { get; private set; }
    }

    public class ADXIEMeasureMenuItemEventArgs : EventArgs
    {
        public int ItemHeight { get; set; }

        public int ItemWidth { get; set; }
    }

    public class ADXIEDrawMenuItemEventArgs : EventArgs
    {
        public enum ADXIEMenuItemElement
        {
            Background
        }

        public ADXIEDrawMenuItemEventArgs(IntPtr hdc, Rectangle itemRect, Rectangle textRect, bool selected)
        {
            HDC = hdc;
            ItemRect = itemRect;
            TextRect = textRect;
            Selected = selected;
        }

        public IntPtr HDC { get; private set; }

        public Rectangle ItemRect { get; private set; }

        public Rectangle TextRect { get; private set; }

        public bool Selected { get; private set; }

        // Draws the element as the menu itself would: the background in the selection colour.
        public void DrawMenuItem(ADXIEMenuItemElement element)
        {
            using (Graphics graphics = Graphics.FromHdc(HDC))
            using (Brush brush = new SolidBrush(SystemColors.Highlight))
            {
                graphics.FillRectangle(brush, ItemRect);
            }
        }
    }
}
