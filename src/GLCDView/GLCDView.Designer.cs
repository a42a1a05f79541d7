using System;
using System.Drawing;

namespace GLCDView
{
    partial class GLCDView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GLCDView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GLCDView";
            this.Size = new System.Drawing.Size(328, 170);
            this.ResumeLayout(false);

        }

        #endregion

        int xDimension = 240;
        public int XDimension
        {
            get { return xDimension; }
            set 
            {
                if (value > 800) value = 800;
                if (value < 10) value = 10;
                this.xDimension = value;
                ClearGfx();
                RefreshSize();
            }
        }
        int yDimension = 128;
        public int YDimension
        {
            get { return yDimension; }
            set 
            {
                if (value > 600) value = 600;
                if (value < 10) value = 10;
                this.yDimension = value;
                ClearGfx();
                RefreshSize();
            }
        }
        Color gridColor = Color.WhiteSmoke;
        public Color GridColor
        {
            get { return gridColor; }
            set 
            {
                this.gridColor = value;
                this.Invalidate();
            }
        }
        int dotsPerPixel = 2;
        public int DotsPerPixel
        {
            get { return dotsPerPixel; }
            set 
            {
                this.dotsPerPixel = value;
                RefreshSize();
                Invalidate();
            }
        }
        int gridWidth = 1;
        public bool ShowGrid
        {
            get { return gridWidth != 0; }
            set 
            {
                if (Convert.ToBoolean(gridWidth) != value)
                {
                    gridWidth = value ? 1 : 0;
                    RefreshSize();
                    this.Invalidate();
                }
            }
        }
    }
}
