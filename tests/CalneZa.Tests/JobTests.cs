using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Win32;
using OutlookHost;
using Xunit;

namespace CalneZa.Tests
{
    /// <summary>One test a job, each started the way a user starts it in the stand-in Outlook.</summary>
    public class JobTests
    {
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER where the quit test finds the saved RememberMe
        /// flag and HashParam.
        /// </summary>
        const string OptionsKey = @"Software\CalneZa\CalneZa Outlook Addin\Options";

        [Fact]
        public void Install_registers_the_addin_with_Outlook_and_uninstall_removes_it()
        {
            // The test installs and uninstalls the add-in itself, which is why Ui.Run is given
            // install: false at the end.
            Ui.Run(() =>
            {
                AddinHost.Install(Ui.AddinPath);
                // The key is named after the module class CalneZa.AddinModule under
                // ADXAddinModule.AddinsKey. LoadBehavior 3 is Office's value for an add-in that is
                // loaded and loads at startup, and Assembly must point back at the installed DLL.
                using (var key = Registry.CurrentUser.OpenSubKey(ADXAddinModule.AddinsKey + @"\CalneZa.AddinModule"))
                {
                    Assert.Equal("CalneZa Outlook Addin", key.GetValue("FriendlyName"));
                    Assert.Equal("The CalneZa toolbar addin and contract integration", key.GetValue("Description"));
                    Assert.Equal(3, key.GetValue("LoadBehavior"));
                    Assert.Equal(Ui.AddinPath, key.GetValue("Assembly"));
                }
                // A window opened after installing must carry the add-in's Compose button, which
                // shows that the host picked up the registration.
                var loaded = Ui.Open();
                Assert.NotNull(Ui.Button(loaded, "Compose"));
                loaded.Close();

                AddinHost.Uninstall(Ui.AddinPath);
                // After uninstalling, the key is gone and a fresh window has no Compose button.
                Assert.Null(Registry.CurrentUser.OpenSubKey(ADXAddinModule.AddinsKey + @"\CalneZa.AddinModule"));
                Assert.Null(Ui.Button(Ui.Open(), "Compose"));
            }, install: false);
        }

        [Fact]
        public void Start_restores_the_remembered_sign_in_starts_the_update_timer_and_follows_the_selection()
        {
            Ui.Run(() =>
            {
                // The first window only sets up the remembered sign-in, and closing it stores that
                // state, as the quit test below checks through the registry.
                var before = Ui.Open("mailbox15.json");
                Options.Instance.RememberMe = true;
                Credentials.Instance.Email = Ui.User;
                Credentials.Instance.Token = "remembered-token";
                before.Close();
                // Decode(null) runs between closing and reopening, and the second window must
                // still show the remembered token.
                Credentials.Instance.Decode(null);

                var window = Ui.Open("mailbox15.json");
                Assert.Equal("remembered-token", Credentials.Instance.Token);
                Assert.False(Ui.Button(window, "Sign in").Visible);
                Assert.True(Ui.Button(window, "Sign out").Visible);
                // The sign-out button's SuperTip carries the signed-in address.
                Assert.Equal(Ui.User, ((ADXRibbonButton)Ui.Field(AddinModule.CurrentInstance, "ribbonButtonSignOut")).SuperTip);
                // The update timer is on from start and fires every 300000 ms, which is every five
                // minutes.
                var timer = (Timer)Ui.Field(AddinModule.CurrentInstance, "updatesTimer");
                Assert.True(timer.Enabled);
                Assert.Equal(300000, timer.Interval);

                // Reply follows the selection: it is enabled while a message is selected and
                // disabled again once nothing is.
                window.MessageList.Items[0].Selected = true;
                Assert.True(Ui.Button(window, "Reply").Enabled);
                window.MessageList.Items[0].Selected = false;
                Assert.False(Ui.Button(window, "Reply").Enabled);
            });
        }

        /// <summary>
        /// Both buttons open the browser on a redirect URL with the user's address in e, written
        /// with '@' percent-encoded as %40, and a t parameter. Only the path differs, compose or
        /// emails.
        /// </summary>
        [Theory]
        [InlineData("mailbox.json", "Compose", "https://demo.service-host.example/redirect/compose?e=demo.user%40example.com&t=YOUR_ACCESS_TOKEN")]
        [InlineData("mailbox15.json", "Tracking Report", "https://demo.service-host.example/redirect/emails?e=demo.user%40example.com&t=YOUR_ACCESS_TOKEN")]
        public void Compose_and_tracking_report_open_the_browser_for_the_current_user(string mailbox, string button, string url)
        {
            Ui.Run(() =>
            {
                // The browser log must then hold exactly this one URL.
                Ui.Button(Ui.Open(mailbox), button).PerformClick();
                Assert.Equal(new[] { url }, Ui.Recorded(Ui.BrowserLog));
            });
        }

