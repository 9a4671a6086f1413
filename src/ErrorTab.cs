/*
 * A white panel showing an error title and a description above an OK button, with a hidden sign-up
 * link; SetError fills both labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalneZa
{
    public partial class ErrorTab : UserControl
    {
        public ErrorTab()
        {
            InitializeComponent();
        }

        public void SetError(string status, string description)
        {
            labelStatus.Text = status;
            labelError.Text = description;
        }

        private void labelRegisterNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void ErrorTab_Resize(object sender, EventArgs e)
        {
            // Re-centers the button horizontally on each resize and keeps its vertical position.
            buttonError.Location = new Point((this.Width - buttonError.Width) / 2, buttonError.Location.Y);
        }
    }
}
