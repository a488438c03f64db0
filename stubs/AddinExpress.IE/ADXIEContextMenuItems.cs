// Stands in for Add-in Express for Internet Explorer and IE's type library (Interop.SHDocVw),
// which can't be had here: the context-menu items and the keyboard shortcut.
using System.Collections.Generic;
using System.ComponentModel;

namespace AddinExpress.IE
{
    public interface IMenuItem
    {
        string Text { get; }
    }

    public abstract class ADXIEContextMenuItem : Component, IMenuItem
    {
        protected ADXIEContextMenuItem()
        {
            Visible = true;
        }

        protected ADXIEContextMenuItem(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public int Position { get; set; }

        public bool Visible { get; set; }

        // Sub-items; the module sets it to null.
        public List<ADXIEContextMenuItem> Items { get; set; }

        public abstract string Text { get; }
    }

    public class ADXIEContextMenuCommandItem : ADXIEContextMenuItem
    {
        public ADXIEContextMenuCommandItem()
        {
        }

        public ADXIEContextMenuCommandItem(IContainer container)
            : base(container)
        {
        }

        public string Caption { get; set; }

        public bool OwnerDraw { get; set; }

        public override string Text
        {
            get { return Caption; }
        }

        public event ADXIEMenuItemClick_EventHandler OnClick;

        public event ADXIEDrawMenuItem_EventHandler OnDrawMenuItem;

        public event ADXIEMeasureMenuItem_EventHandler OnMeasureMenuItem;

        internal void RaiseClick()
        {
            if (OnClick != null)
                OnClick(this, null);
        }

        internal void RaiseDraw(ADXIEDrawMenuItemEventArgs e)
        {
            if (OnDrawMenuItem != null)
                OnDrawMenuItem(this, e);
        }

        internal void RaiseMeasure(ADXIEMeasureMenuItemEventArgs e)
        {
            if (OnMeasureMenuItem != null)
                OnMeasureMenuItem(this, e);
        }
    }

    public class ADXIEContextMenuSeparatorItem : ADXIEContextMenuItem
    {
        public ADXIEContextMenuSeparatorItem()
        {
        }

        public ADXIEContextMenuSeparatorItem(IContainer container)
            : base(container)
        {
        }

        public override string Text
        {
            get { return string.Empty; }
        }
    }

    public class ADXIEKeyboardShortcut : Component
    {
        public ADXIEKeyboardShortcut()
        {
        }

        public ADXIEKeyboardShortcut(IContainer container)
        {
            container.Add(this);
        }

        public string ShortcutText { get; set; }

        public event ADXIEKeyboardShortcut_EventHandler OnAction;

        internal void RaiseAction()
        {
            if (OnAction != null)
                OnAction(this);
        }
    }
}