        [Fact]
        public void Reply_signs_in_uploads_the_selected_messages_and_opens_the_reply_page()
        {
            Ui.Run(() =>
            {
                var window = Ui.Open();
                // The delivery report selected first is no mail item and is left out.
                window.MessageList.Items[0].Selected = true;
                // Rows 2 and 3 are the mail items that become the two threads checked below, keyed
                // by their EntryIDs.
                window.MessageList.Items[2].Selected = true;
                window.MessageList.Items[3].Selected = true;
                var reply = Ui.Button(window, "CalneZa Reply");

                Ui.When<ReplyDialog>(d => Ui.Shown<SignInTab>(d) != null, d =>
                {
                    var tab = Ui.Shown<SignInTab>(d);
                    Assert.Equal(Ui.User, tab.textBoxEmail.Text);
                    tab.textBoxPassword.Text = "wrong password";
                    Ui.Click(tab.buttonSignIn);
                });
                Ui.When<ReplyDialog>(d => Ui.Shown<ErrorTab>(d) != null, d =>
                {
                    Assert.Equal("Unauthorized", ((Label)Ui.Field(Ui.Shown<ErrorTab>(d), "labelError")).Text);
                    Ui.Click(Ui.Shown<ErrorTab>(d).buttonError);
                });
                reply.PerformClick();
                // A failed sign-in opens no reply page, so no browser launch is logged.
                Assert.False(File.Exists(Ui.BrowserLog));

                // The second click finds the sign-in tab again, and pressing Return in the
                // password box is enough to submit it.
                Ui.When<ReplyDialog>(d => Ui.Shown<SignInTab>(d) != null, d =>
                {
                    var tab = Ui.Shown<SignInTab>(d);
                    tab.textBoxPassword.Text = Ui.Password;
                    Ui.Press(tab.textBoxPassword, Keys.Return);
                });
                reply.PerformClick();

                var sent = Ui.Uploaded();
                // Every value is read back as a string, counts included. total_emails is 2 because
                // the delivery report is dropped.
                Assert.Equal("2", (string)sent["total_emails"]);
                Assert.Equal("Contract draft", (string)sent["subject"]);
                Assert.Equal("00000000A1F3C0DE0003", (string)sent["last_email"]);
                var bob = sent["threads"]["00000000A1F3C0DE0002"];
                Assert.Equal("Bob Evans", (string)bob["from"]);
                Assert.Equal("bob.evans@example.net", (string)bob["from_email"]);
                // Recipients come as plain addresses in their order, split by type into to, cc and
                // bcc. An empty list is still present as an empty array.
                Assert.Equal(new[] { "demo.user@example.com", "team@example.net" }, bob["to"].Select(t => (string)t));
                Assert.Empty(bob["cc"]);
                Assert.Empty(bob["attachments"]);
                var carol = sent["threads"]["00000000A1F3C0DE0003"];
                Assert.Equal(new[] { "archive@example.org" }, carol["bcc"].Select(t => (string)t));
                Assert.Equal(new[] { "contract-v2.docx" }, carol["attachments"].Select(t => (string)t));
                // timestamp is the received time's DateTime.Ticks as a decimal string, while
                // datetime is a readable form with the weekday and minutes but no seconds.
                Assert.Equal(new DateTime(2024, 5, 8, 8, 40, 30).Ticks.ToString(), (string)carol["timestamp"]);
                Assert.Equal("Wed, May 8, 2024 at 8:40 AM", (string)carol["datetime"]);
                // content_plain carries the plain-text body.
                Assert.Equal("Please review the draft before Friday.", (string)carol["content_plain"]);
            });
        }

