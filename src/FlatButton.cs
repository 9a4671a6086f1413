/*
 * Flat-styled button that cannot be selected, so clicking it does not take keyboard focus.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CalneZa
{
    [ComVisible(false)]
    class FlatButton : Button
    {
        public FlatButton()
            :
            base()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }

}
