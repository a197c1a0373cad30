using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SeltaTro.Controls
{
    /// <summary>
    /// A custom control which shows a Progressbar with Gradients to show progress
    /// </summary>
    public class GradientProgressBar : TransparentControl
    {
        // Enumeration of Drawing orientations
        public enum DrawingOrientation
        {
            Horizontal,
            Vertical
        }        
        
        private System.ComponentModel.IContainer components = null;

        // Private variables
        private Color _BackColor = Color.White;
        private Color _ForeColor = Color.Black;
        private Color _BorderColor = Color.Black;
        private int _BorderWidth = 2;
        private Color _GradientEnd = Color.Navy;
        private Color _GradientStart = Color.Azure;
        private DrawingOrientation _Orientation = DrawingOrientation.Horizontal;
        private int _Radius = 4;
        private int _MaxValue = 100;
        private int _MinValue = 0;
        private int _Value = 0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        // Methods to overcome flickering
        protected override void OnPaintBackground(PaintEventArgs e) 
        { 
            // We are using our own background painting methods
            // so do nothing
        } 

        // Constructors
        public GradientProgressBar() : base()
        {
            // Set up the control
            InitializeComponent();
        }

        // Event handlers
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Recalculate and draw
            try
            {
                // The frame is drawn into an off-screen bitmap and copied once, which together
                // with the empty OnPaintBackground avoids flicker. A zero-sized client area
                // makes the Bitmap constructor throw; the outer catch traces it and nothing is
                // drawn.
                Bitmap Buffer = new System.Drawing.Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
                Pen mPen = new Pen(this.BorderColor, this.BorderWidth);
                Brush fBrush = new SolidBrush(this.ForeColor);
                Size mSize = new Size(this.Radius, this.Radius);
                // Fraction of the range that is filled. For example, Value 30 with MinValue 0 and
                // MaxValue 120 gives 0.25. When MaxValue equals MinValue this is 0/0 in double,
                // i.e. NaN.
                double mPercentage = ((double) (this.Value - this.MinValue) / (double) (this.MaxValue - this.MinValue));
                try
                {
                    using (Graphics buffer = Graphics.FromImage(Buffer))
                    {
                        this.DrawBackground(buffer);
                        // Draw the border
                        buffer.FillRoundedRectangle(mPen, this.BackColor, this.ClientRectangle, mSize);
                        // Check the way the control is to be drawn
                        if (this.Orientation == DrawingOrientation.Horizontal)
                        {
                            // Drawing is meant to be done horizontally
                            // We only need to calculate the width
                            double mWidth = Math.Round(this.ClientRectangle.Width * mPercentage);
                            // Only the first mWidth pixels show the gradient; a bar 200 px wide at
                            // 0.25 shows 50 px. The rounded shape is drawn full size and cut by
                            // the clip, so its left end keeps its curve.
                            buffer.Clip = new Region(new Rectangle(0, 0, (int) mWidth, this.Height));
                            // Draw the outer gradient
                            buffer.FillRoundedRectangle(mPen, this.GradientStart, this.GradientEnd, this.ClientRectangle, this.Radius);
                            // The clip is removed so the label can span the whole bar. The default
                            // label is the unrounded percentage, e.g. 1 of 3 shows
                            // "33.3333333333333%". Any non-empty Text replaces it.
                            buffer.ResetClip();
                            // Draw the 3D text of the percentage of the control
                            if (String.IsNullOrEmpty(this.Text))
                                buffer.Draw3DText(String.Format("{0}%", mPercentage * 100), this.Font, fBrush, this.ClientRectangle, TextAlignment.Center, TextStyle.Flat, 0, Color.White, Color.Black, 0);
                            else
                                buffer.Draw3DText(this.Text, this.Font, fBrush, this.ClientRectangle, TextAlignment.Center, TextStyle.Flat, 0, Color.White, Color.Black, 0);
                        }
                        else
                        {
                            // Drawing is meant to be done vertically
                            // We only need to calculate the height and invert it because of the directions
                            // in which the horizontal and vertical graphs are calculated
                            double mHeight = Math.Round(this.ClientRectangle.Height * mPercentage);
                            // Fills from the bottom up: a bar 100 px high at 0.4 keeps rows 60 and
                            // below. The label in this branch is drawn rotated by 90.
                            buffer.Clip = new Region(new Rectangle(0, this.Height - (int) mHeight, this.Width, this.Height));
                            // Draw the outer gradient
                            buffer.FillRoundedRectangle(mPen, this.GradientStart, this.GradientEnd, GraphicsExtension.FillDirection.LeftToRight, this.ClientRectangle, this.Radius);
                            buffer.ResetClip();
                            // Draw the 3D text of the percentage of the control
                            if (String.IsNullOrEmpty(this.Text))
                                buffer.Draw3DText(String.Format("{0}%", mPercentage * 100), this.Font, fBrush, this.ClientRectangle, TextAlignment.Center, TextStyle.Flat, 0, Color.White, Color.Black, 90);
                            else
                                buffer.Draw3DText(this.Text, this.Font, fBrush, this.ClientRectangle, TextAlignment.Center, TextStyle.Flat, 0, Color.White, Color.Black, 90);
                        }
                    }
                    // Draw the buffer
                    pe.Graphics.DrawImage(Buffer, 0, 0);
                }
                finally
                {
                    // Dispose the objects used
                    mPen.Dispose();
                    Buffer.Dispose();
                    fBrush.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                // Paint failures are traced by message only and are not rethrown.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        // Public Properties
        public Color BackColor
        {
            get
            {                
                return this._BackColor;
            }
            set
            {
                this._BackColor = value;
                // Every property setter repaints synchronously through Refresh.
                this.Refresh();
            }
        }
        public Color ForeColor
        {
            get
            {
                return this._ForeColor;
            }
            set
            {
                this._ForeColor = value;
                this.Refresh();
            }
        }
        /// <summary>
        /// Hides Control.Text so that setting it repaints. While it is empty, the bar shows the
        /// percentage instead.
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.Refresh();
            }
        }
        public Color BorderColor
        {
            get
            {
                return this._BorderColor;
            }
            set
            {
                this._BorderColor = value;
                this.Refresh();
            }
        }
        public int BorderWidth
        {
            get
            {
                return this._BorderWidth;
            }
            set
            {
                this._BorderWidth = value;
                this.Refresh();
            }
        }
        public Color GradientEnd
        {
            get
            {
                return this._GradientEnd;
            }
            set
            {
                this._GradientEnd = value;
                this.Refresh();
            }
        }
        public Color GradientStart
        {
            get
            {
                return this._GradientStart;
            }
            set
            {
                this._GradientStart = value;
                this.Refresh();
            }
        }
        public DrawingOrientation Orientation
        {
            get
            {
                return this._Orientation;
            }
            set
            {
                this._Orientation = value;
                this.Refresh();
            }
        }
        public int Radius
        {
            get
            {
                return this._Radius;
            }
            set
            {
                this._Radius = value;
                this.Refresh();
            }
        }
        public int MaxValue
        {
            get
            {
                return this._MaxValue;
            }
            set
            {
                // Value is clamped down to the new maximum. MinValue is not touched and no
                // exception is raised.
                this._MaxValue = value;
                // Check if the current value needs to be decreased
                if (this._Value > value)
                    this._Value = value;
                this.Refresh();
            }
        }
        public int MinValue
        {
            get
            {
                return this._MinValue;
            }
            set
            {
                // Value is raised to the new minimum. MaxValue is not touched.
                this._MinValue = value;
                // Check if the current value need to be increased
                if (this._Value < value)
                    this._Value = value;
                this.Refresh();
            }
        }
        /// <summary>
        /// The bounds are inclusive: with a range of 0 to 100, 100 is accepted and 101 throws. Set
        /// MinValue and MaxValue before Value, because the range is checked at assignment.
        /// </summary>
        public int Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                // Check if the value is within range
                if (value < this.MinValue || value > this.MaxValue)
                    throw new Exception("Value out of range");
                // Value is within range
                this._Value = value;
                // Refresh the control
                this.Refresh();
            }
        }
    }
}
