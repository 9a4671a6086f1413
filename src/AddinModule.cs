/*
 * Runs the Outlook add-in. On initialize it loads options, decodes stored credentials, prepares
 * the Outlook helpers, starts a timed update check and sets the buttons' states. On quit or
 * finalize it stops the timer, encodes the credentials back into the options, saves them and
 * flushes the log. Ribbon and command bar clicks lead to shared Do* methods: compose and tracking
 * open a URL built from the current user's address, and reply packs mail items from the active
 * explorer or inspector into JSON for ReplyDialog. Timed and manual update checks share the
 * checkUpdates field, which holds at most one dialog at a time.
 */
using System;
using System.Windows.Forms;
using AddinExpress.MSO;


namespace CalneZa
{
    [System.Runtime.InteropServices.GuidAttribute("5AE6AD28-762B-40A5-ABE1-299BF217AAA5")]
    [System.Runtime.InteropServices.ProgIdAttribute("CalneZa.AddinModule")]
    public partial class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        #region Add-in Express automatic code

        // Required by Add-in Express - do not modify
        // the methods within this region
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Returns the designer's container, creating an empty one first if InitializeComponent
            // has not yet set it, so callers never get null.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        [System.Runtime.InteropServices.ComRegisterFunctionAttribute]
        public static void AddinRegister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute]
        public static void AddinUnregister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #endregion

        /// <summary>
        /// Timer.Interval is in milliseconds, so 5 * 60 * 1000 = 300000 ms between checks.
        /// </summary>
        private const int UpdatesInterval = 5 * 60 * 1000; //5 minutes updates check
        /// <summary>
        /// Cache for CurrentUserAddress; null or empty means the lookup has not yet produced an
        /// address.
        /// </summary>
        private string currentUserAddress;

        public AddinModule()
        {
            Log.AddMessage("----------------------------", true);
            Log.AddMessage("AddinModule.Ctor", false);
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeComponent();
            Log.AddMessage("AddinModule.InitializeComponent", false);

            // Must follow InitializeComponent, which is what creates outlookEvents; subscribing
            // earlier would dereference a null field.
            this.outlookEvents.ExplorerSelectionChange += this.OnExplorerSelectionChange;
            Log.AddMessage("AddinModule.Ctor Connect to ExplorerSelectionChange", false);
        }

        /// <summary>
        /// Casts the base class's current module; the result is null if that instance is not an
        /// AddinModule.
        /// </summary>
        public static AddinModule CurrentInstance
        {
            get
            {
                return AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        /// <summary>
        /// Null when the host application does not implement Outlook's _Application interface.
        /// </summary>
        public Microsoft.Office.Interop.Outlook._Application OutlookApp
        {
            get { return this.HostApplication as Microsoft.Office.Interop.Outlook._Application; }
        }

        internal string CurrentUserAddress
        {
            get
            {
                // An empty lookup result is not cached, so every read asks OutlookUtils again
                // until an address is found.
                if (string.IsNullOrEmpty(currentUserAddress))
                {
                    currentUserAddress = OutlookUtils.GetCurrentUserAddress(OutlookApp);
                }
                return currentUserAddress;
            }
        }

        private void OnAddinInitialize(object sender, EventArgs e)
        {
            Log.AddMessage("OnAddinInitialize start", false);
            // Options must load first, because the next step decodes the credentials from
            // Options.Instance.HashParam.
            Options.Instance.Load(this.AddinName);
            Log.AddMessage("OnAddinInitialize: Options loaded", false);
            Credentials.Instance.Decode(Options.Instance.HashParam);
            Log.AddMessage("OnAddinInitialize: Credentials loaded", false);
            OutlookUtils.Initialize(OutlookApp);
            Log.AddMessage("OnAddinInitialize: OutlookUtils.Initialize", false);
            //check office version
            if (this.HostMajorVersion >= 14)
            {
                // UpdateUIControls and EnableUIControls touch the command bar buttons only when
                // HostMajorVersion is 12 or lower, so from 14 on only the ribbon controls have
                // their state managed.
                this.explorerCommandBar.UseForRibbon = false;
                this.inspectorCommandBar.UseForRibbon = false;
            }

            Log.AddMessage("OnAddinInitialize: Create timer for updates", false);
            // updatesTimer is created here rather than in InitializeComponent. Being a Windows
            // Forms timer, its Tick runs on the UI thread, and the first check comes one full
            // interval after startup, not at load.
            this.updatesTimer = new Timer();
            this.updatesTimer.Interval = UpdatesInterval;
            this.updatesTimer.Tick += this.OnUpdatesTimerTick;
            this.updatesTimer.Start();
            UpdateUIControls();
            Log.AddMessage("OnAddinInitialize end", false);
        }

        private void OnAddinFinalize(object sender, EventArgs e)
        {
            // Quit and AddinFinalize can both reach OnApplicationQuit, so it may run twice; the
            // null test and reset of updatesTimer let the second pass skip the timer.
            OnApplicationQuit(this, null);
        }

        /// <summary>
        /// Shared by the timer and the manual check: non-null means an update dialog exists,
        /// searching or shown.
        /// </summary>
        private UpdatesDialog checkUpdates;
        private void OnUpdatesTimerTick(object sender, EventArgs e)
        {
            Log.AddMessage("OnUpdatesTimerTick start", false);
            // While a check's dialog is still open, this tick leaves the field to it.
            if (checkUpdates != null) return;
            // Kept disabled while the background search runs; the SearchComplete handler below
            // turns it back on.
            ribbonButtonCheckForUpdate.Enabled = false;

            // CheckForMSIUpdates is handed over as the search the dialog runs; its non-empty
            // result is what makes newUpdates true and fills UpdateURL.
            checkUpdates = new UpdatesDialog(CheckForMSIUpdates);
            checkUpdates.Text = "CalneZa Solutions";
            Log.AddMessage("OnUpdatesTimerTick: new instance of UpdatesDialog", false);
            checkUpdates.NeedHandle();
            Log.AddMessage("OnUpdatesTimerTick: UpdatesDialog create handle", false);
            checkUpdates.SearchComplete += (obj, newUpdates) =>
                {
                    Log.AddMessage("OnUpdatesTimerTick: New updates are available", false);
                    // The dialog is shown only while the field still holds it. A manual check in
                    // OnCheckForUpdateClick puts its own dialog there and sets the field to null
                    // when it closes, and then nothing is shown.
                    if (newUpdates && checkUpdates == obj)
                    {
                        // Modal; only an OK answer starts the installer with the URL the search
                        // returned.
                        if (checkUpdates.ShowDialog() == DialogResult.OK)
                        {
                            Log.AddMessage("OnUpdatesTimerTick: Before LaunchMSIUpdates", false);
                            LaunchMSIUpdates(checkUpdates.UpdateURL);
                            Log.AddMessage(
                                "OnUpdatesTimerTick: After LaunchMSIUpdates", false);
                        }
                        // Disposing and clearing the field lets the next tick start a fresh check.
                        checkUpdates.Dispose();
                        checkUpdates = null;
                    }
                    else
                    {
                        // Not shown, so this tick's hidden dialog is released here.
                        ((UpdatesDialog)obj).Dispose();
                        if (checkUpdates == obj) checkUpdates = null;
                    }
                    // Re-enabled whenever an update address is configured, whether or not this
                    // search found anything.
                    ribbonButtonCheckForUpdate.Enabled = IsMSIUpdatable();
                };
            Log.AddMessage("OnUpdatesTimerTick end", false);
        }

        private void OnApplicationQuit(object sender, System.EventArgs e)
        {
            // The timer is disposed first so no tick can start a check during shutdown.
            if (this.updatesTimer != null)
            {
                this.updatesTimer.Dispose();
            }
            this.updatesTimer = null;
            WebData.Dispose();
            // Credentials are encoded into HashParam before Save, so the saved options carry the
            // current sign-in; the log is flushed last so it also records the shutdown.
            Options.Instance.HashParam = Credentials.Instance.Encode();
            Options.Instance.Save();
            Log.AddMessage("Shutdown", false);
            //flush log data as the end of the session
            Log.Flush();
        }

        //ADXOutlookAppEvents.OnExplorerSelectionChange
        private void OnExplorerSelectionChange(object sender, object explorer)
        {
            Log.AddMessage("OnExplorerSelectionChange start", false);
            // With no selected item the count is 0 and the explorer's Reply button is disabled.
            var selCount = OutlookUtils.GetSelectionCount(explorer as Microsoft.Office.Interop.Outlook.Explorer);
            this.ribbonButtonReply.Enabled = selCount > 0;
            Log.AddMessage("OnExplorerSelectionChange end", false);
        }

        //Add-in Express automatic event handler
        private void OnRibbonButtonComposeClick(object sender,
            AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            DoCompose();
        }

        //Add-in Express automatic event handler
        private void OnRibbonButtonTrackingClick(object sender,
            AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            DoTrackingReport();
        }

        //Add-in Express automatic event handler
        private void OnCbButtonComposeClick(object sender)
        {
            DoCompose();
        }

        //Add-in Express automatic event handler
        private void OnCbButtonTrackingClick(object sender)
        {
            DoTrackingReport();
        }

        //Add-in Express automatic event handler
        private void OnRibbonButtonReplyClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            // This handler serves both the explorer tab and the read-message tab
            // (inspectorRibbonButtonReply). The control's Context tells which window the click
            // came from.
            if (control.Context is Microsoft.Office.Interop.Outlook.Inspector)
            {
                DoReplyInspector();
            }
            else
            {
                DoReplyExplorer();
            }
        }

        //Add-in Express automatic event handler
        private void OnCbButtonReplyClick(object sender)
        {
            DoReplyExplorer();
        }

        //Add-in Express automatic event handler
        private void OnCbInspectorButtonReplyClick(object sender)
        {
            // Controls are disabled here before the reply and turned back on after it as
            // OnReplyRequest does, also when there is no mail item and no reply starts.
            EnableUIControls(false);
            DoReplyInspector();
            EnableUIControls(true);
            UpdateUIControls();
        }

        //Add-in Express automatic event handler
        private void OnRibbonButtonSignInClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            // OnLoginChanged is attached only around DoSignIn and detached before disposal, so the
            // buttons refresh only for a SignIn raised while DoSignIn runs.
            var authDlg = new AuthDialog();
            authDlg.Text = "CalneZa Solutions";
            authDlg.SignIn += OnLoginChanged;
            authDlg.DoSignIn(CurrentUserAddress);
            authDlg.SignIn -= OnLoginChanged;
            authDlg.Dispose();
        }

        //Add-in Express automatic event handler
        private void OnCbButtonSignInClick(object sender)
        {
            // Passing a null control and sender is fine because the ribbon handler reads neither.
            this.OnRibbonButtonSignInClick(null, null, false);
        }

        private void OnLoginChanged()
        {
            this.UpdateUIControls();
        }

        //Add-in Express automatic event handler
        private void OnRibbonButtonSignOutClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            var authDlg = new AuthDialog();
            authDlg.Text = "CalneZa Solutions";
            authDlg.Signout += OnLoginChanged;
            authDlg.DoSignOut(CurrentUserAddress);
            authDlg.Signout -= OnLoginChanged;
            authDlg.Dispose();
        }

        //Add-in Express automatic event handler
        private void OnCbButtonSignOutClick(object sender)
        {
            // Same null arguments as the sign-in path; the sign-out handler reads neither.
            this.OnRibbonButtonSignOutClick(null, null, false);
        }

        //Add-in Express automatic event handler
        private void OnCheckForUpdateClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            // Overwrites checkUpdates: a timer search still running then finds another dialog in
            // the field and disposes only its own, and while this modal dialog is open every tick
            // returns early because the field is set.
            checkUpdates = new UpdatesDialog(CheckForMSIUpdates);
            checkUpdates.Text = "CalneZa Solutions";
            if (checkUpdates.ShowDialog() == DialogResult.OK)
            {
                LaunchMSIUpdates(checkUpdates.UpdateURL);
            }
            // Clearing the field after the dialog closes lets timed checks resume.
            checkUpdates.Dispose();
            checkUpdates = null;
        }

        //Add-in Express automatic event handler
        private void OnCbCheckForUpdateClick(object sender)
        {
            // The ribbon handler does not read its control argument, so null is passed here.
            this.OnCheckForUpdateClick(null, null, false);
        }

        /// <summary>
        /// The search UpdatesDialog runs off the UI thread: the MSI's address when the service names
        /// a version newer than this add-in's assembly, else an empty string. A failed request
        /// throws with the service's description.
        /// </summary>
        private string CheckForMSIUpdates()
        {
            // A result code other than 200, such as 304 or 500, is treated as failure and thrown
            // below.
            var query = new UpdatesRequest(Consts.urlPluginUpdates);
            query.Execute();
            if (query.ResultCode != 200)
            {
                throw new System.Net.WebException(query.ResultDescription);
            }
            if (new Version(query.Version) > typeof(AddinModule).Assembly.GetName().Version)
            {
                return query.Url;
            }
            return string.Empty;
        }

        private void LaunchMSIUpdates(string url)
        {
            // The URL is wrapped in quotes so msiexec gets it as one argument; Process.Start
            // returns without waiting for the install.
            System.Diagnostics.Process.Start("msiexec", "/i \"" + url + "\"");
        }

        private bool IsMSIUpdatable()
        {
            // True whenever an update address is configured; it says nothing about whether a newer
            // version exists.
            return !string.IsNullOrEmpty(Consts.urlPluginUpdates);
        }

        private void UpdateUIControls()
        {
            // The command bar copy of this button exists only for hosts up to version 12, so it is
            // updated only there.
            ribbonButtonCheckForUpdate.Enabled = IsMSIUpdatable();
            if (HostMajorVersion <= 12)
            {
                cbButtonCheckForUpdate.Enabled = IsMSIUpdatable();
            }
            // Signed in means a non-empty token. Only the ribbon buttons swap visibility; the
            // command bar sign-in and sign-out buttons keep theirs and receive only tooltips.
            bool loggedIn = !string.IsNullOrEmpty(Credentials.Instance.Token);
            ribbonButtonSignIn.Visible = !loggedIn;
            ribbonButtonSignOut.Visible = loggedIn;
            if (loggedIn)
            {
                // The chained assignment gives the command bar tooltip and the ribbon ScreenTip
                // the same text.
                cbButtonSignOut.TooltipText = ribbonButtonSignOut.ScreenTip = "You are logged in as:";
                ribbonButtonSignOut.SuperTip = Credentials.Instance.Email;
            }
            else
            {
                cbButtonSignin.TooltipText = ribbonButtonSignIn.ScreenTip = "LogIn to:";
                ribbonButtonSignIn.SuperTip = Consts.urlDemo;
            }
        }

        private void EnableUIControls(bool enabled)
        {
            // Covers the reply, sign-in and sign-out buttons; compose, tracking and the ribbon
            // update button are left as they are.
            ribbonButtonReply.Enabled = enabled;
            inspectorRibbonButtonReply.Enabled = enabled;
            ribbonButtonSignIn.Enabled = enabled;
            ribbonButtonSignOut.Enabled = enabled;
            if (this.HostMajorVersion <= 12)//custom commandbars
            {
                this.cbButtonReply.Enabled = enabled;
                this.cbInspectorButtonReply.Enabled = enabled;
                this.cbButtonCheckForUpdate.Enabled = enabled;
                this.cbButtonSignin.Enabled = enabled;
                this.cbButtonSignOut.Enabled = enabled;
            }
        }

        private void DoCompose()
        {
            Log.AddMessage("DoCompose start", false);
            string userAddress = CurrentUserAddress;
            if (!string.IsNullOrEmpty(userAddress))
            {
                System.Diagnostics.Process.Start(
                    string.Format(Consts.urlCompose,
                        Uri.EscapeDataString(userAddress)));
            }
            Log.AddMessage("DoCompose end", false);
        }

        private void DoTrackingReport()
        {
            Log.AddMessage("DoTrackingReport start", false);
            string userAddress = CurrentUserAddress;
            if (!string.IsNullOrEmpty(userAddress))
            {
                System.Diagnostics.Process.Start(
                    string.Format(Consts.urlTracking,
                        Uri.EscapeDataString(userAddress)));
            }
            Log.AddMessage("DoTrackingReport end", false);
        }

        private void DoReplyExplorer()
        {
            Log.AddMessage("DoReplyExplorer start", false);
            // ActiveExplorer can be null when no explorer window is open, and then no reply
            // starts.
            var explorer = this.OutlookApp.ActiveExplorer();
            if (explorer != null)
            {
                DoReply(addItem =>
                {
                    OutlookUtils.GetExplorerItem(explorer,
                        mailItem =>
                        {
                            addItem(mailItem);
                            return true;
                        });
                });
                // Released only after DoReply returns, which includes the whole reply dialog, so
                // the explorer reference is held while that dialog is open.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(explorer);
            }
            Log.AddMessage("DoReplyExplorer end", false);
        }

        private void DoReplyInspector()
        {
            Log.AddMessage("DoReplyInspector start", false);
            var inspector = this.OutlookApp.ActiveInspector();
            if (inspector != null)
            {
                DoReply(addItem =>
                {
                    OutlookUtils.GetInspectorItem(inspector,
                        mailItem =>
                        {
                            addItem(mailItem);
                        });
                });
                // As with the explorer, the inspector is held until DoReply and its dialog are
                // finished.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(inspector);
            }
            Log.AddMessage("DoReplyInspector end", false);
        }

        /// <summary>
        /// getItems is called once and synchronously; it feeds each mail item to the callback. The
        /// result has the shape {"email_data": {"last_email", "total_emails", "subject", "threads":
        /// {EntryID: {...}}}}, one thread entry per item.
        /// </summary>
        private void DoReply(Action<Action<Microsoft.Office.Interop.Outlook.MailItem>> getItems)
        {
            Log.AddMessage("DoReply start", false);
            var jsonRoot = new System.Json.JsonObjectCollection();
            var jsonEmailData = new System.Json.JsonObjectCollection("email_data");
            var jsonLastEmailID = new System.Json.JsonStringValue("last_email");
            jsonEmailData.Add(jsonLastEmailID);
            var jsonTotalEmails = new System.Json.JsonStringValue("total_emails");
            jsonEmailData.Add(jsonTotalEmails);
            var jsonSubject = new System.Json.JsonStringValue("subject");
            jsonEmailData.Add(jsonSubject);
            var jsonThreads = new System.Json.JsonObjectCollection("threads");
            jsonEmailData.Add(jsonThreads);
            // Each item gets its own thread object, named by that item's EntryID.
            System.Json.JsonObjectCollection jsonThread = null;
            int count = 0;
            getItems(item =>
                {
                    count++;
                    // Subject comes from the first item with a non-empty subject; later items do
                    // not change it.
                    if (string.IsNullOrEmpty(jsonSubject.Value))
                    {
                        jsonSubject.Value = item.Subject;
                    }
                    // Overwritten for every item, so last_email ends as the EntryID of the final
                    // item fed in.
                    jsonLastEmailID.Value = item.EntryID;
                    jsonThread = new System.Json.JsonObjectCollection(
                        jsonLastEmailID.Value);
                    jsonThread.Add(
                        new System.Json.JsonStringValue("from",
                            OutlookUtils.GetSenderName(item)));
                    jsonThread.Add(
                        new System.Json.JsonStringValue("from_email",
                            OutlookUtils.GetSenderAddress(item)));
                    // ReceivedTime.Ticks counts 100-nanosecond steps from year 1 of .NET's
                    // calendar, not Unix seconds.
                    jsonThread.Add(
                        new System.Json.JsonStringValue("timestamp",
                            item.ReceivedTime.Ticks.ToString()));
                    // The en-US culture fixes day and month names; "h:m" is not padded, so 9:05 AM
                    // renders as "9:5 AM".
                    jsonThread.Add(
                        new System.Json.JsonStringValue("datetime",
                            item.ReceivedTime.ToString(@"ddd, MMM d, yyyy 'at' h:m tt",
                                new System.Globalization.CultureInfo("en-US"))));
                    var jsonAttachments = new System.Json.JsonArrayCollection("attachments");
                    jsonThread.Add(jsonAttachments);
                    OutlookUtils.EnumAttachments(item,
                        attachment =>
                        {
                            // Attachment entries have no name, so each array element is just a
                            // display-name string.
                            jsonAttachments.Add(new System.Json.JsonStringValue(null,
                                attachment.DisplayName));
                            return true;
                        });
                    jsonThread.Add(
                        new System.Json.JsonStringValue("content_plain", item.Body));
                    jsonThread.Add(
                        new System.Json.JsonStringValue("subject", item.Subject));
                    jsonThread.Add(
                        new System.Json.JsonStringValue("content_html", item.HTMLBody));
                    var jsonTo = new System.Json.JsonArrayCollection("to");
                    var jsonCC = new System.Json.JsonArrayCollection("cc");
                    var jsonBCC = new System.Json.JsonArrayCollection("bcc");
                    OutlookUtils.EnumRecipients(item,
                        recipient =>
                        {
                            // Recipients whose type is not To, CC or BCC are skipped. The three
                            // arrays are added to every thread even when empty.
                            switch (recipient.Type)
                            {
                                case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olTo:
                                    jsonTo.Add(new System.Json.JsonStringValue(null,
                                        OutlookUtils.GetRecipientAddress(recipient)));
                                    break;
                                case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olCC:
                                    jsonCC.Add(new System.Json.JsonStringValue(null,
                                        OutlookUtils.GetRecipientAddress(recipient)));
                                    break;
                                case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olBCC:
                                    jsonBCC.Add(new System.Json.JsonStringValue(null,
                                        OutlookUtils.GetRecipientAddress(recipient)));
                                    break;
                            }
                            return true;
                        });
                    jsonThread.Add(jsonTo);
                    jsonThread.Add(jsonCC);
                    jsonThread.Add(jsonBCC);
                    jsonThreads.Add(jsonThread);
                });
            // With no items, nothing is sent and no dialog opens, so the controls are never
            // disabled.
            if (count == 0)
            {
                return;
            }
            jsonTotalEmails.Value = count.ToString();
            // The indentation setting is global: it is switched off for this one compact
            // serialization and then set to true, whatever it held before.
            System.Json.JsonUtility.GenerateIndentedJsonText = false;
            jsonRoot.Add(jsonEmailData);
            var replyData = jsonRoot.ToString();
            System.Json.JsonUtility.GenerateIndentedJsonText = true;
            OnReplyRequest(replyData);
            Log.AddMessage("DoReply end", false);
        }

        private void OnReplyRequest(string replyData)
        {
            Log.AddMessage("OnReplyRequest start", false);
            EnableUIControls(false);
            var replyDlg = new ReplyDialog();
            replyDlg.Text = "CalneZa Solutions";
            if (replyDlg.DoReply(replyData, CurrentUserAddress) == DialogResult.OK)
            {
                Uri responseUri;
                // The URL from the dialog is opened only if it parses as an absolute http or https
                // address; anything else is logged and not started.
                if (Uri.TryCreate(replyDlg.ResponseUrl, UriKind.Absolute, out responseUri) &&
                    (responseUri.Scheme == Uri.UriSchemeHttp || responseUri.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(replyDlg.ResponseUrl);
                }
                else
                {
                    Log.AddMessage("OnReplyRequest: response URL is not a web address", false);
                }
            }
            replyDlg.Dispose();
            EnableUIControls(true);
            UpdateUIControls();
            Log.AddMessage("OnReplyRequest end", false);
        }
    }
}
