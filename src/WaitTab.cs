/*
 * User control that shows one centered, ellipsized caption, by default a please-wait text.
 */
using System.Windows.Forms;

namespace CalneZa
{
    public partial class WaitTab : UserControl
    {
        public WaitTab()
        {
            InitializeComponent();
        }

        public void SetCaption(string text)
        {
            labelCaption.Text = text;
        }
    }
}
