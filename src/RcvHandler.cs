/*
 * Window that turns PostCommand calls from any thread into OnPostCommand events raised on the
 * thread that owns the window, carrying the command ID from wParam and the parameter from lParam.
 * Posting is asynchronous, so the event fires only once that thread dispatches the message;
 * Dispose destroys the window.
 */
using System;
using System.Windows.Forms;

namespace CalneZa
{
    class RcvHandler : NativeWindow
    {
        private int messageID = 0;
        private IntPtr thisHandle = IntPtr.Zero;
        private object lockObject = new object();

        internal event Action<int, IntPtr> OnPostCommand;

        internal int MessageID {
            get { return messageID; }
        }
        internal RcvHandler()
        {
            CreateParams p = new CreateParams();
            p.Caption = String.Empty;

            CreateHandle(p);
            thisHandle = this.Handle;

            messageID = 0x423;
        }
        internal void Dispose()
        {
            DestroyHandle();
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == messageID)
            {
                if (OnPostCommand != null)
                {
                    OnPostCommand(m.WParam.ToInt32(), m.LParam);
                }
            }
        }
        internal void PostCommand(int commandID, IntPtr param)
        {
            lock (lockObject)
            {
                WinAPI.PostMessage(thisHandle, messageID, new IntPtr(commandID), param);
            }
        }
    }
}
