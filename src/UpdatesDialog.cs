using System;
using System.Threading;

namespace CalneZa
{
    public partial class UpdatesDialog : BaseForm
    {
        private readonly Func<string> search;
        private bool searchStarted;

        /// <summary>
        /// Raised on the UI thread when the search ends; the flag says whether a newer version was
        /// found.
        /// </summary>
        public event Action<object, bool> SearchComplete;

        /// <summary>
        /// Address of the newer version's MSI; empty when the add-in is up to date.
        /// </summary>
        public string UpdateURL { get; private set; }

        public UpdatesDialog(Func<string> search)
        {
            InitializeComponent();
            this.search = search;
            UpdateURL = string.Empty;
        }

        /// <summary>
        /// Creates the window without showing it, which starts the search.
        /// </summary>
        public void NeedHandle()
        {
            var h = Handle;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The handle may be created again by ShowDialog; the search runs only once.
            if (searchStarted) return;
            searchStarted = true;
            // The search makes a blocking web request, so it runs on a pool thread.
            ThreadPool.QueueUserWorkItem(state =>
            {
                string url = string.Empty, error = null;
                try
                {
                    url = search() ?? string.Empty;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
                try
                {
                    BeginInvoke(new Action(() => ShowResult(url, error)));
                }
                catch (InvalidOperationException)
                {
                    // The dialog was closed and disposed while searching.
                }
            });
        }

        private void ShowResult(string url, string error)
        {
            if (IsDisposed) return;
            UpdateURL = url;
            bool found = url.Length > 0;
            if (found)
            {
                labelStatus.Text = "A new version of the add-in is available. Do you want to update now?";
                buttonUpdate.Visible = true;
            }
            else
            {
                labelStatus.Text = error ?? "The add-in is up to date.";
                buttonCancel.Text = "OK";
            }
            if (SearchComplete != null) SearchComplete(this, found);
        }
    }
}
