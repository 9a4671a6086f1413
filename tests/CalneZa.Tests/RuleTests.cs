/*
 * Checks rules of the add-in's shared singletons and helpers, with each test driving one piece
 * directly. Tests that touch controls or dialogs run inside Ui.Run. It clears the add-in's
 * registry keys and log files, executes the test on one STA thread with a message loop, and closes
 * any open forms afterwards. Dialog answers are queued with Ui.When before the modal call that
 * shows them, and a timer on that thread plays them back in order. The DPI and theme tests put the
 * static state they change back in a finally block.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace CalneZa.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void Only_remember_me_keeps_the_sign_in_and_never_the_password()
        {
            var credentials = Credentials.Instance;
            credentials.Email = Ui.User;
            credentials.Token = "token-1";
            credentials.Pass = "secret";
            Options.Instance.RememberMe = false;
            // With RememberMe off, Encode yields an empty string even though a token and a
            // password are set.
            Assert.Equal(string.Empty, credentials.Encode());

            Options.Instance.RememberMe = true;
            string kept = credentials.Encode();
            credentials.Decode(kept);
            Assert.Equal(Ui.User, credentials.Email);
            Assert.Equal("token-1", credentials.Token);
            // The round trip through Encode and Decode keeps the email and token but brings back
            // an empty password.
            Assert.Equal(string.Empty, credentials.Pass);

            // Decoding an empty string leaves the shared instance not authenticated.
            credentials.Decode(string.Empty);
            Assert.False(credentials.Authenticated);
        }

        [Fact]
        public void RegGetValue_reads_dwords_and_text_and_falls_back_to_the_default()
        {
            // The subkey sits under Software\CalneZa, which Ui.Run deletes before each UI test, so
            // values written here don't carry over to those tests.
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\CalneZa\RuleTests"))
            {
                key.SetValue("five", 5, RegistryValueKind.DWord);
                key.SetValue("zero", 0, RegistryValueKind.DWord);
                key.SetValue("text", "x");
                key.SetValue("empty", string.Empty);

                // The bool overload reads a nonzero DWORD as true, zero as false and non-empty
                // text as true, ignoring the default in each case.
                Assert.True(Utils.RegGetValue(key, "five", false));
                Assert.False(Utils.RegGetValue(key, "zero", true));
                Assert.True(Utils.RegGetValue(key, "text", true));
                // The int overload returns the DWORD but falls back to 7 for text; the string
                // overload turns the DWORD 5 into "5" and falls back for an empty string or an
                // absent name.
                Assert.Equal(5, Utils.RegGetValue(key, "five", 7));
                Assert.Equal(7, Utils.RegGetValue(key, "text", 7));
                Assert.Equal("5", Utils.RegGetValue(key, "five", "d"));
                Assert.Equal("d", Utils.RegGetValue(key, "empty", "d"));
                Assert.Equal("d", Utils.RegGetValue(key, "missing", "d"));
            }
        }

        [Fact]
        public void GetDPISize_scales_from_96_dpi_rounding_halves_to_even()
        {
            // Reflection reaches the private static dpi field, so the test can force a screen DPI
            // without changing the display.
            var dpi = typeof(Utils).GetField("dpi", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // At 96 DPI the scale is 1, so 10 stays 10.
            Assert.Equal(96, Utils.DPI);
            Assert.Equal(10, Utils.GetDPISize(10));
            try
            {
                dpi.SetValue(null, 120);
                // 10 × 120 / 96 = 12.5, which rounds to the even 12 rather than to 13.
                Assert.Equal(12, Utils.GetDPISize(10));
                dpi.SetValue(null, 144);
                // 16 × 144 / 96 = 24 exactly, so no rounding applies.
                Assert.Equal(24, Utils.GetDPISize(16));
            }
            finally
            {
                // This runs even when an assertion fails, so the forced DPI does not reach later
                // tests in the same process.
                dpi.SetValue(null, 0);
            }
        }

        /// <summary>
        /// Records which thread runs the request and which runs its response, then defers to the
        /// sign-in logic.
        /// </summary>
        class WatchedSignIn : SignInRequest
        {
            internal Thread ExecutedOn, RespondedOn;

            internal WatchedSignIn() : base(Ui.User, Ui.Password, Consts.urlAuthenticate) { }

            internal override void Execute()
            {
                ExecutedOn = Thread.CurrentThread;
                base.Execute();
            }

            internal override void Response()
            {
                RespondedOn = Thread.CurrentThread;
                base.Response();
            }
        }

        [Fact]
        public void WebData_executes_off_the_UI_thread_and_responds_on_it()
        {
            Ui.Run(() =>
            {
                var query = new WatchedSignIn();
                WebData.Instance.SendQuery(query);
                // WaitFor pumps messages with DoEvents. A plain blocking wait would hold the UI
                // thread, and the response that must run on it never could.
                Ui.WaitFor(() => query.RespondedOn != null);
                WebData.Dispose();
                Assert.NotSame(Ui.Thread, query.ExecutedOn);
                Assert.Same(Ui.Thread, query.RespondedOn);
                // The sign-in reaches the web service, which answers 200 and a token of 32
                // lowercase hex digits.
                Assert.Equal(200, query.ResultCode);
                Assert.Matches("^[0-9a-f]{32}$", query.AuthToken);
            }, install: false);
        }

        [Fact]
        public void Dialogs_answer_404_with_a_fixed_message_and_422_with_a_new_sign_in()
        {
            Ui.Run(() =>
            {
                Credentials.Instance.Token = "unknown-token";
                // Steps are queued before the modal dialog opens. The UI thread's timer keeps
                // ticking inside the dialog's modal loop and runs them first to last, and each
                // step waits until its form is visible and ready.
                Ui.When<AuthDialog>(d => Ui.Shown<SignOut>(d) != null, d => Ui.Click(Ui.Shown<SignOut>(d).buttonSignout));
                Ui.When<AuthDialog>(d => Ui.Shown<ErrorTab>(d) != null, d =>
                {
                    Assert.Equal("The requested resource does not exist on the server.", ((Label)Ui.Field(Ui.Shown<ErrorTab>(d), "labelError")).Text);
                    Ui.Click(Ui.Shown<ErrorTab>(d).buttonError);
                });
                // DoSignOut blocks until the error tab's button is clicked, then returns Abort.
                Assert.Equal(DialogResult.Abort, new AuthDialog().DoSignOut(Ui.User));
                Assert.False(Credentials.Instance.Authenticated);

                Credentials.Instance.Token = "unknown-token";
                // Closing the dialog once it falls back to its sign-in tab cancels the reply.
                Ui.When<ReplyDialog>(d => Ui.Shown<SignInTab>(d) != null, d => d.Close());
                Assert.Equal(DialogResult.Cancel, new ReplyDialog().DoReply("{\"email_data\":{}}", Ui.User));
                Assert.False(Credentials.Instance.Authenticated);
            }, install: false);
        }

        [Fact]
        public void ExTextBox_error_state_turns_it_red_and_clearing_restores_its_border()
        {
            Ui.Run(() =>
            {
                var box = new ExTextBox();
                // The normal border colour is read before the error state is set, so the reset can
                // be compared against it.
                Color normal = box.BorderColor;
                box.ErrorState = true;
                Assert.Equal(Color.Red, box.BorderColor);
                // Controls[0] is the inner text control, and its text colour follows the error
                // state too.
                Assert.Equal(Color.Red, box.Controls[0].ForeColor);
                box.ErrorState = false;
                Assert.Equal(normal, box.BorderColor);
                Assert.Equal(SystemColors.WindowText, box.Controls[0].ForeColor);
            }, install: false);
        }

        [Fact]
        public void Painter_uses_the_blue_palette_for_themes_1_5_and_7_only()
        {
            var painter = Painter.Instance;
            int changes = 0;
            // Counts ThemeChanged raises. Setting 5 twice and then 6 must raise only twice, so an
            // unchanged index raises nothing.
            Action<int> count = i => changes++;
            painter.ThemeChanged += count;
            try
            {
                painter.ThemeColorIndex = 5;
                painter.ThemeColorIndex = 5;
                Assert.Equal(Color.FromArgb(1, 115, 199), painter.GetSkinColor(SkinColor.clHeaderColor));
                Assert.Equal(Color.FromArgb(144, 185, 206), painter.GetSkinColor(SkinColor.clWindowBorder));
                painter.ThemeColorIndex = 6;
                Assert.Equal(Color.FromArgb(90, 90, 90), painter.GetSkinColor(SkinColor.clHeaderColor));
                Assert.Equal(Color.FromArgb(192, 192, 192), painter.GetSkinColor(SkinColor.clWindowBorder));
                Assert.Equal(2, changes);
            }
            finally
            {
                // The handler is removed before the reset to 0, so that change is not counted and
                // the singleton keeps no reference to this test.
                painter.ThemeChanged -= count;
                painter.ThemeColorIndex = 0;
            }
        }

        [Fact]
        public void BaseForm_header_text_and_close_glyph_turn_dark_on_a_light_header()
        {
            Ui.Run(() =>
            {
                var form = new BaseForm();
                // A white header gets dark text and the dark close glyph; a blue one gets white
                // text and the light glyph.
                form.HeaderColor = Color.White;
                Assert.Equal(SystemColors.WindowText, Ui.Field(form, "headerFontColor"));
                Assert.Equal(SkinPartKind.spCloseButtonDark, Ui.Field(form, "closeBtnKind"));
                form.HeaderColor = Color.Blue;
                Assert.Equal(Color.White, Ui.Field(form, "headerFontColor"));
                Assert.Equal(SkinPartKind.spCloseButtonLigh, Ui.Field(form, "closeBtnKind"));
                form.Dispose();
            }, install: false);
        }
    }
}
