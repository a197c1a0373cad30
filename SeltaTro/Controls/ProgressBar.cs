/*
 * Draws a bordered bar whose filled width is Value as a fraction of MaxValue, with an optional
 * drop shadow and a centred 3D caption. OnPaint works in layers: shadow and bar background, then
 * the fill, then the caption clipped in two parts so the text over the fill uses BackColor and the
 * rest ForeColor, and the border last so it sits on top. Once Value reaches MaxValue the whole bar
 * is filled, and OverColor is used past the maximum. Setters call Refresh; those for MaxValue,
 * OverColor, ProgressColor and Value skip the repaint when the value is unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using SeltaTro;

namespace SeltaTro.Controls
{
    public class ProgressBar : Control
    {
        private System.Drawing.Color _BorderColor;
        private int _MaxValue;
        private System.Drawing.Color _OverColor;
        private System.Drawing.Color _ProgressColor;
        private System.Drawing.Color _ShadowColor;
        /// <summary>
        /// Offset in pixels of the shadow to the right and below the bar; zero means no shadow.
        /// </summary>
        private int _ShadowDepth;
        private TextStyle _TextStyle;
        private int _Value;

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
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Defaults are assigned through the setters, so each one repaints; ShadowDepth keeps its
        /// default of zero, so no shadow is drawn until it is set.
        /// </summary>
        public ProgressBar()
        {
            this.InitializeComponent();
            BackColor = Color.White;
            BorderColor = System.Drawing.Color.Black;
            ForeColor = Color.Black;
            MaxValue = 100;
            OverColor = Color.Red;
            ProgressColor = Color.CornflowerBlue;
        }

        public System.Drawing.Color BorderColor
        {
            get
            {
                return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                Refresh();
            }
        }

        public int MaxValue
        {
            get
            {
                return _MaxValue;
            }
            set
            {
                if (!(_MaxValue == value))
                {
                    _MaxValue = value;
                    Refresh();
                }
            }
        }

        public System.Drawing.Color OverColor
        {
            get
            {
                return _OverColor;
            }
            set
            {
                if (_OverColor != value)
                {
                    _OverColor = value;
                    Refresh();
                }
            }
        }

        public System.Drawing.Color ProgressColor
        {
            get
            {
                return _ProgressColor;
            }
            set
            {
                if (_ProgressColor != value)
                {
                    _ProgressColor = value;
                    Refresh();
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // Clearing with the parent's colour makes the area outside the bar and shadow look
            // like the parent; Parent must be set when this runs.
            e.Graphics.Clear(Parent.BackColor);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // One pixel less on each side because DrawRectangle covers width + 1 pixels; a 100x20
            // control gives a 99x19 rectangle whose border ends at x = 99, inside the client area.
            Rectangle lRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            Rectangle lShadowRect;
            SolidBrush lBrush;

            // The shadow is drawn only for an undocked bar with a positive depth. With depth 3 on
            // a 100x20 control, the bar is 97x17 at (0,0) and the shadow 97x17 at (3,3), leaving a
            // 3-pixel shadow strip along the right and bottom.
            if ((this.Dock == DockStyle.None) && (ShadowDepth > 0))
            {
                lRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);
                lShadowRect = new Rectangle(ClientRectangle.X + ShadowDepth, ClientRectangle.Y + ShadowDepth, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);
                lBrush = new SolidBrush(ShadowColor);
                try
                {
                    pe.Graphics.FillRectangle(lBrush, lShadowRect);
                }
                finally
                {
                    if (lBrush != null) lBrush.Dispose();
                }

                // The bar background is painted over the part of the shadow it overlaps.
                lBrush = new SolidBrush(BackColor);
                try
                {
                    pe.Graphics.FillRectangle(lBrush, lRect);
                }
                finally
                {
                    if (lBrush != null) lBrush.Dispose();
                }
            }
            else
            {
                lBrush = new SolidBrush(BackColor);
                try
                {
                    pe.Graphics.FillRectangle(lBrush, lRect);
                }
                finally
                {
                    if (lBrush != null) lBrush.Dispose();
                }
            }

            double lProgressPercentage;
            double lProgressWidth;
            Region lTextRegion;

            // With Value or MaxValue at zero or below, only the background and border are drawn,
            // with no fill and no caption.
            if (Value > 0 && MaxValue > 0)
            {
                if (Value < MaxValue)
                {
                    // Example: Value 30 and MaxValue 100 on a control 200 wide give 0.3, so a fill
                    // 60 pixels wide; the width is taken from the full client width, not from
                    // lRect.
                    lProgressPercentage = (((double)Value) / (double)MaxValue);
                    lProgressWidth = Math.Round(ClientRectangle.Width * lProgressPercentage);
                    lBrush = new SolidBrush(ProgressColor);
                    try
                    {
                        pe.Graphics.FillRectangle(lBrush, lRect.X, lRect.Y, (int)lProgressWidth, lRect.Height);
                    }
                    finally
                    {
                        if (lBrush != null) lBrush.Dispose();
                    }

                    // The first caption pass is clipped to the filled part and uses BackColor so
                    // it contrasts with the fill.
                    lTextRegion = new Region(new Rectangle(lRect.X, lRect.Y, (int)lProgressWidth, lRect.Height));
                    try
                    {
                        pe.Graphics.Clip = lTextRegion;
                        lBrush = new SolidBrush(BackColor);
                        try
                        {
                            pe.Graphics.Draw3DText(this.Text, this.Font, lBrush, lRect, SeltaTro.TextAlignment.Center, TextStyle, 2, Color.White, Color.DarkGray, 0);
                        }
                        finally
                        {
                            if (lBrush!= null) lBrush.Dispose();
                        }
                    }
                    finally
                    {
                        if (lTextRegion != null) lTextRegion.Dispose();
                    }

                    // The second pass starts one pixel past the fill and draws the rest of the
                    // caption in ForeColor; the region may extend past the bar, which has no
                    // effect.
                    lTextRegion = new Region(new Rectangle((int)lProgressWidth + 1, lRect.Y, lRect.Width, lRect.Height));
                    try
                    {
                        pe.Graphics.Clip = lTextRegion;
                        pe.Graphics.Draw3DText(this.Text, this.Font, new SolidBrush(ForeColor), lRect, SeltaTro.TextAlignment.Center, TextStyle, 2, Color.White, Color.DarkGray, 0);
                    }
                    finally
                    {
                        if (lTextRegion != null) lTextRegion.Dispose();
                    }
                }

                // Without this reset, the later fills and the border would be confined to the last
                // caption region.
                pe.Graphics.ResetClip();

                // At exactly MaxValue the whole bar is filled in ProgressColor, and no caption
                // pass runs.
                if (Value == MaxValue)
                {
                    lBrush = new SolidBrush(ProgressColor);
                    try
                    {
                        pe.Graphics.FillRectangle(lBrush, lRect);
                    }
                    finally
                    {
                        if (lBrush != null) lBrush.Dispose();
                    }
                }

                // Past the maximum the whole bar takes OverColor, and the caption is drawn
                // unclipped in BackColor.
                if (Value > MaxValue)
                {
                    lBrush = new SolidBrush(OverColor);
                    try
                    {
                        pe.Graphics.FillRectangle(lBrush, lRect);
                    }
                    finally
                    {
                        if (lBrush != null) lBrush.Dispose();
                    }

                    lBrush = new SolidBrush(BackColor);
                    try
                    {
                        pe.Graphics.Draw3DText(this.Text, this.Font, lBrush, lRect, SeltaTro.TextAlignment.Center, TextStyle, 2, Color.White, Color.DarkGray, 0);
                    }
                    finally
                    {
                        if (lBrush != null) lBrush.Dispose();
                    }
                }
            }

            // The border is drawn last so no fill covers it.
            Pen lPen = new Pen(BorderColor);
            try
            {
                pe.Graphics.DrawRectangle(lPen, lRect);
            }
            finally
            {
                if (lPen != null) lPen.Dispose();
            }
            
            // Raises the Paint event, so any handlers draw on top of the bar.
            base.OnPaint(pe);
        }

        public System.Drawing.Color ShadowColor
        {
            get
            {
                return _ShadowColor;
            }
            set
            {
                _ShadowColor = value;
                Refresh();
            }
        }

        public int ShadowDepth
        {
            get
            {
                return _ShadowDepth;
            }
            set
            {
                _ShadowDepth = value;
                Refresh();
            }
        }

        /// <summary>
        /// This hides the base Text rather than overriding it, so the Refresh here runs only when
        /// the property is set through a ProgressBar-typed reference.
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
                Refresh();
            }
        }

        public TextStyle TextStyle
        {
            get
            {
                return _TextStyle;
            }
            set
            {
                _TextStyle = value;
                Refresh();
            }
        }

        /// <summary>
        /// Value is not clamped to MaxValue; values above it select the OverColor drawing.
        /// </summary>
        public int Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    Refresh();
                }
            }
        }
    }
}
