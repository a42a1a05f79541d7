/*
 * Carries the pixel coordinates under the mouse for the PixelChanged event.
 */
using System;

namespace GLCDView
{
    public class PixelChangedArgs : EventArgs
    {
        public int XPixel { get; set; }
        public int YPixel { get; set; }
    }
}
