// Stand-in for Outlook's main window: the add-ins' explorer buttons and the mailbox's message list.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public class ExplorerWindow : Form
    {
        readonly List<InspectorWindow> inspectors = new List<InspectorWindow>();

        /// <param name="version">Overrides the mailbox's Outlook version when given.</param>
        public ExplorerWindow(string mailboxPath, string version = null)
        {
            Mailbox = Mailbox.Load(mailboxPath);
            Version = version ?? Mailbox.Version;
            MajorVersion = new System.Version(Version).Major;
            Text = "Inbox - " + Mailbox.User.Address + " - Outlook " + Version;
            Width = 760;
            Height = 420;

            MessageList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = true, HideSelection = false };
            MessageList.Columns.Add("From", 180);
            MessageList.Columns.Add("Subject", 360);
            MessageList.Columns.Add("Received", 140);
            foreach (var m in Mailbox.Messages)
                MessageList.Items.Add(new ListViewItem(new[] { m.From.Name, m.Subject, m.Received.ToString("yyyy-MM-dd HH:mm") }));
            MessageList.SelectedIndexChanged += (s, e) => RaiseSelectionChange();
            MessageList.DoubleClick += (s, e) => OpenSelected();
            MessageList.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) OpenSelected(); };
            Controls.Add(MessageList);

            Application = Com.Wrap<_Application>(new ApplicationImpl(this));
            Modules = AddinHost.LoadAddins(Application, MajorVersion);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            AddinHost.AddButtons(buttons, Modules, MajorVersion >= 14, ADXRibbons.OutlookExplorer,
                typeof(ADXOlExplorerCommandBar), () => Com.Wrap<Explorer>(new ExplorerImpl(this)));
            Controls.Add(buttons);
        }

        public Mailbox Mailbox { get; private set; }
        public string Version { get; private set; }
        public int MajorVersion { get; private set; }
        /// <summary>The Application object handed to the add-ins.</summary>
        public _Application Application { get; private set; }
        public List<ADXAddinModule> Modules { get; private set; }
        /// <summary>One item per mailbox message, in the mailbox's order.</summary>
        public ListView MessageList { get; private set; }

        /// <summary>The open message window last opened or activated, or null.</summary>
        public InspectorWindow ActiveInspector { get { return inspectors.LastOrDefault(); } }

        /// <summary>The selected messages, in list order.</summary>
        public List<Message> SelectedMessages()
        {
            return MessageList.SelectedIndices.Cast<int>().OrderBy(i => i).Select(i => Mailbox.Messages[i]).ToList();
        }

        /// <summary>Opens the message at the list index in a message window.</summary>
        public InspectorWindow OpenMessage(int index)
        {
            var w = new InspectorWindow(this, Mailbox.Messages[index]);
            w.Activated += (s, e) => { inspectors.Remove(w); inspectors.Add(w); };
            w.FormClosed += (s, e) => inspectors.Remove(w);
            inspectors.Add(w);
            w.Show();
            return w;
        }

        void OpenSelected()
        {
            if (MessageList.FocusedItem != null && MessageList.FocusedItem.Selected) OpenMessage(MessageList.FocusedItem.Index);
            else if (MessageList.SelectedIndices.Count > 0) OpenMessage(MessageList.SelectedIndices[0]);
        }

        void RaiseSelectionChange()
        {
            foreach (var events in AddinHost.AppEvents(Modules))
            {
                var explorer = Com.Wrap<Explorer>(new ExplorerImpl(this));
                try { events.RaiseExplorerSelectionChange(explorer); }
                finally { Marshal.ReleaseComObject(explorer); }
            }
        }

        /// <summary>
        /// Outlook quits: message windows close, the add-ins get Quit, then are disconnected. An add-in's
        /// exception is reported and the next one goes on, as Outlook does.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (var w in inspectors.ToList()) w.Close();
            foreach (var events in AddinHost.AppEvents(Modules)) AddinHost.Report(events.RaiseQuit);
            foreach (var m in Modules) AddinHost.Report(m.Disconnect);
            base.OnFormClosed(e);
        }
    }
}
