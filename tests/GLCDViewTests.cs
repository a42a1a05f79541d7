/*
 * Drives GLCDView and NumericTextBox without a visible window. Controls are painted into a bitmap
 * with DrawToBitmap and single pixel colours are sampled, while protected handlers are called
 * through reflection. The display is 10 by 10 cells at the default of 2 dots per pixel with a
 * 1-pixel grid, giving a 3-pixel pitch.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono is not safe to drive from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GLCDView.Tests
{
    public class GLCDViewTests
    {
        /// <summary>
        /// The three colours are distinct, so each sampled pixel reveals whether it is background,
        /// grid or a lit dot.
        /// </summary>
        private static GLCDView NewView()
        {
            var view = new GLCDView();
            view.XDimension = 10;
            view.YDimension = 10;
            view.BackColor = Color.White;
            view.ForeColor = Color.Black;
            view.GridColor = Color.Red;
            return view;
        }

        private static Bitmap Paint(Control control)
        {
            var bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
            return bmp;
        }

        // The middle of cell (x, y) with 2 dots per pixel and grid 1.
        private static bool Lit(Bitmap bmp, int x, int y)
        {
            // Cell x starts after the grid line at 3x, so 1 + 3x is its first dot; for example x =
            // 2 samples pixel 7.
            return bmp.GetPixel(1 + x * 3, 1 + y * 3).ToArgb() == Color.Black.ToArgb();
        }

        private static void Invoke(object target, string method, object args)
        {
            // OnMouseMove and OnKeyPress are not public, so they are looked up as non-public
            // instance methods and called with the single argument.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new[] { args });
        }

        [Fact]
        public void DisplaySizesItselfAndPaintsBackgroundGridAndPixels()
        {
            var view = NewView();
            // 31 is 10 cells of 2 dots plus 1 grid pixel each, plus the closing grid line.
            Assert.Equal(new Size(31, 31), view.Size);

            view.SetPixel(2, 1, true);
            // Setting Size has no effect, because the control keeps the size derived from its
            // dimensions.
            view.Size = new Size(100, 100);
            Assert.Equal(new Size(31, 31), view.Size);
            using (var bmp = Paint(view))
            {
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                // Column 6 is the grid line in front of cell 2, so it stays red even next to the
                // lit cell (2, 1).
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(6, 4).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
                Assert.True(Lit(bmp, 2, 1));
                // Pixel (8, 5) is the second dot of cell (2, 1) both ways, which shows that the
                // whole 2 by 2 block is lit.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(8, 5).ToArgb());
            }

            // 37 is 12 times 3 plus 1, and the earlier lit cell is off afterwards, so changing a
            // dimension clears the pixels.
            view.YDimension = 12;
            Assert.Equal(new Size(31, 37), view.Size);
            using (var bmp = Paint(view))
            {
                Assert.False(Lit(bmp, 2, 1));
            }
        }

        [Fact]
        public void DimensionsAreClampedAndGridCanBeHidden()
        {
            var view = NewView();
            // X is clamped up to 10 and down to 800, and Y down to 600.
            view.XDimension = 5;
            view.YDimension = 1000;
            Assert.Equal(10, view.XDimension);
            Assert.Equal(600, view.YDimension);
            view.XDimension = 900;
            Assert.Equal(800, view.XDimension);

            view.XDimension = 10;
            view.YDimension = 10;
            view.ShowGrid = false;
            // Without the grid the pitch is just the dot size: 10 times 3 gives 30, and pixel (3,
            // 3) is already cell (1, 1).
            view.DotsPerPixel = 3;
            Assert.Equal(new Size(30, 30), view.Size);
            view.SetPixel(0, 0, true);
            using (var bmp = Paint(view))
            {
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(3, 3).ToArgb());
            }
        }

        [Fact]
        public void DrawingCallsLightTheCellsTheyCover()
        {
            var view = NewView();
            // dx 6 and dy 3 step y every second column, giving (6, 2), (4, 3), (2, 4) and (0, 5);
            // (0, 2) being off proves the line is not drawn flat.
            view.DrawLine(6, 2, 0, 5, true);
            // Both corners are inclusive and only the outline is drawn, so interior cell (2, 8)
            // stays off.
            view.DrawRectangle(1, 7, 4, 9, true);
            // The fill covers both corners inclusively and nothing past them, so (9, 7) stays off.
            view.FillRectangle(7, 6, 8, 7, true);
            using (var bmp = Paint(view))
            {
                // Bresenham from right to left and downwards.
                Assert.True(Lit(bmp, 6, 2));
                Assert.True(Lit(bmp, 4, 3));
                Assert.True(Lit(bmp, 2, 4));
                Assert.True(Lit(bmp, 0, 5));
                Assert.False(Lit(bmp, 0, 2));

                Assert.True(Lit(bmp, 1, 7));
                Assert.True(Lit(bmp, 4, 9));
                Assert.True(Lit(bmp, 1, 8));
                Assert.False(Lit(bmp, 2, 8));

                Assert.True(Lit(bmp, 7, 6));
                Assert.True(Lit(bmp, 8, 7));
                Assert.False(Lit(bmp, 9, 7));
            }

            view.ClearGfx();
            using (var bmp = Paint(view))
            {
                Assert.False(Lit(bmp, 6, 2));
                Assert.False(Lit(bmp, 7, 6));
            }
        }

        [Fact]
        public void SteepLinesAndPointsOffTheDisplay()
        {
            var view = NewView();
            // Coordinates just outside the 10 by 10 range must be ignored without throwing.
            view.SetPixel(-1, 0, true);
            view.SetPixel(0, 10, true);
            // A steep line that runs past the bottom still draws its on-screen part down to (9,
            // 9).
            view.DrawLine(8, 0, 9, 15, true);
            // A zero-length line lights its single cell.
            view.DrawLine(5, 5, 5, 5, true);
            using (var bmp = Paint(view))
            {
                Assert.True(Lit(bmp, 8, 0));
                Assert.True(Lit(bmp, 9, 9));
                Assert.True(Lit(bmp, 5, 5));
            }

            view.SetPixel(5, 5, false);
            using (var bmp = Paint(view))
            {
                Assert.False(Lit(bmp, 5, 5));
            }
        }

        [Fact]
        public void PixelChangedReportsTheCellUnderThePointerClamped()
        {
            var view = NewView();
            var seen = new System.Collections.Generic.List<Point>();
            view.PixelChanged += (sender, e) => seen.Add(new Point(e.XPixel, e.YPixel));

            // Pointer positions (7, 4) and (8, 5) both fall in cell (2, 1), and the event fires
            // for each. Position (30, 45) lies past the display and is clamped to (9, 9).
            Invoke(view, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 7, 4, 0));
            Invoke(view, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 8, 5, 0));
            Invoke(view, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 30, 45, 0));

            Assert.Equal(new[] { new Point(2, 1), new Point(2, 1), new Point(9, 9) }, seen);
        }

        [Fact]
        public void NumericTextBoxTakesDigitsBackspaceAndPasteOnly()
        {
            var box = new NumericTextBox();
            // A digit, backspace and the Ctrl+V character are accepted, which means Handled stays
            // false.
            foreach (var c in "5\b\u0016")
            {
                var e = new KeyPressEventArgs(c);
                Invoke(box, "OnKeyPress", e);
                Assert.False(e.Handled);
            }
            // Handled set to true means the key is rejected, and ',' and '.' count as decimal
            // separators here.
            foreach (var c in "a,.")
            {
                var e = new KeyPressEventArgs(c);
                Invoke(box, "OnKeyPress", e);
                Assert.True(e.Handled);
            }

            // With AllowDecimal on, the comma is let through.
            box.AllowDecimal = true;
            var comma = new KeyPressEventArgs(',');
            Invoke(box, "OnKeyPress", comma);
            Assert.False(comma.Handled);
        }
    }
}
