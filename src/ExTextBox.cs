/*
 * Wraps a borderless TextBox in a padded user control that paints its own one-pixel border. The
 * border colour can follow the skin, turn red for errors, or be switched off. The inner box fills
 * the control inside a 4 px padding, and this control's properties forward its text, password
 * character and background colour. Its TextChanged and KeyDown are re-raised through this
 * control's own events, except that text set through SetText raises no change event.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CalneZa
{
    [ComVisible(false)]
    public class ExTextBox : UserControl
    {
        protected TextBox textBox;
        /// <summary>
        /// The starting border colour comes from the shared Painter skin. The constructor copies it
        /// into normalBorderColor so ErrorState can restore it.
        /// </summary>
        private Color borderColor = Painter.Instance.GetSkinColor(SkinColor.clWindowBorder);
        private Color normalBorderColor = Color.LightGray;
        private bool errorState = false;
        private string defaultText = String.Empty;
        private bool enableBorder = true;
        /// <summary>
        /// True only while SetText writes the inner box, which keeps OnTextChanged silent.
        /// </summary>
        protected bool textUpdating;

        public ExTextBox(): base()
        {
            this.SuspendLayout();
            normalBorderColor = borderColor;
            // GetTextBox is virtual and runs inside this base constructor, so an override executes
            // before the subclass constructor body.
            textBox = this.GetTextBox();
            textBox.BorderStyle = BorderStyle.None;
            textBox.BackColor = this.BackColor;
            textBox.TextChanged += new EventHandler(OnTextChanged);
            textBox.Margin = new Padding(0, 0, 0, 0);
            textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
            textBox.Dock = DockStyle.Fill;
            this.Controls.Add(textBox);
            this.Padding = new Padding(4, 4, 4, 4);
            this.ResumeLayout();
        }

        [Browsable(true)]
        public event EventHandler TextChanged;

        [Browsable(true)]
        public event KeyEventHandler TextKeyDown;

        public Color BorderColor
        {
            get { return this.borderColor; }
            set
            {
                this.borderColor = value;
                Invalidate();
            }
        }

        public bool EnableBorder
        {
            get { return this.enableBorder; }
            set
            {
                if (this.enableBorder != value)
                {
                    this.enableBorder = value;
                    Invalidate();
                }
            }
        }

        public bool ErrorState
        {
            get { return this.errorState; }
            set
            {
                if (this.errorState != value)
                {
                    this.errorState = value;
                    if (errorState)
                    {
                        // Saves the current border colour before painting it red, so clearing the
                        // error puts it back. The text colour, however, resets to WindowText
                        // rather than to its earlier value.
                        this.normalBorderColor = this.borderColor;
                        this.textBox.ForeColor = this.BorderColor = Color.Red;
                    }
                    else
                    {
                        this.BorderColor = this.normalBorderColor;
                        this.textBox.ForeColor = SystemColors.WindowText;
                    }
                }
            }
        }

        [Browsable(true)]
        public override string Text
        {
            get
            {
                return this.textBox.Text;
            }
            set
            {
                this.textBox.Text = value;
            }
        }
        
        public char PasswordChar
        {
            get
            {
                return this.textBox.PasswordChar;
            }
            set
            {
                this.textBox.PasswordChar = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (textBox != null)
                this.textBox.Dispose();
            base.Dispose(disposing);
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                this.textBox.BackColor = value;
            }
        }

        [Browsable(false)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return BorderStyle.None;
            }
            set
            {
            }
        }

        internal void SetText(string text)
        {
            this.textUpdating = true;
            this.textBox.Text = text;
            this.textUpdating = false;
        }

        protected virtual TextBox GetTextBox()
        {
            return new System.Windows.Forms.TextBox();
        }

        public void DeselectAll()
        {
            // Moves the caret to the end of the text with a zero-length selection.
            this.textBox.Select(textBox.Text.Length, 0);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Repaints at once through a fresh Graphics so the border is redrawn at the new size.
            Graphics canvas = this.CreateGraphics();
            this.OnPaint(new PaintEventArgs(canvas, this.ClientRectangle));
            canvas.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Visible && this.EnableBorder)
            {
                Rectangle rect = new Rectangle(new Point(0, 0), this.ClientSize);
                // Draws into a buffer first, then renders it in one step. For a 100 x 24 client
                // the rectangle spans (0,0) to (99,23), because DrawRectangle includes its right
                // and bottom edges. A disabled control gets a light gray border, and Color.Empty
                // draws only the background.
                using (BufferedGraphics doubleBuffered = BufferedGraphicsManager.Current.Allocate(e.Graphics, rect))
                {
                    doubleBuffered.Graphics.Clear(this.BackColor);
                    if (this.borderColor != Color.Empty)
                    {
                        Pen pen = new Pen(this.Enabled ? this.borderColor : Color.LightGray);
                        Rectangle bounds = Rectangle.FromLTRB(0, 0, rect.Width - 1, rect.Height - 1);
                        doubleBuffered.Graphics.DrawRectangle(pen, bounds);
                        pen.Dispose();
                    }
                    doubleBuffered.Render(e.Graphics);
                }
            }
            else
                base.OnPaint(e);
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            // Changes made by SetText are swallowed here. All other inner changes are re-raised
            // with this control as sender.
            if (!this.textUpdating)
                if (TextChanged != null)
                    TextChanged(this, e); 
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Unlike TextChanged, the sender here is the inner TextBox, not this control.
            if (TextKeyDown != null)
                TextKeyDown(this.textBox, e); 
        }
    }
}
