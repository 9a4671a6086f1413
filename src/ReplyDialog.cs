/*
 * Modal dialog that uploads reply data to the reply URL and signs the user in within the same
 * dialog when that is needed first. DoReply stores the data and user name, runs DoReplyInternal
 * and shows the form. DoReplyInternal shows the sign-in tab when Credentials is not authenticated,
 * and otherwise sends a ReplyRequest. After a successful sign-in or a 422 reply, a handler posts a
 * private window message to the form, and WndProc reruns DoReplyInternal when it arrives, which
 * retries the upload. A successful upload closes the form with OK and exposes the returned URL
 * through ResponseUrl.
 */
using System;
using System.Windows.Forms;

namespace CalneZa
{
    public partial class ReplyDialog : Form
    {
        private ErrorTab errorTab;
        private SignInTab signInTab;
        private WaitTab waitTab;
        /// <summary>
        /// The reply and sign-in requests are held in separate fields, so each response handler can
        /// detach from its own request.
        /// </summary>
        private DataRequest query;
        private DataRequest signquery;
        private string responseUrl = string.Empty;
        /// <summary>
        /// Empty until a reply returns 200, then the Url from that response.
        /// </summary>
        internal string ResponseUrl
        {
            get { return responseUrl; }
        }

        private string defaultUser = string.Empty;
        private string replyData = string.Empty;
        /// <summary>
        /// Window message number that the handlers post to this form and that WndProc compares
        /// incoming messages against.
        /// </summary>
        private int msgID = 1073;
        /// <summary>
        /// Captured once the handle exists, so the response handlers can post to the window.
        /// </summary>
        private IntPtr thisHandle = IntPtr.Zero;

        public event Action SignIn;

        public ReplyDialog()
        {
            InitializeComponent();
        }

        internal ErrorTab GetErrorTab()
        {
            if (errorTab == null)
            {
                errorTab = new ErrorTab();
                errorTab.Dock = DockStyle.Fill;
                errorTab.buttonError.Click += delegate(object sender, EventArgs e) 
                { 
                    CloseForm(DialogResult.Abort); 
                };
            }
            return errorTab;
        }

        internal SignInTab GetSignInTab()
        {
            if (signInTab == null)
            {
                signInTab = new SignInTab();
                signInTab.Dock = DockStyle.Fill;
                signInTab.buttonSignIn.Click += OnButtonSignInClick;
                signInTab.textBoxEmail.TextKeyDown += OnTextBoxKeyDown;
                signInTab.textBoxPassword.TextKeyDown += OnTextBoxKeyDown;
            }
            return signInTab;
        }

        internal WaitTab GetWaitTab()
        {
            if (waitTab == null)
            {
                waitTab = new WaitTab();
                waitTab.Dock = DockStyle.Fill;
            }
            return waitTab;
        }

        private void SetTab(UserControl tab)
        {
            panel.SuspendLayout();
            panel.Controls.Clear();
            panel.Controls.Add(tab);
            panel.ResumeLayout();
        }

        private void CloseForm(DialogResult result)
        {
            this.DialogResult = result;
        }

