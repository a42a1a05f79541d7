using System;

namespace GLCDView {
    public class PixelChangedArgs : EventArgs {
        public int XPixel;
        public int YPixel;
    }
}
