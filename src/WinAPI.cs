/*
 * Declares the user32 and gdi32 entry points with the message ids, hit-test codes, style flags and
 * sequential structures they take. Callers pass these constants and structures straight to the
 * native functions, so the values and field order must match the Win32 headers. GetWindowLongCheck
 * and SetWindowLongCheck choose the 32- or 64-bit window-long export by pointer size, and
 * GetSystemDpi reads the screen's horizontal DPI through a screen device context it releases
 * before returning.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CalneZa
{
    /// <summary>
    /// The user32 and gdi32 calls, messages and structures the add-in uses.
    /// </summary>
    class WinAPI
    {
        /// <summary>
        /// The reply to this message is one of HitTestValues; answering HTCAPTION for a client
        /// point lets a drag there move the window.
        /// </summary>
        internal const int WM_NCHITTEST = 0x0084;
        /// <summary>
        /// With a HitTestValues code in wParam, this message starts the same move or resize that a
        /// press on that frame part would.
        /// </summary>
        internal const int WM_NCLBUTTONDOWN = 0x00A1;
        /// <summary>
        /// Handling this message and calling SetCursor replaces the class cursor while the pointer
        /// is over the window.
        /// </summary>
        internal const int WM_SETCURSOR = 0x0020;

        /// <summary>
        /// For a top-level window this index reads or replaces the owner window, not a parent; both
        /// names carry the same value, one for each pair of calls.
        /// </summary>
        internal const int GWL_HWNDPARENT = -8;
        internal const int GWLP_HWNDPARENT = -8;

        /// <summary>
        /// Tells UpdateLayeredWindow to blend with the BLENDFUNCTION passed to it rather than use
        /// the colour key.
        /// </summary>
        internal const int ULW_ALPHA = 0x02;

        /// <summary>
        /// GetDeviceCaps index for horizontal pixels per logical inch.
        /// </summary>
        private const int LOGPIXELSX = 88;

        internal enum HitTestValues
        {
            HTCAPTION = 2,
            HTLEFT = 10,
            HTRIGHT = 11,
            HTTOP = 12,
            HTTOPLEFT = 13,
            HTTOPRIGHT = 14,
            HTBOTTOM = 15,
            HTBOTTOMLEFT = 16,
            HTBOTTOMRIGHT = 17,
            HTCLOSE = 20
        }

        /// <summary>
        /// A layered window must carry ws_ex_layered before UpdateLayeredWindow succeeds;
        /// ws_ex_transparent on a layered window lets mouse input fall through to windows below,
        /// and ws_ex_toolwindow keeps the window off the taskbar.
        /// </summary>
        [Flags]
        internal enum WindowExStyles
        {
            ws_ex_transparent = 0x00000020,
            ws_ex_toolwindow = 0x00000080,
            ws_ex_layered = 0x00080000
        }

        [Flags]
        internal enum SetWindowPosFlags : uint
        {
            SWP_NOSIZE = 0x0001,
            SWP_NOREDRAW = 0x0008,
            SWP_NOACTIVATE = 0x0010,
            SWP_SHOWWINDOW = 0x0040
        }

        /// <summary>
        /// Mirrors the native WINDOWPOS that WM_WINDOWPOSCHANGING and WM_WINDOWPOSCHANGED point to
        /// in lParam, so the field order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public uint flags;
        }

        /// <summary>
        /// Right and Bottom are exclusive, so the width is Right - Left: a window from 100 to 400
        /// is 300 pixels wide.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// For per-pixel alpha the source bitmap must be 32-bit with premultiplied colours;
        /// SourceConstantAlpha 255 leaves each pixel's own alpha unchanged.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct BLENDFUNCTION
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;

            public BLENDFUNCTION(byte op, byte flags, byte alpha, byte format)
            {
                BlendOp = op;
                BlendFlags = flags;
                SourceConstantAlpha = alpha;
                AlphaFormat = format;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct ICONINFO
        {
            /// <summary>
            /// A bool field is marshalled as a 4-byte Win32 BOOL, which keeps the native layout.
            /// </summary>
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            /// <summary>
            /// GetIconInfo creates both bitmaps, and the caller must free them with DeleteObject.
            /// </summary>
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        /// <summary>
        /// Queues the message and returns at once, without waiting for it to be handled.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        internal static extern IntPtr SetCursor(IntPtr hCursor);

        [DllImport("user32.dll")]
        internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy,
                                                 SetWindowPosFlags uFlags);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// The window must already be layered, and hdcSrc must have the bitmap to show selected
        /// into it.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref Point pptDst, ref Size psize,
                                                        IntPtr hdcSrc, ref Point pptSrc, uint crKey,
                                                        ref BLENDFUNCTION pblend, uint dwFlags);

        [DllImport("user32.dll")]
        internal static extern bool GetIconInfo(IntPtr hIcon, out ICONINFO piconinfo);

        /// <summary>
        /// The bitmaps in piconinfo are copied, so the caller still deletes its own; the handle
        /// returned is freed with DestroyCursor.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr CreateIconIndirect(ref ICONINFO piconinfo);

        [DllImport("user32.dll")]
        internal static extern bool DestroyCursor(IntPtr hCursor);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// A memory DC, freed with DeleteDC once the bitmap selected into it has been swapped back
        /// out.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        /// <summary>
        /// Returns the object that was selected before, which has to be selected back before the DC
        /// is deleted.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteDC(IntPtr hdc);

        /// <summary>
        /// The *Ptr functions exist only in 64-bit user32; 32-bit processes use the plain ones.
        /// </summary>
        internal static IntPtr GetWindowLongCheck(IntPtr hWnd, int nIndex)
        {
            // IntPtr.Size is 8 only in a 64-bit process.
            if (IntPtr.Size == 8)
                return GetWindowLongPtr(hWnd, nIndex);
            return new IntPtr(GetWindowLong(hWnd, nIndex));
        }

        internal static IntPtr SetWindowLongCheck(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            if (IntPtr.Size == 8)
                return SetWindowLongPtr(hWnd, nIndex, dwNewLong);
            // ToInt32 would throw for a 64-bit value, but this line runs only in a 32-bit process,
            // where every pointer fits.
            return new IntPtr(SetWindowLong(hWnd, nIndex, dwNewLong.ToInt32()));
        }

        /// <summary>
        /// Horizontal pixels per logical inch of the screen, 96 at 100%.
        /// </summary>
        internal static int GetSystemDpi()
        {
            // A null window gives a DC for the whole screen.
            IntPtr hdc = GetDC(IntPtr.Zero);
            // At 150% scaling this returns 144.
            int dpi = GetDeviceCaps(hdc, LOGPIXELSX);
            // Each GetDC needs a matching ReleaseDC, and the DC is not used after this call.
            ReleaseDC(IntPtr.Zero, hdc);
            return dpi;
        }
    }
}
