/*
 * Shows a click-through layered tool window around another window. Its image comes from a bitmap
 * with per-pixel alpha rather than from normal painting. LayeredWindow renders its Draw output
 * into a bitmap, pushes it with UpdateLayeredWindow, and positions the window with SetWindowPos.
 * GlowWindow tracks an owner window, sits 27 px larger on each side, and draws the shared
 * Painter's shadow. One built from a Form follows that form's events, while one built from a
 * handle moves only when UpdatePos is called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace CalneZa
{
    public class LayeredWindow: Form
    {
        private byte alpha = 255;
        protected IntPtr ownerHandle = IntPtr.Zero;

        internal LayeredWindow()
            : base()
        {
            this.ShowInTaskbar = false;
        }

        public virtual byte Alpha
        {
            get { return alpha; }
        }

        /// <summary>
        /// Both paint handlers do nothing, since the window's content comes only from
        /// UpdateLayeredWindow.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        { }

        protected override void OnPaint(PaintEventArgs e)
        { }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Height = 0;
                cp.Width = 0;
                // WS_CLIPSIBLINGS
                cp.Style = 0x04000000;
                // Layered allows UpdateLayeredWindow, tool window keeps it off the Alt+Tab list,
                // and transparent lets mouse input pass through to the windows below. The Style
                // assignment above replaces every base style, so no caption or border is drawn.
                cp.ExStyle = (int)(WinAPI.WindowExStyles.ws_ex_layered |
                                   WinAPI.WindowExStyles.ws_ex_toolwindow | WinAPI.WindowExStyles.ws_ex_transparent); 
                return cp;
            }
        }

        internal virtual void Draw(Graphics canvas, Rectangle rect) { }

        internal virtual void UpdatePos(WinAPI.WINDOWPOS wPos, bool move = false)
        {
            // When move is false, the Draw output is rendered again at the given size. A pure move
            // only repositions the existing layer.
            if (!move)
            {
                Bitmap layer = new Bitmap(wPos.cx, wPos.cy);
                Graphics layerCanvas = Graphics.FromImage(layer);
                this.Draw(layerCanvas, new Rectangle(0, 0, wPos.cx, wPos.cy));
                // Converts the image to a GDI bitmap for UpdateLayeredWindow, and the handle is
                // deleted once the layer has been updated.
                IntPtr pic = layer.GetHbitmap(Color.FromArgb(0, 0, 0, 0));
                this.UpdateLayer(wPos, pic);
                WinAPI.DeleteObject(pic);
                layerCanvas.Dispose();
                layer.Dispose();
            }
            // SWP_NOSIZE leaves the size as UpdateLayeredWindow set it, so only position, z-order
            // and visibility change here. The window is shown without being activated.
            WinAPI.SetWindowPos(this.Handle, IntPtr.Zero, wPos.x, wPos.y, wPos.cx, wPos.cy,
                              WinAPI.SetWindowPosFlags.SWP_NOSIZE | WinAPI.SetWindowPosFlags.SWP_NOREDRAW | WinAPI.SetWindowPosFlags.SWP_NOACTIVATE | WinAPI.SetWindowPosFlags.SWP_SHOWWINDOW);
        }

        private void UpdateLayer(WinAPI.WINDOWPOS wPos, IntPtr bitmap)
        {
            IntPtr hScreendeviceContext = WinAPI.GetDC(WinAPI.GetDesktopWindow());
            IntPtr hMemoryDeviceContext = WinAPI.CreateCompatibleDC(hScreendeviceContext);
            IntPtr hOldObject = WinAPI.SelectObject(hMemoryDeviceContext, bitmap);
            Point location = new Point(wPos.x, wPos.y);
            Size size = new Size(wPos.cx, wPos.cy);
            Point source = new Point(0, 0);
            // The constant alpha scales the whole layer, and the last argument makes each pixel's
            // own alpha apply as well.
            WinAPI.BLENDFUNCTION blend = new WinAPI.BLENDFUNCTION(0, 0, this.Alpha, 1);
            WinAPI.UpdateLayeredWindow(this.Handle, hScreendeviceContext, ref location, ref size,
                                          hMemoryDeviceContext,
                                          ref source, 0, ref blend, (uint)WinAPI.ULW_ALPHA);
            WinAPI.SelectObject(hMemoryDeviceContext, hOldObject);
            WinAPI.DeleteDC(hMemoryDeviceContext);
            WinAPI.DeleteObject(hScreendeviceContext);
            WinAPI.ReleaseDC(WinAPI.GetDesktopWindow(), hScreendeviceContext);
        }
    }

    public class GlowWindow : LayeredWindow
    {
        private Painter painter;

        public GlowWindow(Form form)
            : base()
        {
            painter = Painter.Instance;
            if (form != null)
            {
                form.Activated += new EventHandler(OnFormActivated);
                form.FormClosed += new FormClosedEventHandler(OnFormClosed);
                form.LocationChanged += new EventHandler(OnFormLocationChanged);
                form.Resize += new EventHandler(OnFormResize);
                form.Move += new EventHandler(OnFormMove);
                this.ownerHandle = form.Handle;
            }
        }

        void OnFormMove(object sender, EventArgs e)
        {
        }

        private void OnFormActivated(object sender, EventArgs e)
        {
            this.UpdatePos(GetOwnerPos());
        }

        public GlowWindow(IntPtr formHandle)
            : base()
        {
            this.ownerHandle = formHandle;
        }

        public void UpdatePos()
        {
            this.UpdatePos(GetOwnerPos());
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            this.Hide();
        }

        private void OnFormResize(object sender, EventArgs e)
        {
            this.UpdatePos(GetOwnerPos());
        }

        private void OnFormLocationChanged(object sender, EventArgs e)
        {
            // LocationChanged only moves the window. Resize and Activated redraw the shadow at the
            // owner's current size.
            this.UpdatePos(GetOwnerPos(), true);
        }

        private WinAPI.WINDOWPOS GetOwnerPos()
        {
            WinAPI.WINDOWPOS wPos = new WinAPI.WINDOWPOS();
            WinAPI.RECT rect;
            WinAPI.GetWindowRect(this.ownerHandle, out rect);
            wPos.hwndInsertAfter = this.ownerHandle;
            // Example: an owner at (100,100) sized 800 x 600 gives x=73, y=73, cx=855 and cy=655,
            // with the extra pixel coming from the +1.
            int gap = 27;
            wPos.x = rect.Left - gap;
            wPos.y = rect.Top - gap;
            wPos.cx = (rect.Right - rect.Left) + gap * 2 + 1;
            wPos.cy = (rect.Bottom - rect.Top) + gap * 2 + 1;
            return wPos;
        }

        internal override void Draw(Graphics canvas, Rectangle rect)
        {
            if (this.painter != null)
                this.painter.DrawShadow(canvas, rect);
        }

        internal void SetOwner(IntPtr hwnd)
        {
            // Setting GWL_HWNDPARENT makes hwnd the owner, so this window stays above it and is
            // hidden with it when the owner is minimized.
            WinAPI.SetWindowLongCheck(this.Handle, WinAPI.GWL_HWNDPARENT, hwnd);
        }
    }

}
