using System;
using System.Collections.Generic;
using System.Threading;

namespace CalneZa
{
    /// <summary>
    /// Runs each request's Execute off the UI thread and then its Response on the thread that
    /// created the instance. Only a small command id is posted to that thread, never a pointer.
    /// </summary>
    class WebData
    {
        private static WebData instance;

        private RcvHandler handler;
        private Dictionary<int, DataRequest> executed = new Dictionary<int, DataRequest>();
        private object lockObject = new object();
        private int lastID;

        private WebData()
        {
            handler = new RcvHandler();
            handler.OnPostCommand += OnPostCommand;
        }

        internal static WebData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WebData();
                }
                return instance;
            }
        }

        internal void SendQuery(DataRequest query)
        {
            int id;
            lock (lockObject)
            {
                id = ++lastID;
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                query.Execute();
                lock (lockObject)
                {
                    executed[id] = query;
                }
                handler.PostCommand(id, IntPtr.Zero);
            });
        }

        private void OnPostCommand(int commandID, IntPtr param)
        {
            DataRequest query;
            lock (lockObject)
            {
                if (!executed.TryGetValue(commandID, out query)) return;
                executed.Remove(commandID);
            }
            query.Response();
        }

        /// <summary>
        /// Requests still running when this is called never deliver their Response.
        /// </summary>
        internal static void Dispose()
        {
            if (instance != null)
            {
                RcvHandler handler = instance.handler;
                handler.OnPostCommand -= instance.OnPostCommand;
                instance = null;
                try
                {
                    handler.Dispose();
                }
                catch (InvalidCastException)
                {
                    // Mono's X11 layer can't destroy a NativeWindow that isn't a control's; the
                    // window then stays until the process ends, which is harmless at shutdown.
                }
            }
        }
    }
}