        /// <summary>
        /// Fills an empty email box from defaultUser, which DoReply sets, then shows the sign-in
        /// tab; it does not open the form itself.
        /// </summary>
        internal void DoSignIn(string currentUser)
        {
            ExTextBox ctrl = GetSignInTab().textBoxEmail;
            if (string.IsNullOrEmpty(ctrl.Text))
            {
                ctrl.Text = defaultUser;
            }
            ctrl.DeselectAll();
            SetTab(GetSignInTab());
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first. A posted message is handled later from the message
            // loop, so the retry runs after the handler that posted it has returned.
            base.WndProc(ref m);
            if (m.Msg == msgID)
            {
                DoReplyInternal();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            thisHandle = this.Handle;
        }

        internal DialogResult DoReply(string data, string currentUser)
        {
            defaultUser = currentUser;
            replyData = data;

            // Runs before ShowDialog, so the sign-in or wait tab is already in the panel when the
            // form appears.
            DoReplyInternal();
            return ShowDialog();
        }

        private void DoReplyInternal()
        {
            if (!Credentials.Instance.Authenticated) //Not authenticated
            {
                DoSignIn(defaultUser);
                return;
            }

            GetWaitTab().SetCaption("Uploading the data. Please wait ...");
            SetTab(GetWaitTab());
            // Each run builds a new ReplyRequest from the same replyData, so a retry resends the
            // whole payload.
            query = new ReplyRequest(replyData, Consts.urlReplyPost);
            query.OnResponse += OnReplyResponse;
            WebData.Instance.SendQuery(query);
        }

        private void OnReplyResponse(object sender, EventArgs e)
        {
            ReplyRequest query = sender as ReplyRequest;

            if (query != null)
            {
                if (query.ResultCode == 200)
                {
                    this.responseUrl = query.Url;
                    // Setting DialogResult closes the modal form, and DoReply returns OK.
                    this.DialogResult = DialogResult.OK;
                }
                else if (query.ResultCode == 422) //Unprocessable Entity => Sign in is required
                {
                    // Example: a reply gets 422, the token is cleared and the message is posted.
                    // WndProc reruns DoReplyInternal, which shows the sign-in tab if Credentials
                    // is no longer authenticated. A later 200 sign-in posts again, and the upload
                    // is resent.
                    Credentials.Instance.Token = null;
                    WinAPI.PostMessage(thisHandle, msgID, IntPtr.Zero, IntPtr.Zero);
                }
                else
                {
                    GetErrorTab().SetError("Reply error", query.ResultDescription);
                    SetTab(GetErrorTab());
                }
                // This detaches from the field, not the local variable; both refer to the same
                // request when the response belongs to the latest upload.
                if (this.query != null)
                {
                    this.query.OnResponse -= OnReplyResponse;
                }
            }
        }

        private void OnButtonSignInClick(object sender, EventArgs e)
        {
            Options.Instance.RememberMe = GetSignInTab().checkBoxRemember.Checked;
            SetTab(GetWaitTab());
            signquery = new SignInRequest(GetSignInTab().textBoxEmail.Text, GetSignInTab().textBoxPassword.Text, Consts.urlAuthenticate);
            signquery.OnResponse += OnSignInResponse;
            WebData.Instance.SendQuery(signquery);
        }

        private void OnSignInResponse(object sender, EventArgs e)
        {
            SignInRequest query = sender as SignInRequest;

            if (query != null)
            {
                Credentials.Instance.Email = GetSignInTab().textBoxEmail.Text;
                Credentials.Instance.Pass = GetSignInTab().textBoxPassword.Text;

                if (query.ResultCode == 200)
                {
                    Credentials.Instance.Token = query.AuthToken;
                    if (SignIn != null) SignIn();
                    // The upload is retried through the posted message and WndProc once this
                    // handler returns, not by calling DoReplyInternal here.
                    WinAPI.PostMessage(thisHandle, msgID, IntPtr.Zero, IntPtr.Zero);
                }
                else
                {
                    string strMessage = query.ResultDescription;
                    if (query.ResultCode == 404 || query.ResultCode == 403)
                    {
                        strMessage = "The requested resource does not exist on the server.";
                    }
                    GetErrorTab().SetError("Sign in error", strMessage);
                    SetTab(GetErrorTab());
                }
                // The handler is removed after each sign-in response, so a later sign-in attaches
                // to a fresh request.
                if (signquery != null)
                {
                    signquery.OnResponse -= OnSignInResponse;
                }
            }
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Enter triggers sign-in only while the sign-in tab is shown. SetTab's Clear removes
            // it from the panel and leaves Parent null.
            if (GetSignInTab().Visible && (GetSignInTab().Parent != null) && (e.KeyCode == Keys.Return))
            {
                OnButtonSignInClick(sender, null);
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Both handlers are detached and both fields cleared, so a response arriving after
            // close does not reach this form.
            if (query != null)
            {
                query.OnResponse -= OnReplyResponse;
            }
            query = null;
            if (signquery != null)
            {
                signquery.OnResponse -= OnSignInResponse;
            }
            signquery = null;
        }

    }
}
