using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Win32;
using OutlookHost;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CalneZa.Tests
{
    /// <summary>
    /// One UI thread for the add-in and the stand-in Outlook, as Outlook has, and a user who answers
    /// the dialogs on it. Mono reads HOME once, so the tests share the run's HOME and Reset clears it.
    /// </summary>
    static class Ui
    {
        internal const string User = "demo.user@example.com", Password = "demo-password";
        internal static readonly string BrowserLog = Environment.GetEnvironmentVariable("BROWSER_LOG") ?? Path.Combine(Environment.GetEnvironmentVariable("HOME"), "browser.log");
        internal static readonly string MsiexecLog = Environment.GetEnvironmentVariable("MSIEXEC_LOG") ?? Path.Combine(Environment.GetEnvironmentVariable("HOME"), "msiexec.log");
        internal static Thread Thread;
        static Control invoker;
        static readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        static bool stepping;

        /// <summary>Started on first use, outside the type's initializer, which the thread would wait for.</summary>
        static void Start()
        {
            var ready = new ManualResetEventSlim();
            Thread = new Thread(() =>
            {
                invoker = new Control();
                invoker.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    if (stepping) return;
                    stepping = true;
                    while (steps.Count > 0 && steps.Peek()()) steps.Dequeue();
                    stepping = false;
                };
                timer.Start();
                ready.Set();
                Application.Run();
            });
            Thread.SetApartmentState(ApartmentState.STA);
            Thread.IsBackground = true;
            Thread.Start();
            ready.Wait();
        }

        /// <summary>Runs the test's user actions on the UI thread, with the add-in installed unless told not.</summary>
        internal static void Run(Action actions, bool install = true)
        {
            if (Thread == null) Start();
            Exception error = null;
            var done = new ManualResetEventSlim();
            invoker.BeginInvoke((Action)(() =>
            {
                try
                {
                    steps.Clear();
                    Registry.CurrentUser.DeleteSubKeyTree(@"Software\CalneZa", false);
                    Registry.CurrentUser.DeleteSubKeyTree(ADXAddinModule.AddinsKey, false);
                    File.Delete(BrowserLog);
                    File.Delete(MsiexecLog);
                    if (install) AddinHost.Install(AddinPath);
                    actions();
                    if (steps.Count > 0) throw new InvalidOperationException(steps.Count + " dialog steps were never reached");
                }
                catch (Exception e)
                {
                    error = e;
                }
                foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
                done.Set();
            }));
            if (!done.Wait(TimeSpan.FromSeconds(90))) throw new TimeoutException("The UI thread is stuck, " + steps.Count + " steps left");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal static string AddinPath
        {
            get { return typeof(AddinModule).Assembly.Location; }
        }

        /// <summary>Starts the stand-in Outlook with a mailbox beside it, at its version or the one given; its window is shown.</summary>
        internal static ExplorerWindow Open(string mailbox = "mailbox.json", string version = null)
        {
            var window = new ExplorerWindow(Path.Combine(Path.GetDirectoryName(typeof(ExplorerWindow).Assembly.Location), mailbox), version);
            window.Show();
            return window;
        }

        /// <summary>A user's step: once an open form of type T is ready, act on it.</summary>
        internal static void When<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            steps.Enqueue(() =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null || !ready(form)) return false;
                act(form);
                return true;
            });
        }

        /// <summary>Waits on the UI thread, its messages flowing, until the condition holds.</summary>
        internal static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                if (DateTime.Now > until) throw new TimeoutException("Condition never held");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>The visible control of type T on the form, such as the tab a dialog shows.</summary>
        internal static T Shown<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (!c.Visible) continue;
                if (c is T) return (T)c;
                T found = Shown<T>(c);
                if (found != null) return found;
            }
            return null;
        }

        internal static Button Button(Control root, string text)
        {
            return All(root).OfType<Button>().FirstOrDefault(b => b.Text == text);
        }

        static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        /// <summary>A mouse click, which also reaches the add-in's non-selectable FlatButtons.</summary>
        internal static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        internal static void Press(ExTextBox box, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box.Controls[0], new object[] { new KeyEventArgs(key) });
        }

        /// <summary>The lines a stand-in recorded, once it has recorded count of them.</summary>
        internal static string[] Recorded(string log, int count = 1)
        {
            WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length >= count);
            return File.ReadAllLines(log);
        }

        internal static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>A session token from the web service, as a sign-in gets it.</summary>
        internal static string SignIn()
        {
            var query = new SignInRequest(User, Password, Consts.urlAuthenticate);
            query.Execute();
            return query.AuthToken;
        }

        /// <summary>What the reply page the add-in opened holds: the JSON it uploaded.</summary>
        internal static Newtonsoft.Json.Linq.JToken Uploaded()
        {
            string url = Recorded(BrowserLog)[0];
            Xunit.Assert.StartsWith("https://demo.service-host.example/replies/", url);
            return Newtonsoft.Json.Linq.JObject.Parse(new System.Net.WebClient().DownloadString(url))["email_data"];
        }
    }
}