        [Theory]
        [InlineData("12.0.0.6680", "Reply")]
        [InlineData("11.0.0.0", "CalneZa Reply")]
        public void Reply_from_an_open_message_uploads_that_message(string version, string button)
        {
            Ui.Run(() =>
            {
                var window = Ui.Open("mailbox.json", version);
                // The token comes straight from Ui.SignIn instead of from the sign-in dialog.
                Credentials.Instance.Token = Ui.SignIn();
                // An open delivery report is no mail item: nothing is sent and the buttons stay on.
                Ui.Button(window.OpenMessage(0), button).PerformClick();
                Assert.False(File.Exists(Ui.BrowserLog));
                Assert.True(Ui.Button(window, "Sign-in").Enabled);
                Ui.Button(window.OpenMessage(1), button).PerformClick();

                var sent = Ui.Uploaded();
                // One open message gives total_emails 1. The cc addresses and attachment names
                // keep their order, here one address and two file names.
                Assert.Equal("1", (string)sent["total_emails"]);
                Assert.Equal("Quarterly figures", (string)sent["subject"]);
                var alice = sent["threads"]["00000000A1F3C0DE0001"];
                Assert.Equal(new[] { "carol.diaz@example.org" }, alice["cc"].Select(t => (string)t));
                Assert.Equal(new[] { "figures.xlsx", "summary.pdf" }, alice["attachments"].Select(t => (string)t));
            });
        }

        [Fact]
        public void Sign_in_with_remember_me_swaps_sign_in_for_sign_out()
        {
            Ui.Run(() =>
            {
                var window = Ui.Open("mailbox15.json");
                // Return in the password box submits with Remember me ticked, and the result tab's
                // OK then closes the dialog.
                Ui.When<AuthDialog>(d => Ui.Shown<SignInTab>(d) != null, d =>
                {
                    var tab = Ui.Shown<SignInTab>(d);
                    Assert.Equal(Ui.User, tab.textBoxEmail.Text);
                    tab.textBoxPassword.Text = Ui.Password;
                    tab.checkBoxRemember.Checked = true;
                    Ui.Press(tab.textBoxPassword, Keys.Return);
                });
                Ui.When<AuthDialog>(d => Ui.Shown<ResultTab>(d) != null, d => Ui.Click(Ui.Shown<ResultTab>(d).buttonOK));
                Ui.Button(window, "Sign in").PerformClick();

                Assert.True(Credentials.Instance.Authenticated);
                // Signing in also sets the process-wide ServicePointManager.SecurityProtocol,
                // which must not include SSL 3.
                Assert.False(System.Net.ServicePointManager.SecurityProtocol.HasFlag(System.Net.SecurityProtocolType.Ssl3));
                // RememberMe follows the ticked box, and the Sign in button is swapped for Sign
                // out.
                Assert.True(Options.Instance.RememberMe);
                Assert.False(Ui.Button(window, "Sign in").Visible);
                Assert.True(Ui.Button(window, "Sign out").Visible);
            });
        }

        [Fact]
        public void Sign_out_ends_the_session_and_swaps_the_buttons_back()
        {
            Ui.Run(() =>
            {
                var window = Ui.Open("mailbox15.json");
                Ui.When<AuthDialog>(d => Ui.Shown<SignInTab>(d) != null, d =>
                {
                    var tab = Ui.Shown<SignInTab>(d);
                    tab.textBoxPassword.Text = Ui.Password;
                    Ui.Click(tab.buttonSignIn);
                });
                Ui.When<AuthDialog>(d => Ui.Shown<ResultTab>(d) != null, d => Ui.Click(Ui.Shown<ResultTab>(d).buttonOK));
                Ui.Button(window, "Sign in").PerformClick();
                // The token is kept so it can be sent again after signing out.
                string signedIn = Credentials.Instance.Token;

                // Sign out is confirmed on the SignOut tab. The dialog then comes back on the
                // sign-in tab and is simply closed.
                Ui.When<AuthDialog>(d => Ui.Shown<SignOut>(d) != null, d => Ui.Click(Ui.Shown<SignOut>(d).buttonSignout));
                Ui.When<AuthDialog>(d => Ui.Shown<SignInTab>(d) != null, d => d.Close());
                Ui.Button(window, "Sign out").PerformClick();

                Assert.False(Credentials.Instance.Authenticated);
                Assert.True(Ui.Button(window, "Sign in").Visible);
                Assert.False(Ui.Button(window, "Sign out").Visible);
                var again = new SignOutRequest(signedIn, Consts.urlAuthenticate);
                again.Execute();
                Assert.Equal(404, again.ResultCode);
            });
        }

