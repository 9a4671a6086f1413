/*
 * Builds a hand cursor from an icon, with a size and hotspot matched to the screen DPI. Each
 * instance caches one native cursor and rebuilds it only when the requested DPI changes. GetCursor
 * compares the DPI with the cached one and calls Reset to free the old cursor. It then calls Get,
 * which scales the icon and turns it into a cursor with a custom hotspot through IconToCursor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CalneZa
{
    class DPICursor
    {
        protected Cursor cursor;
        protected Icon cursorIcon;
        protected int cursorDPI;

        public DPICursor() { }

        public DPICursor(Icon cursorIcon)
        {
            this.cursorIcon = cursorIcon;
        }

        /// <summary>
        /// Returns the cached cursor when dpi matches the last build. Otherwise it frees the cached
        /// cursor, records the new DPI and builds again.
        /// </summary>
        public Cursor GetCursor(int dpi)
        {
            if (dpi != this.cursorDPI)
                this.Reset();
            if (this.cursor == null)
            {
                this.cursorDPI = dpi;
                this.cursor = Get(dpi);
            }
            return this.cursor;
        }

        protected virtual Cursor Get(int dpi)
        {
            if (this.cursor == null)
            {
                Size cursorSize = Size.Empty;
                // Sizes step by DPI: 192 and up gives 48 px, 144 to 191 gives 32 px, and anything
                // lower gives 24 px. The hotspot x is 6 px at 96 DPI and scales with it, so 144
                // DPI gives 9 and 192 gives 12.
                if (dpi >= 192)
                    cursorSize = new Size(48, 48);
                else if (dpi >= 144)
                    cursorSize = new Size(32, 32);
                else
                    cursorSize = new Size(24, 24);
                Icon modifiedIcon = new Icon(this.cursorIcon, cursorSize);
                if (modifiedIcon != null)
                {
                    this.cursor = DPICursor.IconToCursor(modifiedIcon, (int)Math.Round(6 * dpi / 96f), 0);
                    modifiedIcon.Dispose();
                    return this.cursor;
                }
            }
            return Cursors.Default;
        }

        public void Reset()
        {
            if (this.cursor != null)
            {
                // A cursor made from a handle does not own it, so the handle is destroyed here.
                WinAPI.DestroyCursor(this.cursor.Handle);
                this.cursor.Dispose();
            }
            this.cursor = null;
        }

        public static Cursor IconToCursor(Icon icon, int hot_x, int hot_y)
        {
            WinAPI.ICONINFO ii = new WinAPI.ICONINFO();
            WinAPI.GetIconInfo(icon.Handle, out ii);
            ii.xHotspot = hot_x;
            ii.yHotspot = hot_y;
            // Clearing fIcon makes CreateIconIndirect produce a cursor, so the hotspot values take
            // effect.
            ii.fIcon = false;
            IntPtr handle = WinAPI.CreateIconIndirect(ref ii);
            // GetIconInfo made copies of both bitmaps; the cursor keeps its own.
            WinAPI.DeleteObject(ii.hbmMask);
            WinAPI.DeleteObject(ii.hbmColor);
            return new Cursor(handle);
        }

    }

    class DPICursors
    {
        public static readonly DPICursor CursorHand = new DPICursor(AddinImages.aero_link_l);
    }

}
