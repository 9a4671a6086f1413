/*
 * Draws a borderless form with its own header, close button and one-pixel frame, and answers
 * Windows hit testing itself so that the header drags the window and, for sizable styles, the
 * edges resize it. The constructor scales all sizes by DPI. Each resize or FormBorderStyle change
 * rebuilds the list of hit-test rectangles, which WndProc checks on WM_NCHITTEST. WndProc also
 * closes the form on a click in the close area and shows a hand cursor over it. Painting goes
 * through Painter into an off-screen buffer, and after the form is shown a GlowWindow is created
 * under the same owner window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CalneZa
{
	public class BaseForm : Form
	{
		/// <summary>
		/// The constructor replaces these initial values with Utils.GetDPISize(8) and
		/// Utils.GetDPISize(4).
		/// </summary>
		private int btnOffset = 4, borderSize = 4;

		private GlowWindow glowWindow;
		/// <summary>
		/// Hit-test rectangles in client coordinates, checked in list order, so the first one that
		/// contains the point wins; the close button is added before the caption area that overlaps
		/// it.
		/// </summary>
		private List<HitTestArea> htAreas;
		private int btnSize;
		private HitTestArea closeBtn;
		/// <summary>
		/// Which close-button skin is drawn; the HeaderColor setter picks it by how bright the
		/// header is.
		/// </summary>
		private SkinPartKind closeBtnKind = SkinPartKind.spCloseButtonLigh;
		/// <summary>
		/// Border style as callers see it; the real window border stays None, and this value only
		/// decides whether resize areas are added.
		/// </summary>
		private FormBorderStyle borderStyle;
		private Image logo;
		private Bitmap iconImage;

		private int headerHeight = LayoutCaptionHeight;
		/// <summary>
		/// Header height at which the large-title layout starts; below it, PaintTo shows Text in
		/// the small row instead of Caption.
		/// </summary>
		private int minHeaderHeight = LayoutCaptionHeight;
		private Color headerColor = Painter.Instance.GetSkinColor(SkinColor.clHeaderColor);
		private Color borderColor = Painter.Instance.GetSkinColor(SkinColor.clHeaderColor);
		private Color headerFontColor = Color.White;

		internal static Int32 LayoutCaptionHeight = 60;
		protected Func<Int32, Cursor> GetCursor;

		public BaseForm()
		{
			Painter.Instance.Initialize(GetType().Namespace);

			// Sets the real window border through base, because this class hides FormBorderStyle;
			// the header, frame and resize edges are drawn and hit-tested here instead.
			base.FormBorderStyle = FormBorderStyle.None;
			this.headerHeight = Utils.GetDPISize(BaseForm.LayoutCaptionHeight);
			this.minHeaderHeight = Utils.GetDPISize(BaseForm.LayoutCaptionHeight);
			this.borderSize = Utils.GetDPISize(4);
			this.htAreas = new List<HitTestArea>();
			this.btnSize = Utils.GetDPISize(16);
			this.btnOffset = Utils.GetDPISize(8);

			ShowInTaskbar = false;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BaseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(284, 261);
			this.Name = "BaseForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Releases the glow window and the cached icon bitmap before the form's own resources.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			if (this.glowWindow != null)
			{
				this.glowWindow.Dispose();
			}
			if (this.iconImage != null)
			{
				this.iconImage.Dispose();
			}
			base.Dispose(disposing);
		}

		public Int32 HeaderHeight
		{
			get
			{
				return headerHeight;
			}
			set
			{
				if (headerHeight != value)
				{
					// The value is scaled by DPI and then clamped to 0..Height/2; for example, on
					// a form 300 pixels high a scaled 200 becomes 150.
					headerHeight = Utils.GetDPISize(value);
					if (headerHeight < 0)
					{
						headerHeight = 0;
					}
					if (headerHeight > Height / 2)
					{
						headerHeight = Height / 2;
					}
					Invalidate();
				}
			}
		}

		public Color HeaderColor
		{
			get
			{
				return headerColor;
			}
			set
			{
				if (headerColor != value)
				{
					if (headerColor == Color.Empty)
					{
						headerColor = Painter.Instance.GetSkinColor(SkinColor.clHeaderColor);
					}
					headerColor = value;
					// Luma with the Rec. 601 weights, scaled to 0..1. Above 0.5 the header counts
					// as light and gets dark text and the dark close button. Pure yellow
					// (255,255,0) gives about 0.886, so its text becomes WindowText.
					Double lightness = (0.299 * headerColor.R + 0.587 * headerColor.G + 0.114 * headerColor.B) / 255;
					if ((1 - lightness) < 0.5)
					{
						headerFontColor = SystemColors.WindowText;
						closeBtnKind = SkinPartKind.spCloseButtonDark;
					}
					else
					{
						headerFontColor = Color.White;
						closeBtnKind = SkinPartKind.spCloseButtonLigh;
					}
					Invalidate();
				}
			}
		}

		public Color BorderColor
		{
			get
			{
				return borderColor;
			}
			set
			{
				if (borderColor != value)
				{
					if (borderColor == Color.Empty)
					{
						borderColor = Painter.Instance.GetSkinColor(SkinColor.clHeaderColor);
					}
					borderColor = value;
					Invalidate();
				}
			}
		}

		public String Caption
		{
			get;
			set;
		}

		/// <summary>
		/// Keeps docked child controls off the side and bottom borders and below the header, using
		/// the current sizes each time it is read.
		/// </summary>
		protected override Padding DefaultPadding
		{
			get
			{
				return new Padding(borderSize, headerHeight, borderSize, borderSize);
			}
		}

		public Image Logo
		{
			get
			{
				return logo;
			}
			set
			{
				if (logo != value)
				{
					logo = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Hides Form.Text so that setting it also repaints the header, where the text is drawn.
		/// </summary>
		public new String Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				this.Invalidate();
			}
		}

		public new FormBorderStyle FormBorderStyle
		{
			get
			{
				return borderStyle;
			}
			set
			{
				borderStyle = value;
				// Only the hit-test areas change; the window itself keeps no system border.
				InitHitTest();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Converts the form icon once, at load, into a bitmap of DPI-scaled 16 pixels; PaintTo
			// draws it in the header's small row and Dispose releases it.
			if (this.ShowIcon == true)
			{
				Icon skinIcon = new Icon(this.Icon, new Size(Utils.GetDPISize(16), Utils.GetDPISize(16)));
				if (skinIcon != null)
				{
					this.iconImage = skinIcon.ToBitmap();
					skinIcon.Dispose();
				}
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (DesignMode == false)
			{
				glowWindow = new GlowWindow(this);
				glowWindow.UpdatePos();

				// Copies this form's owner window to the glow window, so both windows share one
				// owner.
				var hwnd = WinAPI.GetWindowLongCheck(Handle, WinAPI.GWLP_HWNDPARENT);
				if (glowWindow != null)
				{
					WinAPI.SetWindowLongCheck(glowWindow.Handle, WinAPI.GWLP_HWNDPARENT, hwnd);
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			PaintTo(e.Graphics);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			InitHitTest();
		}

		/// <summary>
		/// Rebuilds every hit-test rectangle from the current client size. For a 300x200 client
		/// with btnSize 16 and btnOffset 8, the close area is (276, 8, 16, 16). Clearing
		/// StateChanged detaches the old close area before it is replaced.
		/// </summary>
		private void InitHitTest()
		{
			htAreas.Clear();
			if (closeBtn != null)
			{
				closeBtn.StateChanged = null;
			}
			var headerSize = HeaderHeight;
			var rect = ClientRectangle;
			htAreas.Add(closeBtn = new HitTestArea(WinAPI.HitTestValues.HTCLOSE, new Rectangle(rect.Right - btnOffset - btnSize, rect.Top + btnOffset, btnSize, btnSize)));
			htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTCAPTION, Rectangle.FromLTRB(rect.Left + borderSize, rect.Top + borderSize, rect.Right - borderSize, rect.Top + borderSize + headerSize)));
			// Resize areas form a band borderSize wide around the client area, with corners kept
			// apart from the side strips; other styles keep only the close and caption areas.
			if (borderStyle == FormBorderStyle.Sizable || borderStyle == FormBorderStyle.SizableToolWindow)
			{
				htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTTOP, Rectangle.FromLTRB(rect.Left + borderSize, rect.Top, rect.Right - borderSize, rect.Top + borderSize)));
				htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTTOPLEFT, Rectangle.FromLTRB(rect.Left, rect.Top, rect.Left + borderSize, rect.Top + borderSize)));
				htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTTOPRIGHT, Rectangle.FromLTRB(rect.Right - borderSize, rect.Top, rect.Right, rect.Top + borderSize)));

				htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTBOTTOM, Rectangle.FromLTRB(rect.Left + borderSize, rect.Bottom - borderSize, rect.Right - borderSize, rect.Bottom)));
				htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTBOTTOMLEFT, Rectangle.FromLTRB(rect.Left, rect.Bottom - borderSize, rect.Left + borderSize, rect.Bottom)));
				htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTBOTTOMRIGHT, Rectangle.FromLTRB(rect.Right - borderSize, rect.Bottom - borderSize, rect.Right, rect.Bottom)));

				htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTLEFT, Rectangle.FromLTRB(rect.Left, rect.Top + borderSize, rect.Left + borderSize, rect.Bottom - borderSize)));
				htAreas.Add(new HitTestArea(WinAPI.HitTestValues.HTRIGHT, Rectangle.FromLTRB(rect.Right - borderSize, rect.Top + borderSize, rect.Right, rect.Bottom - borderSize)));
			}
		}

		private void PaintTo(Graphics dc)
		{
			var logoSize = logo != null ? new Size(Utils.GetDPISize(logo.Width), Utils.GetDPISize(logo.Height)) : Size.Empty;
			// Draws into a buffer the size of the client area and copies it to the screen at the
			// end, so a partly drawn frame is never visible.
			var buffered = BufferedGraphicsManager.Current.Allocate(dc, ClientRectangle);
			var g = buffered.Graphics;

			var rect = ClientRectangle;
			// Shrinks the rectangle by one pixel so that DrawRectangle's frame, which covers
			// Width+1 pixels, stays inside; the two fills add that pixel back.
			rect.Width--;
			rect.Height--;

			Color color = HeaderColor;
			Painter.Instance.DrawBackGround(g, new Rectangle(rect.Left, rect.Top, rect.Width + 1, HeaderHeight), color);
			Painter.Instance.DrawBackGround(g, Rectangle.FromLTRB(rect.Left, rect.Top + HeaderHeight, rect.Right + 1, rect.Bottom + 1), Color.White);

			if (closeBtn != null)
			{
				Painter.Instance.DrawSkin(g, closeBtn.Bounds, closeBtnKind, ControlState.isUp, 1f);
			}
			// The logo is drawn only if it fits within the header below its two-border top margin.
			// Otherwise the header shows the icon and text.
			if (logo != null && logoSize.Height + borderSize * 2 < HeaderHeight)
			{
				// The logo sits four border widths from the left and two from the top.
				var logoRect = new Rectangle(new Point(borderSize * 4, borderSize * 2), logoSize);
				g.DrawImage(logo, logoRect, new Rectangle(Point.Empty, logo.Size), GraphicsUnit.Pixel);
			}
			else
			{
				var iconSize = Size.Empty;
				if (iconImage != null)
				{
					iconSize = iconImage.Size;
					// Centers the icon on the close button's row; a 20-pixel icon beside a
					// 16-pixel button starts 2 pixels higher.
					g.DrawImage(iconImage, rect.Left + btnOffset, rect.Top + btnOffset + (btnSize - iconSize.Height) / 2);
				}
				var offset = iconSize.Width > 0 ? iconSize.Width + borderSize : 0;
				var innerRect = Rectangle.FromLTRB(rect.Left + btnOffset + offset, rect.Top + btnOffset, rect.Right - btnOffset, rect.Top + btnOffset + btnSize);
				innerRect.Inflate(0, Utils.GetDPISize(2));

				// In a short header only Text fits, so it goes in the small row; in a full header
				// the small row shows Caption and Text is drawn larger below it.
				var text = HeaderHeight < minHeaderHeight ? Text : Caption;
				if (!String.IsNullOrEmpty(text))
				{
					Painter.Instance.DrawText(g, innerRect, text, this.Font, headerFontColor, color, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
				}
				if (HeaderHeight >= minHeaderHeight && !String.IsNullOrEmpty(Text))
				{
					var captionFont = new Font(this.Font.FontFamily, this.Font.Size * 1.4f);
					var captionSize = TextRenderer.MeasureText(g, Text, captionFont, new Size(Int32.MaxValue, 0), TextFormatFlags.NoPadding);
					// Anchors the large title to the bottom of the header; with a header of 60,
					// text 25 high and a border of 4, the box spans y 27 to 60 and the text is
					// centered in it.
					innerRect = Rectangle.FromLTRB(rect.Left + btnOffset, HeaderHeight - captionSize.Height - borderSize - borderSize, rect.Right - btnOffset, headerHeight);
					Painter.Instance.DrawText(g, innerRect, Text, captionFont, headerFontColor, color, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
					captionFont.Dispose();
				}
			}
			var pen = new Pen(BorderColor);
			g.DrawRectangle(pen, rect);
			pen.Dispose();

			buffered.Render(dc);
			buffered.Dispose();
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WinAPI.WM_NCHITTEST)
			{
				// lParam holds the signed screen x in its low word and y in its high word;
				// shifting left and then right by 16 sign-extends x, so it stays negative on
				// monitors left of the primary one. Subtracting Location then gives window
				// coordinates.
				Point pt = new Point((int)m.LParam << 16 >> 16, (int)m.LParam >> 16);
				pt.Offset(-Location.X, -Location.Y);
				// A point outside every area goes on to the default handler.
				var result = htAreas.FirstOrDefault(ht => ht.Bounds.Contains(pt));
				if (result != null)
				{
					m.Result = (IntPtr)(int)result.HitTest;
					return;
				}
			}
			else if (m.Msg == WinAPI.WM_NCLBUTTONDOWN)
			{
				// A left click on the area reported as HTCLOSE arrives here with that code in
				// wParam.
				if (m.WParam == (IntPtr)(int)WinAPI.HitTestValues.HTCLOSE)
				{
					Close();
				}
			}
			else if (m.Msg == WinAPI.WM_SETCURSOR)
			{
				// The low word of lParam is the hit-test code at the pointer. Over the close area
				// a DPI-sized hand cursor is set, and returning early skips the default handler,
				// which would reset the cursor.
				if ((m.LParam.ToInt32() & 0xffff) == (int)WinAPI.HitTestValues.HTCLOSE)
				{
					WinAPI.SetCursor(DPICursors.CursorHand.GetCursor(Utils.DPI).Handle);
					return;
				}
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// One hit-test rectangle with its Windows hit-test code; setting State to a new value
		/// calls StateChanged, and setting an equal value does nothing.
		/// </summary>
		private class HitTestArea
		{
			private ControlState state;

			internal HitTestArea(WinAPI.HitTestValues ht, Rectangle rect)
			{
				HitTest = ht;
				Bounds = rect;
			}

			internal WinAPI.HitTestValues HitTest { get; private set; }
			internal Rectangle Bounds { get; private set; }
			internal Action<HitTestArea> StateChanged;
			internal ControlState State
			{
				get
				{
					return state;
				}
				set
				{
					if (state != value)
					{
						state = value;
						if (StateChanged != null)
						{
							StateChanged(this);
						}
					}
				}
			}
		}
	}
}
