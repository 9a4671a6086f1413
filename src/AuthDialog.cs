/*
 * Modal dialog that signs a user in or out against the authentication URL, showing each stage by
 * swapping one of several lazily built tab controls into a single panel. DoSignIn or DoSignOut
 * puts the first tab in place and shows the form modally. A button click switches to the wait tab
 * and sends a request through WebData. The response handler updates Credentials, raises SignIn or
 * Signout, and then shows the result, sign-in or error tab. The OK and error buttons end the modal
 * loop by setting DialogResult, and on close the handler for the last request is detached.
 */
using System;
using System.Windows.Forms;

namespace CalneZa
{
    public partial class AuthDialog : Form
    {
        /// <summary>
        /// Each tab stays null until its Get method first builds it; the designer's Dispose
        /// disposes them separately because only the current one sits in the panel.
        /// </summary>
        private SignInTab signInTab;
        private ResultTab resultTab;
        private ErrorTab errorTab;
        private WaitTab waitTab;
        private SignOut signOutTab;

        /// <summary>
        /// Raised only after a sign-in response with code 200, once the token is stored.
        /// </summary>
        public event Action SignIn;
        /// <summary>
        /// Raised after every sign-out response, success or error, once the token is cleared.
        /// </summary>
        public event Action Signout;

        /// <summary>
        /// Name passed to DoSignIn or DoSignOut, used to prefill an empty email box.
        /// </summary>
        private string defaultName = string.Empty;
        /// <summary>
        /// Only the most recent request is kept, so OnFormClosed can detach the handler from that
        /// one alone.
        /// </summary>
        private DataRequest query;

        public AuthDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Later calls return the same instance, so the click and Enter-key handlers are attached
        /// only once.
        /// </summary>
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

        internal ResultTab GetResultTab()
        {
            if (resultTab == null)
            {
                resultTab = new ResultTab();
                resultTab.Dock = DockStyle.Fill;
                // The OK button closes the dialog with DialogResult.OK.
                resultTab.buttonOK.Click += delegate(object sender, EventArgs e)
                {
                    CloseForm(DialogResult.OK);
                };
            }
            return resultTab;
        }

        internal ErrorTab GetErrorTab()
        {
            if (errorTab == null)
            {
                errorTab = new ErrorTab();
                errorTab.Dock = DockStyle.Fill;
                // The error button closes the dialog with DialogResult.Abort.
                errorTab.buttonError.Click += delegate(object sender, EventArgs e)
                {
                    CloseForm(DialogResult.Abort);
                };
            }
            return errorTab;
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

        internal SignOut GetSignOutTab()
        {
            if (signOutTab == null)
            {
                signOutTab = new SignOut();
                signOutTab.Dock = DockStyle.Fill;
                signOutTab.buttonSignout.Click += OnButtonSignoutClick;
            }
            return signOutTab;
        }

        /// <summary>
        /// Clear only takes the previous tab out of the panel without disposing it, so a cached tab
        /// can be shown again later.
        /// </summary>
        private void SetTab(UserControl tab)
        {
            panel.SuspendLayout();
            panel.Controls.Clear();
            panel.Controls.Add(tab);
            panel.ResumeLayout();
        }

        private void CloseForm(DialogResult result)
        {
            // Setting DialogResult on a modal form closes it and makes ShowDialog return this
            // value.
            this.DialogResult = result;
        }

        internal DialogResult DoSignIn(string currentUser)
        {
            defaultName = currentUser;
            ExTextBox ctrl = GetSignInTab().textBoxEmail;
            // Text the user typed earlier is kept; only an empty box gets currentUser.
            if (string.IsNullOrEmpty(ctrl.Text))
            {
                ctrl.Text = defaultName;
            }
            ctrl.DeselectAll();
            SetTab(GetSignInTab());
            // Blocks until a button sets DialogResult or the user closes the window.
            return ShowDialog();
        }

        internal DialogResult DoSignOut(string currentUser)
        {
            defaultName = currentUser;
            SetTab(GetSignOutTab());
            return ShowDialog();
        }

        private void OnSignInResponse(object sender, EventArgs e)
        {
            SignInRequest query = sender as SignInRequest;

            if (query != null)
            {
                // Email and password are stored before the result code is checked, so they are
                // kept on a failed sign-in too.
                Credentials.Instance.Email = GetSignInTab().textBoxEmail.Text;
                Credentials.Instance.Pass = GetSignInTab().textBoxPassword.Text;

                if (query.ResultCode == 200)
                {
                    Credentials.Instance.Token = query.AuthToken;
                    if (SignIn != null) SignIn();
                    SetTab(GetResultTab());
                }
                else
                {
                    string strMessage = query.ResultDescription;
                    // A 403 or 404 replaces the server's description with a fixed message; any
                    // other failure, such as 401, shows ResultDescription as sent.
                    if (query.ResultCode == 404 || query.ResultCode == 403)
                    {
                        strMessage = "The requested resource does not exist on the server.";
                    }
                    GetErrorTab().SetError("Sign in error", strMessage);
                    SetTab(GetErrorTab());
                }
            }
        }

        private void OnSignoutResponse(object sender, EventArgs e)
        {
            SignOutRequest query = sender as SignOutRequest;

            if (query != null)
            {
                // Sign-out succeeds with 204; the sign-in tab is reset and shown, so the user can
                // sign in again without leaving the dialog.
                if (query.ResultCode == 204) //Success
                {
                    SignInTab tabSignIn = GetSignInTab();
                    tabSignIn.InitControls();
                    if (string.IsNullOrEmpty(tabSignIn.textBoxEmail.Text))
                    {
                        tabSignIn.textBoxEmail.Text = defaultName;
                    }
                    SetTab(tabSignIn);
                }
                else //Error
                {
                    string strMessage = query.ResultDescription;
                    if (query.ResultCode == 404 || query.ResultCode == 403)
                    {
                        strMessage = "The requested resource does not exist on the server.";
                    }
                    GetErrorTab().SetError("Sign out error", strMessage);
                    SetTab(GetErrorTab());
                }
                // The token is cleared and Signout raised whatever the code, so local state is
                // signed out even when the server reports an error.
                Credentials.Instance.Token = string.Empty;
                if (Signout != null) Signout();
            }
        }

        private void OnButtonSignInClick(object sender, EventArgs e)
        {
            // The Remember Me choice is saved before the request is sent, whatever the outcome.
            Options.Instance.RememberMe = GetSignInTab().checkBoxRemember.Checked;
            SetTab(GetWaitTab());
            query = new SignInRequest(GetSignInTab().textBoxEmail.Text, GetSignInTab().textBoxPassword.Text, Consts.urlAuthenticate);
            query.OnResponse += OnSignInResponse;
            WebData.Instance.SendQuery(query);
        }

        private void OnButtonSignoutClick(object sender, EventArgs e)
        {
            SetTab(GetWaitTab());
            query = new SignOutRequest(Credentials.Instance.Token, Consts.urlAuthenticate);
            query.OnResponse += OnSignoutResponse;
            WebData.Instance.SendQuery(query);
        }

        /// <summary>
        /// Enter in either box acts like the sign-in button; the null EventArgs is never read by
        /// OnButtonSignInClick.
        /// </summary>
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OnButtonSignInClick(sender,null);
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (query != null)
            {
                // query is typed as DataRequest, so the runtime type decides which handler was
                // attached and must be removed.
                if (query is SignInRequest) query.OnResponse -= OnSignInResponse;
                if (query is SignOutRequest) query.OnResponse -= OnSignoutResponse;
            }
        }

    }
}
