/*
 * User control with a centred status line over an OK button.
 */
using System.Windows.Forms;

namespace CalneZa
{
    public partial class ResultTab : UserControl
    {
        public ResultTab()
        {
            InitializeComponent();
        }
    }
}
