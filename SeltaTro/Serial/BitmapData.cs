/*
 * Holds a bitmap as a bit array of dots with its height and width; the three properties are set
 * independently, so nothing ties the array's length to width times height.
 */
using System.Collections;

namespace SeltaTro.Serial
{
    /// <summary>
    /// This object defines the bitmap data
    /// </summary>
    public class BitmapData
    {
        private BitArray _Dots;
        public BitArray Dots
        {
            get { return _Dots; }
            set { _Dots = value; }
        }
        
        private int _Height;
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        private int _Width;
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
    }
}
