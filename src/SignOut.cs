/*
 * User control that asks whether to sign out.
 */
using System.Windows.Forms;

namespace CalneZa
{
    public partial class SignOut : UserControl
    {
        public SignOut()
        {
            InitializeComponent();
        }
    }
}
