/*
 * Draws a monochrome dot-matrix display as a control, with each logical pixel shown as a square of
 * DotsPerPixel screen pixels and an optional one-pixel grid between them. A bool array holds pixel
 * state, indexed row first. SetPixel writes into it without repainting, while DrawLine,
 * DrawRectangle and FillRectangle build on SetPixel and request a repaint. Size is always derived
 * from the dimensions, dot size and grid width by RefreshSize, and mouse movement is turned back
 * into pixel coordinates through the PixelChanged event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GLCDView
{
    public partial class GLCDView : UserControl
    {
        /// <summary>
        /// Indexed [y, x]; replaced by ClearGfx whenever a dimension changes, so its bounds always
        /// match yDimension by xDimension.
        /// </summary>
        private bool[,] gfxData;

        #region Event Switcher

        public event EventHandler<PixelChangedArgs> PixelChanged;

        #endregion Event Switcher

        /// <summary>
        /// RefreshSize runs before ClearGfx, and the array has to exist before the first paint
        /// because OnPaint reads it without a null check.
        /// </summary>
        public GLCDView()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            RefreshSize();
            ClearGfx();
        }

        /// <summary>
        /// Setting Size inside RefreshSize snaps the control back to the grid-derived size, so
        /// outside resizing cannot stretch the display.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RefreshSize();
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area with BackColor itself, so no
        /// separate erase pass runs first.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //Background
            Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
            using (SolidBrush br = new SolidBrush(this.BackColor))
                e.Graphics.FillRectangle(br, r);

            //Grid
            if (gridWidth > 0)
            {
                using (Pen p = new Pen(gridColor))
                {
                    // Lines fall every dotsPerPixel + gridWidth pixels; with the defaults 2 and 1
                    // they sit at 0, 3, 6, 9 and so on.
                    for (int i = 0; i < this.Width; i += (dotsPerPixel + gridWidth))
                    {
                        e.Graphics.DrawLine(p, i, 0, i, this.Height - 1);
                    }
                    for (int i = 0; i < this.Height; i += (dotsPerPixel + gridWidth))
                    {
                        e.Graphics.DrawLine(p, 0, i, this.Width - 1, i);
                    }
                }
            }

            //Pixels
            using (SolidBrush b = new SolidBrush(this.ForeColor))
            {
                for (int i = 0; i < yDimension; i++)
                {
                    for (int j = 0; j < xDimension; j++)
                    {
                        if (gfxData[i, j])
                        {
                            // Pixel (j, i) starts one grid width past its grid line, for example j
                            // = 3 gives 1 + 3 * 3 = 10, filling 10 to 11 between the lines at 9
                            // and 12.
                            e.Graphics.FillRectangle(b, gridWidth + j * (dotsPerPixel + gridWidth), gridWidth + i * (dotsPerPixel + gridWidth), dotsPerPixel, dotsPerPixel);
                        }
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            PixelChangedArgs args = new PixelChangedArgs();
            // Reverses the paint layout by integer division, so with a cell pitch of 3 a mouse X
            // of 10 maps to pixel 3; results past the last pixel are clamped to it.
            args.XPixel = e.X / (dotsPerPixel + gridWidth);
            args.YPixel = e.Y / (dotsPerPixel + gridWidth);
            if (args.XPixel >= xDimension) args.XPixel = xDimension - 1;
            if (args.YPixel >= yDimension) args.YPixel = yDimension - 1;

            if (PixelChanged != null)
            {
                PixelChanged(this, args);
            }
        }

        private void RefreshSize()
        {
            // Grid width, then a dot and a grid line per pixel; the defaults give 1 + 480 + 240 =
            // 721 by 1 + 256 + 128 = 385.
            int x = gridWidth + dotsPerPixel * xDimension + xDimension * gridWidth;
            int y = gridWidth + dotsPerPixel * yDimension + yDimension * gridWidth;
            this.Size = new Size(x, y);
        }

        #region Graphics Functions

        /// <summary>
        /// Out-of-range coordinates are silently ignored, and no repaint is requested, so callers
        /// must invalidate after direct use.
        /// </summary>
        public void SetPixel(int x, int y, bool set)
        {
            if (x < 0 || x >= xDimension) return;
            if (y < 0 || y >= yDimension) return;
            gfxData[y, x] = set;
        }

        /// <summary>
        /// Draws line on the global image using Bresenham Algorithm
        /// </summary>
        /// <param name="x1">First X coordinate</param>
        /// <param name="y1">First Y coordinate</param>
        /// <param name="x2">Last X coordinate</param>
        /// <param name="y2">Last Y coordinate</param>
        /// <param name="show">Pixel color flag</param>
        public void DrawLine(int x1, int y1, int x2, int y2, bool show)
        {
            int stepParamY = y2 - y1, stepY;
            int stepParamX = x2 - x1, stepX;
            if (stepParamY < 0)
            {
                stepParamY = -stepParamY;
                stepY = -1;
            }
            else stepY = 1;

            if (stepParamX < 0)
            {
                stepParamX = -stepParamX;
                stepX = -1;
            }
            else stepX = 1;

            // Doubling both deltas keeps the half-step start value in fraction an integer.
            stepParamY <<= 1;
            stepParamX <<= 1;

            //First Pixel
            SetPixel(x1, y1, show);

            if (stepParamX > stepParamY)
            {
                // Shallow case steps x every time and y when fraction turns non-negative; from
                // (0,0) to (4,2) this sets (0,0), (1,1), (2,1), (3,2), (4,2).
                int fraction = stepParamY - (stepParamX >> 1);
                while (x1 != x2)
                {
                    if (fraction >= 0)
                    {
                        y1 += stepY;
                        fraction -= stepParamX;
                    }
                    x1 += stepX;
                    fraction += stepParamY;
                    SetPixel(x1, y1, show);
                }
            }
            else
            {
                // Steep case mirrors the shallow one with the roles of x and y swapped.
                int fraction = stepParamX - (stepParamY >> 1);
                while (y1 != y2)
                {
                    if (fraction >= 0)
                    {
                        x1 += stepX;
                        fraction -= stepParamY;
                    }
                    y1 += stepY;
                    fraction += stepParamX;
                    SetPixel(x1, y1, show);
                }
            }

            this.Invalidate();
        }

        /// <summary>
        /// Draws rectangle on the global image using DrawLine
        /// </summary>
        /// <param name="x1">Upper left corner X coordinate</param>
        /// <param name="y1">Upper left corner Y coordinate</param>
        /// <param name="x2">Lower right corner X coordinate</param>
        /// <param name="y2">Lower right corner Y coordinate</param>
        /// <param name="show">Pixel color flag</param>
        public void DrawRectangle(int x1, int y1, int x2, int y2, bool show)
        {
            // Edges share their corner pixels, which are simply set twice.
            this.DrawLine(x1, y1, x2, y1, show);
            this.DrawLine(x1, y2, x2, y2, show);
            this.DrawLine(x2, y1, x2, y2, show);
            this.DrawLine(x1, y1, x1, y2, show);
        }

        /// <summary>
        /// Draws filled rectangle on the global image using DrawLine
        /// </summary>
        /// <param name="x1">Upper left corner X coordinate</param>
        /// <param name="y1">Upper left corner Y coordinate</param>
        /// <param name="x2">Lower right corner X coordinate</param>
        /// <param name="y2">Lower right corner Y coordinate</param>
        /// <param name="show">Pixel color flag</param>
        public void FillRectangle(int x1, int y1, int x2, int y2, bool show)
        {
            // One horizontal line per row from y1 to y2 inclusive; if y1 is greater than y2
            // nothing is drawn.
            for (int i = y1; i <= y2; i++)
            {
                this.DrawLine(x1, i, x2, i, show);
            }
        }

        public void ClearGfx()
        {
            // A fresh array starts all false, which clears every pixel.
            gfxData = new bool[yDimension, xDimension];
            this.Invalidate();
        }

        #endregion
    }
}
