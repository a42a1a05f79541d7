/*
 * Text box that drops typed keys other than digits and backspace, plus a comma when AllowDecimal
 * is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GLCDView
{
    public class NumericTextBox : TextBox
    {
        private bool allowDecimal;

        [DefaultValue(false)]
        public bool AllowDecimal
        {
            get { return allowDecimal; }
            set { allowDecimal = value; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string numbers;
            if (allowDecimal)
            {
                numbers = "\b0123456789,";
            }
            else
            {
                numbers = "\b0123456789";
            }
            

            // Paste (Ctrl + V)
            if (e.KeyChar != 22 && -1 == numbers.IndexOf(e.KeyChar))
            {
                // Handled stops the character from being inserted; Ctrl+V (char 22) passes, so
                // pasted text is not checked.
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
