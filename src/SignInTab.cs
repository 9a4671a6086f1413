using System.Windows.Forms;

namespace CalneZa
{
    public partial class SignInTab : UserControl
    {
        public SignInTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the tab for a new sign-in: both boxes empty and Remember me cleared.
        /// </summary>
        public void InitControls()
        {
            textBoxEmail.Text = string.Empty;
            textBoxPassword.Text = string.Empty;
            checkBoxRemember.Checked = false;
        }
    }
}