        [Fact]
        public void Check_for_updates_launches_the_newer_msi_and_the_timer_offers_it_too()
        {
            Ui.Run(() =>
            {
                var window = Ui.Open();
                var module = AddinModule.CurrentInstance;
                // tick calls the protected Timer.OnTick by reflection, which raises Tick as if the
                // interval had passed, without waiting.
                Action tick = () => typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Ui.Field(module, "updatesTimer"), new object[] { EventArgs.Empty });
                // The timer ticks while the dialog is open; the dialog's own answer still counts.
                Ui.When<UpdatesDialog>(d => Ui.Button(d, "Update").Visible, d => { tick(); Ui.Click(Ui.Button(d, "Update")); });
                Ui.Button(window, "Check for updates").PerformClick();
                // Update launches msiexec with /i and the newest release's MSI URL, and the log
                // holds exactly that one line.
                Assert.Equal(new[] { "/i https://demo.service-host.example/downloads/CalneZa-1.1.0.msi" }, Ui.Recorded(Ui.MsiexecLog));

                // A plain tick offers the same update, and here it is cancelled. The wait ends
                // once the dialog was shown and the module's checkUpdates field is null again.
                bool offered = false;
                Ui.When<UpdatesDialog>(d => Ui.Button(d, "Update").Visible, d => { offered = true; Ui.Click(Ui.Button(d, "Cancel")); });
                tick();
                Ui.WaitFor(() => offered && Ui.Field(module, "checkUpdates") == null);
                // There is still a single msiexec line, so the cancelled offer launched nothing.
                Assert.Single(File.ReadAllLines(Ui.MsiexecLog));

                // A tick whose search finds nothing newer shows nothing and releases its dialog.
                tick();
                var hidden = (UpdatesDialog)Ui.Field(module, "checkUpdates");
                // ShowResult is called directly on the dialog the tick created. Afterwards the
                // dialog must be disposed and the module's checkUpdates field cleared.
                typeof(UpdatesDialog).GetMethod("ShowResult", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hidden, new object[] { string.Empty, null });
                Assert.True(hidden.IsDisposed);
                Assert.Null(Ui.Field(module, "checkUpdates"));
            });
        }

        [Fact]
        public void Quit_saves_the_options_and_the_remembered_sign_in()
        {
            Ui.Run(() =>
            {
                var window = Ui.Open();
                // Closing the window is the quit. It must write RememberMe as the DWORD 1 and the
                // sign-in as HashParam.
                Options.Instance.RememberMe = true;
                Credentials.Instance.Email = Ui.User;
                Credentials.Instance.Token = "session-token";
                window.Close();

                // Decoding the stored HashParam after Decode(null) must bring back the same
                // address and token, so the registry round trip alone restores them.
                Credentials.Instance.Decode(null);
                using (var key = Registry.CurrentUser.OpenSubKey(OptionsKey))
                {
                    Assert.Equal(1, key.GetValue("RememberMe"));
                    Credentials.Instance.Decode((string)key.GetValue("HashParam"));
                }
                Assert.Equal(Ui.User, Credentials.Instance.Email);
                Assert.Equal("session-token", Credentials.Instance.Token);
            });
        }

        [Fact]
        public void Each_step_writes_a_timestamped_line_to_the_days_log()
        {
            Ui.Run(() =>
            {
                var window = Ui.Open();
                Ui.Button(window, "Compose").PerformClick();
                window.Close();

                // The day's log is kept under the roaming application data folder in CalneZa
                // Solutions\CalneZa add-in\Logs. It is named with ddMMyy, two digits each for day,
                // month and year, so all of a day's entries share one file.
                string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "CalneZa Solutions", "CalneZa add-in", "Logs", DateTime.Today.ToString("ddMMyy") + ".txt");
                // The add-in keeps the file open for writing, and Mono refuses this process a second handle.
                var cat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("cat", "\"" + file + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                // The output is split on '\n' with blank lines dropped, and each entry must start
                // with four two-digit fields joined by colons.
                string[] lines = cat.StandardOutput.ReadToEnd().Split('\n').Where(l => l.Length > 0).ToArray();
                Assert.Matches(@"^\d\d:\d\d:\d\d:\d\d DoCompose start$", lines.Last(l => l.Contains("DoCompose start")));
                // Closing the window logs Shutdown as the very last line.
                Assert.EndsWith(" Shutdown", lines.Last());
            });
        }
    }
}
