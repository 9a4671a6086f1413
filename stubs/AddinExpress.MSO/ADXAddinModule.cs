// Stand-in for the Add-in Express framework: the members the add-in calls, and the host side
// (Connect, Disconnect, PerformClick, Raise...) with which a host program drives a module.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXOlExplorer_EventHandler(object sender, object explorer);

    /// <summary>What a ribbon click handler gets: Context is the window (Explorer or Inspector) clicked in.</summary>
    public interface IRibbonControl
    {
        object Context { get; }
    }

    /// <summary>The ribbons a control appears on; only the bits a host looks at are named.</summary>
    [Flags]
    public enum ADXRibbons
    {
        OutlookMailRead = 0x1,
        OutlookExplorer = 0x1000000
    }

    public enum ADXRibbonXControlSize { Regular, Large }
    public enum ADXMsoButtonStyle { adxMsoButtonCaption, adxMsoButtonIcon, adxMsoButtonIconAndCaption }
    public enum ADXOfficeHostApp { ohaOutlook }
    [Flags] public enum ADXOlExplorerItemTypes { }
    [Flags] public enum ADXOlInspectorItemTypes { }

    public class ADXAddinModule : Component
    {
        /// <summary>Where Outlook looks for add-ins, one subkey per ProgId.</summary>
        public const string AddinsKey = @"Software\Microsoft\Office\Outlook\Addins";

        public static ADXAddinModule CurrentInstance { get; private set; }
        public object HostApplication { get; private set; }
        public int HostMajorVersion { get; private set; }
        public string AddinName { get; set; }
        public string Description { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinFinalize;

        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>Records the module's type where Outlook looks for add-ins: load at start.</summary>
        public static void ADXRegister(Type t)
        {
            var module = (ADXAddinModule)Activator.CreateInstance(t);
            // Unlike a real Add-in Express registration, this writes no COM class entries; it
            // records the assembly path instead, since Outlook itself finds an add-in through COM
            // from its ProgId.
            using (var key = Registry.CurrentUser.CreateSubKey(AddinsKey + "\\" + ProgId(t)))
            {
                key.SetValue("FriendlyName", module.AddinName ?? t.FullName);
                key.SetValue("Description", module.Description ?? string.Empty);
                key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                key.SetValue("Assembly", t.Assembly.Location);
            }
            module.Dispose();
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(AddinsKey + "\\" + ProgId(t), false);
        }

        public static string ProgId(Type t)
        {
            var attrs = t.GetCustomAttributes(typeof(ProgIdAttribute), false);
            return attrs.Length > 0 ? ((ProgIdAttribute)attrs[0]).Value : t.FullName;
        }

        /// <summary>Host side: hands the module its host and starts it.</summary>
        public void Connect(object hostApplication, int hostMajorVersion)
        {
            HostApplication = hostApplication;
            HostMajorVersion = hostMajorVersion;
            CurrentInstance = this;
            if (AddinInitialize != null) AddinInitialize(this, EventArgs.Empty);
        }

        /// <summary>Host side: the module is unloaded.</summary>
        public void Disconnect()
        {
            if (AddinFinalize != null) AddinFinalize(this, EventArgs.Empty);
            if (CurrentInstance == this) CurrentInstance = null;
        }
    }

    /// <summary>What the ribbon and command bar parts share. Changed tells the host to redraw.</summary>
    public class ADXControl : Component
    {
        private string caption;
        private bool enabled = true, visible = true;

        public ADXControl(IContainer container)
        {
            if (container != null) container.Add(this);
            Controls = new List<ADXControl>();
        }

        public event EventHandler Changed;

        protected void Set<T>(ref T field, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                if (Changed != null) Changed(this, EventArgs.Empty);
            }
        }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public List<ADXControl> Controls { get; private set; }
        public string Caption { get { return caption; } set { Set(ref caption, value); } }
        public bool Enabled { get { return enabled; } set { Set(ref enabled, value); } }
        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
    }

    public class ADXRibbonTab : ADXControl
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
        public string IdMso { get; set; }
    }

    public class ADXRibbonGroup : ADXControl
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
        public string InsertAfterIdMso { get; set; }
    }

    public class ADXRibbonSeparator : ADXControl
    {
        public ADXRibbonSeparator(IContainer container) : base(container) { }
    }

    public class ADXRibbonButton : ADXControl
    {
        private string screenTip, superTip;

        public ADXRibbonButton(IContainer container) : base(container) { }

        public event ADXRibbonOnAction_EventHandler OnClick;
        public ADXRibbonXControlSize Size { get; set; }
        public string ScreenTip { get { return screenTip; } set { Set(ref screenTip, value); } }
        public string SuperTip { get { return superTip; } set { Set(ref superTip, value); } }

        public void PerformClick(IRibbonControl control)
        {
            if (OnClick != null) OnClick(this, control, false);
        }
    }

    public class ADXCommandBar : ADXControl
    {
        public ADXCommandBar(IContainer container) : base(container) { }
        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool UseForRibbon { get; set; }
    }

    public class ADXOlExplorerCommandBar : ADXCommandBar
    {
        public ADXOlExplorerCommandBar(IContainer container) : base(container) { }
        public ADXOlExplorerItemTypes ItemTypes { get; set; }
    }

    public class ADXOlInspectorCommandBar : ADXCommandBar
    {
        public ADXOlInspectorCommandBar(IContainer container) : base(container) { }
        public ADXOlInspectorItemTypes ItemTypes { get; set; }
    }

    public class ADXCommandBarButton : ADXControl
    {
        private string tooltipText;

        public ADXCommandBarButton(IContainer container) : base(container) { }

        public event ADXClick_EventHandler Click;
        public bool BeginGroup { get; set; }
        public string ControlTag { get; set; }
        public string DescriptionText { get; set; }
        public ADXOlExplorerItemTypes OlExplorerItemTypes { get; set; }
        public ADXMsoButtonStyle Style { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public string TooltipText { get { return tooltipText; } set { Set(ref tooltipText, value); } }

        public void PerformClick()
        {
            if (Click != null) Click(this);
        }
    }

    public class ADXOutlookAppEvents : Component
    {
        public ADXOutlookAppEvents(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public event EventHandler Quit;
        public event ADXOlExplorer_EventHandler ExplorerSelectionChange;

        public void RaiseQuit()
        {
            if (Quit != null) Quit(this, EventArgs.Empty);
        }

        public void RaiseExplorerSelectionChange(object explorer)
        {
            if (ExplorerSelectionChange != null) ExplorerSelectionChange(this, explorer);
        }
    }
}
