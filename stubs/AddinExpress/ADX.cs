// Stand-in for Add-in Express (AddinExpress.MSO), which cannot be had here. Only the members the
// add-ins call. Every control joins the container it is made with, so OutlookHost finds the
// module's buttons, shortcuts and event components there and raises their events. COM
// registration with Office has no counterpart here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public enum ADXOfficeHostApp { ohaOutlook }
    public enum ADXMsoButtonStyle { adxMsoButtonIcon, adxMsoButtonIconAndCaption }
    public enum ADXOlExplorerItemTypes { olContactItem }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXAction_EventHandler(object sender);
    public delegate void ADXOlNewMailEx_EventHandler(object sender, string entryIDCollection);
    public delegate void ADXOlItemSend_EventHandler(object sender, ADXOlItemSendEventArgs e);
    public delegate void ADXOlExplorer_EventHandler(object sender, object explorer);

    public class ADXAddinModule : Component
    {
        /// <summary>
        /// In this stub the value is null until something assigns it, whereas in Add-in Express the
        /// framework supplies the host's application object.
        /// </summary>
        public object HostApplication { get; set; }
        public string AddinName { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public bool RegisterForAllUsers { get; set; }

        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;

        public virtual IContainer GetContainer() { return null; }
        public virtual void UninstallControls() { }
        public static void ADXRegister(Type t) { }
        public static void ADXUnregister(Type t) { }

        /// <summary>Called by the host once the add-in is loaded.</summary>
        public void RaiseStartupComplete() { AddinStartupComplete?.Invoke(this, EventArgs.Empty); }
        /// <summary>Called by the host before it exits.</summary>
        public void RaiseBeginShutdown() { AddinBeginShutdown?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Base of every command-bar item: joins the container it is made with.</summary>
    public class ADXComponent : Component
    {
        public ADXComponent(IContainer container) { container?.Add(this); }
    }

    public class ADXBaseControlCollection : List<ADXCommandBarControl> { }

    public class ADXCommandBarControl : ADXComponent
    {
        public ADXCommandBarControl(IContainer container) : base(container) { }
        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton(IContainer container) : base(container) { }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }
        public string TooltipText { get; set; }
        public string ShortcutText { get; set; }
        public ADXOlExplorerItemTypes OlExplorerItemTypes { get; set; }
        public event ADXClick_EventHandler Click;
        public void RaiseClick() { Click?.Invoke(this); }
    }

    public class ADXCommandBarPopup : ADXCommandBarControl
    {
        public ADXCommandBarPopup(IContainer container) : base(container) { }
        public ADXBaseControlCollection Controls { get; } = new ADXBaseControlCollection();
    }

    public class ADXCommandBar : ADXComponent
    {
        public ADXCommandBar(IContainer container) : base(container) { }
        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public ADXBaseControlCollection Controls { get; } = new ADXBaseControlCollection();
    }

    public class ADXOlExplorerCommandBar : ADXCommandBar
    {
        public ADXOlExplorerCommandBar(IContainer container) : base(container) { }
        public ADXOlExplorerItemTypes ItemTypes { get; set; }
    }

    public class ADXOlInspectorCommandBar : ADXCommandBar
    {
        public ADXOlInspectorCommandBar(IContainer container) : base(container) { }
        public bool UseForRibbon { get; set; }
    }

    public class ADXKeyboardShortcut : ADXComponent
    {
        public ADXKeyboardShortcut(IContainer container) : base(container) { }
        public string ShortcutText { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public event ADXAction_EventHandler Action;
        public void RaiseAction() { Action?.Invoke(this); }
    }

    public class ADXOlItemSendEventArgs : EventArgs
    {
        public ADXOlItemSendEventArgs(object item) { Item = item; }
        public object Item { get; }
    }

    public class ADXOutlookAppEvents : ADXComponent
    {
        public ADXOutlookAppEvents(IContainer container) : base(container) { }
        public event ADXOlNewMailEx_EventHandler NewMailEx;
        public event ADXOlItemSend_EventHandler ItemSend;
        public event ADXOlExplorer_EventHandler ExplorerClose;
        public void RaiseNewMailEx(string entryIDCollection) { NewMailEx?.Invoke(this, entryIDCollection); }
        public void RaiseItemSend(ADXOlItemSendEventArgs e) { ItemSend?.Invoke(this, e); }
        public void RaiseExplorerClose(object explorer) { ExplorerClose?.Invoke(this, explorer); }
    }
}
