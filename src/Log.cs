/*
 * Writes timestamped lines to a per-day text file under the user's application data folder,
 * through one shared instance created on first use. AddMessage queues each line and posts a window
 * message to a LogReceiver window; when that window's thread dispatches the message, one queued
 * line is written. Flush writes whatever is still queued, closes the file and window, and drops
 * the instance so the next AddMessage starts a new one. lockInstance guards creating and dropping
 * the instance; lockObject guards the queue and writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace CalneZa
{
    public class Log
    {
        private static Log instance = null;
        private static object lockInstance = new object();
        private object lockObject = new object();

        private Queue<string> queue;
        private FileStream fs;
        private StreamWriter sw;

        private LogReceiver receiver;

        private Log()
        {
            queue = new Queue<string>();

            string folder = Utils.GetUserDataLocation(Consts.CompanyName, Consts.ProductName, "Logs");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);

            }
            // The ddMMyy pattern gives six digits (day, month, two-digit year), so every run on
            // the same day writes to the same file.
            string log = String.Format("{0}\\{1:ddMMyy}.txt", folder, DateTime.Today);

            // Built inside the constructor, so the window belongs to whichever thread logs first,
            // and lines reach the file only while that thread dispatches window messages.
            receiver = new LogReceiver();
            receiver.CommandReceived += OnCommandReceived;

            // OpenOrCreate does not truncate; seeking to the end makes new lines go after anything
            // already logged today.
            fs = new FileStream(log, FileMode.OpenOrCreate, FileAccess.Write);
            sw = new StreamWriter(fs);
            fs.Seek(0, SeekOrigin.End);
        }

        private void OnCommandReceived(IntPtr wParam, IntPtr lParam)
        {
            if (wParam == new IntPtr(LogReceiver.LOG_COMMAND))
            {
                InternalGetMessage();
            }
        }

        public static void Flush()
        {
            lock (lockInstance)
            {
                if (instance != null)
                {
                    instance.InternalDispose();
                    instance = null;
                }
            }
        }

        private void InternalDispose()
        {
            while (InternalGetMessage()) ;
            sw.Flush();

            receiver.CommandReceived -= OnCommandReceived;
            receiver.DestroyHandle();

            sw.Dispose();
            fs.Dispose();
        }

        private static Log GetInstance()
        {
            lock (lockInstance)
            {
                if (instance == null)
                {
                    instance = new Log();
                }
            }
            return instance;
        }
        private bool InternalGetMessage()
        {
            bool result = false;
            lock (lockObject)
            {
                if (queue.Count > 0)
                {
                    result = true;
                    string s = queue.Dequeue();
                    sw.WriteLine(s);
                }
            }
            return result;
        }
        private void InternalPutMessage(string message, bool newLine)
        {
            // The HH:mm:ss:ff pattern ends in hundredths of a second, so a line reads like
            // "14:03:07:25 started"; with newLine, "\n" goes before the timestamp and leaves an
            // empty line above the entry.
            string s = String.Format("{0:HH':'mm':'ss':'ff} ", DateTime.Now) + message;
            if (newLine)
            {
                s = "\n" + s;
            }

            lock (lockObject)
            {
                queue.Enqueue(s);
                receiver.PostCommand(new IntPtr(LogReceiver.LOG_COMMAND), IntPtr.Zero);
            }
        }
        public static void AddMessage(string message, bool newLine = false)
        {
            // Under the instance lock, so Flush can't close the instance while a line goes in.
            lock (lockInstance)
            {
                GetInstance().InternalPutMessage(message, newLine);
            }
        }
    }

    /// <summary>
    /// Zero-width window parented to the desktop that turns PostCommand calls into CommandReceived
    /// events on the thread that created it.
    /// </summary>
    class LogReceiver : System.Windows.Forms.NativeWindow
    {
        public const uint LOG_MSG_ID = 0x422;
        public const int LOG_COMMAND = 111;

        private object lockObj = new object();
        private uint msgID = 0;
        public event Action<IntPtr, IntPtr> CommandReceived;

        public LogReceiver()
        {
            msgID = LOG_MSG_ID;

            System.Windows.Forms.CreateParams p = new System.Windows.Forms.CreateParams();
            p.Parent = WinAPI.GetDesktopWindow();
            p.Width = 0;
            p.Caption = String.Empty;
            CreateHandle(p);
        }
        internal void PostCommand(IntPtr wParam, IntPtr lParam)
        {
            lock (lockObj)
            {
                WinAPI.PostMessage(Handle, (int)msgID, wParam, lParam);
            }
        }

        /// <summary>
        /// Only msgID is consumed, raising CommandReceived with the raw parameters and returning
        /// zero; every other message gets default handling.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == msgID)
            {
                if (CommandReceived != null)
                {
                    CommandReceived(m.WParam, m.LParam);
                }
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
