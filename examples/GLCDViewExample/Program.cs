/*
 * Builds a demo window entirely in code. It sets up a 128 by 64 display at 3 dots per pixel, draws
 * a single pixel, a diagonal, an outline and a filled rectangle on it, and stacks a label and a
 * numeric text box beneath it. The display's PixelChanged event rewrites the label, so the cell
 * under the pointer shows as the mouse moves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GLCDViewExample
{
    /// <summary>
    /// A window that hosts the display, a label following the pointer and a numeric text box.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            var lcd = new GLCDView.GLCDView();
            lcd.XDimension = 128;
            lcd.YDimension = 64;
            lcd.DotsPerPixel = 3;
            lcd.BackColor = Color.YellowGreen;
            lcd.ForeColor = Color.DarkSlateGray;
            lcd.GridColor = Color.OliveDrab;
            lcd.SetPixel(2, 2, true);
            // Runs corner to corner, from bottom-left (0, 63) to top-right (127, 0), the last
            // valid indices of a 128 by 64 display.
            lcd.DrawLine(0, 63, 127, 0, true);
            lcd.DrawRectangle(10, 10, 50, 40, true);
            lcd.FillRectangle(70, 30, 110, 55, true);

            var position = new Label();
            position.AutoSize = true;
            // Reads lcd.Bottom only after the dimensions and dot size are set, because the display
            // sizes itself from them.
            position.Location = new Point(8, lcd.Bottom + 8);
            position.Text = "Move the mouse over the display";
            lcd.PixelChanged += (sender, e) => position.Text = string.Format("X: {0}, Y: {1}", e.XPixel, e.YPixel);

            var number = new GLCDView.NumericTextBox();
            number.Location = new Point(8, position.Bottom + 8);

            var form = new Form();
            form.Text = "GLCDView example";
            // The width follows the display and the height reaches 8 pixels below the text box,
            // the lowest control.
            form.ClientSize = new Size(lcd.Width, number.Bottom + 8);
            form.Controls.Add(lcd);
            form.Controls.Add(position);
            form.Controls.Add(number);
            Application.Run(form);
        }
    }
}
