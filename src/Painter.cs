/*
 * Draws skinned UI pieces from one embedded bitmap and supplies theme colors through a single
 * shared instance. The bitmap is read from the assembly resource named from ns on first use,
 * cached in skinBitmap, and released by Dispose, so the next draw reloads it. Initialize only
 * changes which resource is read if it runs before that first load. GetSkinRect maps a part kind
 * to a source area that DrawShadow, DrawImageByParts and DrawSkin copy with an alpha matrix, while
 * fills, frames and text use plain GDI+ or TextRenderer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

namespace CalneZa
{
    internal class Painter
    {
        /// <summary>
        /// The constructor is private, so every caller uses this one instance and shares its cached
        /// bitmap and theme index.
        /// </summary>
        internal static Painter Instance = new Painter();

        /// <summary>
        /// Prefix of the embedded resource name; it defaults to this class's namespace and can be
        /// replaced by Initialize.
        /// </summary>
        string ns;

        Painter()
        {
            this.ThemeColorIndex =  0;
            ns = this.GetType().Namespace;
        }

        internal void Dispose()
        {
            if (skinBitmap != null) skinBitmap.Dispose();
            skinBitmap = null;
        }
        Bitmap skinBitmap;
        private Bitmap SkinBitmap
        {
            get
            {
                // Loaded only once; GetManifestResourceStream returns null when no resource has
                // the built name.
                if (skinBitmap == null)
                {
                    System.IO.Stream skinStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("{0}.Resources.skin_default.png", ns));
                    skinBitmap = new Bitmap(skinStream);
                }
                return skinBitmap;
            }
        }

        int themeColorIndex;
        internal event Action<int> ThemeChanged;
        internal int ThemeColorIndex
        {
            get { return themeColorIndex; }
            set
            {
                // ThemeChanged fires only on a real change, so the constructor setting 0 on a
                // field that is already 0 raises nothing.
                if (themeColorIndex != value)
                {
                    themeColorIndex = value;
                    if (ThemeChanged != null) ThemeChanged(themeColorIndex);
                }
            }
        }

        internal void Initialize(string defaultNamespace)
        {
            ns = defaultNamespace;
        }

        /// <summary>
        /// Returns the source area in the skin bitmap for a part kind; the result depends only on
        /// kind. Only spShadow writes indent, giving a 50-pixel border on each side that stays
        /// unscaled. Other kinds leave indent as passed, and kinds not listed return an empty
        /// rectangle.
        /// </summary>
        internal Rectangle GetSkinRect(SkinPartKind kind, ControlState state, ref Rectangle indent)
        {
            Rectangle rect = new Rectangle();
            switch (kind)
            {
                case SkinPartKind.spShadow:
                    SetRect(ref indent, 50, 50, 50, 50);
                    // SetRect takes right and bottom edges, so this is a 100x100 area at (0, 60).
                    SetRect(ref rect, 0, 60, 100, 160);
                    break;
                case SkinPartKind.spCloseButtonLigh:
                    SetRect(ref rect, 52, 0, 68, 16);
                    break;
                case SkinPartKind.spCloseButtonDark:
                    SetRect(ref rect, 90, 0, 106, 16);
                    break;
            }
            return rect;
        }

        internal Rectangle GetSkinRect(SkinPartKind kind, ControlState state)
        {
            Rectangle indent = new Rectangle();
            return GetSkinRect(kind, state, ref indent);
        }

        /// <summary>
        /// Theme indices 1, 5 and 7 get the blue palette and any other index gets the gray one; a
        /// color listed in neither switch falls back to White.
        /// </summary>
        internal virtual Color GetSkinColor(SkinColor skinColor)
        {
            if ((ThemeColorIndex == 1) ||
                (ThemeColorIndex == 5) ||
                (ThemeColorIndex == 7))
            {
                switch (skinColor) {
                    case SkinColor.clBackground :
                        return Color.White;
                    case SkinColor.clWindowBorder :
                        return Color.FromArgb(144, 185, 206);
                    case SkinColor.clListItemSelect:
                        return Color.FromArgb(205, 230, 247);
                    case SkinColor.clListBackGround:
                        return Color.FromArgb(244, 248, 255);
                    case SkinColor.clHeaderColor:
                        return Color.FromArgb(1, 115, 199);
                }
            }
            else
            {
                switch (skinColor)
                {
                    case SkinColor.clBackground :
                        return Color.White;
                    case SkinColor.clWindowBorder :
                        return Color.FromArgb(192, 192, 192);
                     case SkinColor.clListItemSelect :
                        return Color.FromArgb(223, 223, 223);
                    case SkinColor.clListBackGround:
                        return Color.FromArgb(248, 248, 248);
                    case SkinColor.clHeaderColor:
                        return Color.FromArgb(90, 90, 90);
                }
            }
            return Color.White;
        }

        internal void DrawShadow(Graphics dc, Rectangle rect)
        {
            DrawShadow(dc, rect, SkinPartKind.spShadow);
        }
        
        internal void DrawShadow(Graphics dc, Rectangle rect, SkinPartKind kind)
        {
            Rectangle indent = new Rectangle();
            // One pixel is trimmed here and DrawImageByParts adds 3, so a 200x100 rect is drawn
            // across 202x102.
            Rectangle shadowRect = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            DrawImageByParts(dc, shadowRect, GetSkinRect(kind, ControlState.isUp, ref indent), indent, 1);
        }

        /// <summary>
        /// Fills four cut positions per axis: outer start, inner start after the indent, inner end
        /// before the indent, and outer end plus one. offset pushes the outer cuts outward. With R
        /// = (0, 0, 202, 102), an indent of 50 and an offset of 0, the X cuts are 0, 50, 152 and
        /// 203.
        /// </summary>
        void InitEdges(ref Point[] edges, Rectangle R, Rectangle indent, int offset)
        {
            edges[0].X = R.Left - offset;
            edges[0].Y = R.Top - offset;
            edges[1].X = R.Left + indent.Left;
            edges[1].Y = R.Top + indent.Top;
            edges[2].X = R.Right - indent.Right;
            edges[2].Y = R.Bottom - indent.Bottom;
            edges[3].X = R.Right + offset + 1;
            edges[3].Y = R.Bottom + offset + 1;
        }

        /// <summary>
        /// Splits the skin area into a 3x3 grid at the indent and draws each cell into the matching
        /// destination cell, so corners keep their pixel size while the edges and center stretch.
        /// alpha scales the image's transparency, and 1 draws it as is.
        /// </summary>
        internal void DrawImageByParts(Graphics dc, Rectangle rect, Rectangle sourceRect, Rectangle indentRect, float alpha)
        {
            int cnt = 3;
            ColorMatrix matrix = new ColorMatrix();
            matrix.Matrix33 = alpha;
            Point[] src_edges = new Point[cnt + 1];
            Point[] dest_edges = new Point[cnt + 1];
            InitEdges(ref src_edges, sourceRect, indentRect, 1);
            Rectangle destRect = new Rectangle(rect.Left, rect.Top, rect.Width + cnt, rect.Height + cnt);
            InitEdges(ref dest_edges, destRect, indentRect, 0);
            ImageAttributes attr = new ImageAttributes();
            attr.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            Rectangle destCell = new Rectangle();
            Rectangle srcCell = new Rectangle();
            for (int i = 0; i < cnt; i++)
            {
                for (int j = 0; j < cnt; j++)
                {
                    // Subtracting i and j makes neighboring cells overlap by one pixel; for the
                    // 202-wide example the columns run 0-49, 49-150 and 150-200.
                    SetRect(ref destCell, dest_edges[i].X - i, dest_edges[j].Y - j, dest_edges[i + 1].X - 1 - i, dest_edges[j + 1].Y - 1 - j);
                    SetRect(ref srcCell, src_edges[i].X + 1, src_edges[j].Y + 1, src_edges[i + 1].X - 1, src_edges[j + 1].Y - 1);
                    dc.DrawImage(SkinBitmap, destCell, srcCell.Left, srcCell.Top, srcCell.Width, srcCell.Height, GraphicsUnit.Pixel, attr);
                }
            }
            attr.Dispose();
        }


        /// <summary>
        /// Smoothing is turned off for the fill and restored afterwards, so the caller's Graphics
        /// setting is unchanged.
        /// </summary>
        public void DrawBackGround(Graphics dc, Rectangle rect, Color backColor)
        {
            SmoothingMode smoothing = dc.SmoothingMode;
            dc.SmoothingMode = SmoothingMode.None;
            SolidBrush brush = new SolidBrush(backColor);
            dc.FillRectangle(brush, rect);
            brush.Dispose();
            dc.SmoothingMode = smoothing;
        }

        public void DrawFrame(Graphics dc, Rectangle rect, Color borderColor, BorderSide sides = BorderSide.bsAll)
        {
            if (sides != BorderSide.bsNone)
            {
                // Shrinking by one keeps the lines drawn on Right and Bottom inside rect rather
                // than on the pixel just past it.
                Rectangle frameRect = new Rectangle(rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
                Pen pen = new Pen(borderColor);
                // Only the exact bsAll value draws a rectangle; any other mix of flags draws its
                // sides one line at a time.
                if (sides == BorderSide.bsAll)
                {
                    dc.DrawRectangle(pen, frameRect);
                }
                else
                {
                    if ((sides & BorderSide.bsLeft) > 0)
                    {
                        dc.DrawLine(pen, frameRect.Left, frameRect.Top, frameRect.Left, frameRect.Bottom);
                    }
                    if ((sides & BorderSide.bsTop) > 0)
                    {
                        dc.DrawLine(pen, frameRect.Left, frameRect.Top, frameRect.Right, frameRect.Top);
                    }
                    if ((sides & BorderSide.bsRight) > 0)
                    {
                        dc.DrawLine(pen, frameRect.Right, frameRect.Top, frameRect.Right, frameRect.Bottom);
                    }
                    if ((sides & BorderSide.bsBottom) > 0)
                    {
                        dc.DrawLine(pen, frameRect.Left, frameRect.Bottom, frameRect.Right, frameRect.Bottom);
                    }
                }
                pen.Dispose();
            }
        }


        /// <summary>
        /// Draws the part at its own pixel size, centered in rect: a 16x16 part in a 40x40 rect is
        /// placed at offset (12, 12). A rect smaller than the part gives negative offsets, so the
        /// part extends past it.
        /// </summary>
        public void DrawSkin(Graphics dc, Rectangle rect, SkinPartKind skin, ControlState state, float alpha = 1)
        {
            ColorMatrix matrix = new ColorMatrix();
            matrix.Matrix33 = alpha;
            ImageAttributes attr = new ImageAttributes();
            attr.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            Rectangle partRect = GetSkinRect(skin, state);
            int dx = (rect.Width - partRect.Width) / 2;
            int dy = (rect.Height - partRect.Height) / 2;
            Rectangle destRect = new Rectangle(rect.Left + dx, rect.Top + dy, partRect.Width, partRect.Height);
            dc.DrawImage(SkinBitmap, destRect, partRect.X, partRect.Y, partRect.Width, partRect.Height, GraphicsUnit.Pixel, attr);
            attr.Dispose();
        }

        /// <summary>
        /// Forwards to TextRenderer, which draws with GDI rather than the GDI+ calls used elsewhere
        /// in this class.
        /// </summary>
        internal void DrawText(Graphics gr, Rectangle rect, string text,
                                         Font font, Color fontColor, Color backColor, TextFormatFlags flags)
        {
            TextRenderer.DrawText(gr, text, font, rect, fontColor, backColor, flags);
        }



        /// <summary>
        /// Converts edge coordinates to a position and size; a right below left or a bottom below
        /// top gives a negative width or height.
        /// </summary>
        void SetRect(ref Rectangle rect, int left, int top, int right, int bottom)
        {
            rect.X = left; rect.Y = top;
            rect.Width = right - left; rect.Height = bottom - top;
        }
    }
}
