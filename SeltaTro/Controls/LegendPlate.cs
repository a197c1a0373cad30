/*
 * Paints a rounded plate with a legend strip of its own colour across the top quarter and the
 * control's text drawn on it. Painting goes into an offscreen bitmap that is copied to the screen
 * at the end. Text that fits the control's width on one line is rescaled by AppropriateFont to
 * fill the strip. Longer text is word-wrapped in the control's own font and stacked from the top.
 * Setting the colours, the radius or the text repaints immediately.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SeltaTro.Controls
{
    public class LegendPlate : TransparentControl
    {
        private Color _LegendColor = Color.White;
        private Color _PlateColor = Color.Black;
        private int _Radius = 4;
        private System.ComponentModel.IContainer components = null;

        public LegendPlate()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Bitmap tmp = new Bitmap(Width, Height);
            try
            {
                using (Graphics g = Graphics.FromImage(tmp))
                {
                    // A transparent back colour is painted through DrawBackground; any other
                    // colour is a flat fill.
                    if (BackColor == Color.Transparent)
                        DrawBackground(g);
                    else
                        g.Clear(BackColor);

                    Size rad = new Size(_Radius, _Radius);
                    g.FillRoundedRectangle(new Pen(_PlateColor), _PlateColor, ClientRectangle, rad);

                    // The strip is inset 3 pixels on the left, top and right, and is a quarter of
                    // the height tall. A 100x60 plate gives a 94x15 strip at (3,3).
                    Rectangle legendRect = new Rectangle();
                    legendRect.X = legendRect.Y = 3;
                    legendRect.Width = Width - 6;
                    legendRect.Height = (int)(Height * 0.25);

                    g.FillRoundedRectangle(new Pen(_LegendColor), _LegendColor, legendRect, rad);

                    DrawText(g, legendRect);
                }

                pe.Graphics.DrawImage(tmp, 0, 0);
            }
            finally
            {
                tmp.Dispose();
            }
        }

        /// <summary>
        /// Chooses between one scaled line and a wrapped block by measuring the whole text in the
        /// current font against the client width.
        /// </summary>
        private void DrawText(Graphics g, Rectangle rect)
        {
            int center = ClientRectangle.Width / 2;
            SizeF size = g.MeasureString(Text, Font);

            if (size.Width < ClientRectangle.Width)
            {
                // The font is fitted to the strip less a 1-pixel margin on each side, between 9
                // and 36 points. The using block disposes it after drawing.
                using (Font tmpFont = AppropriateFont(g, 9, 36, new Size(rect.Width - 2, rect.Height - 2), Text, Font))
                {
                    g.Draw3DText(Text, tmpFont, new SolidBrush(ForeColor), rect, TextAlignment.Center,
                        TextStyle.Flat, 0, Color.White, Color.Black, 0);
                }
            }
            else
            {
                // Greedy word wrap: words join the current line while the line plus the next word
                // and a space stay under the client width less 7 pixels. Otherwise the line so far
                // is drawn and the word starts the next line. A word wider than the limit still
                // ends up on a line of its own.
                string[] part = Text.Split(' ');
                int vPos = 4;
                string s = string.Empty;
                for (int i = 0; i < part.Length; i++)
                {
                    SizeF size2 = g.MeasureString(s, Font);
                    SizeF size3 = g.MeasureString(part[i] + " ", Font);
                    if ((ClientRectangle.Width - 7) > (int)(size2.Width + size3.Width))
                    {
                        if (string.IsNullOrEmpty(s))
                            s = part[i];
                        else
                            s = s + " " + part[i];
                    }
                    else
                    {
                        // Each line is centred on the client's middle by its own measured width.
                        // The rectangle's height is the single-line height of the whole text, and
                        // vPos then moves down by this line's height.
                        Rectangle rc = new Rectangle(center - (int)(size2.Width / 2), vPos, ClientRectangle.Width, (int)size.Height);
                        using (SolidBrush br = new SolidBrush(ForeColor))
                        {
                            g.DrawString(s, Font, br, rc);
                        }
                        vPos += (int)size2.Height;
                        s = part[i];
                    }
                }

                // The loop draws a line only when a word overflows, so the last accumulated line
                // is drawn here.
                if (!string.IsNullOrEmpty(s))
                {
                    SizeF size2 = g.MeasureString(s, Font);
                    Rectangle rc = new Rectangle(center - (int)(size2.Width / 2), vPos, ClientRectangle.Width, (int)size.Height);
                    using (SolidBrush br = new SolidBrush(ForeColor))
                    {
                        g.DrawString(s, Font, br, rc);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a font scaled so that s fits layoutSize. Equal limits yield a new font at that
        /// size, and a maximum below the minimum returns f itself. Otherwise the smaller of the
        /// height and width ratios scales f's size, clamped to the limits.
        /// </summary>
        public static Font AppropriateFont(Graphics g, float minFontSize, float maxFontSize, Size layoutSize, string s, Font f)
        {
            if (maxFontSize == minFontSize)
                f = new Font(f.Name, minFontSize, f.Style);

            SizeF size = g.MeasureString(s, f);
            if (maxFontSize <= minFontSize)
                return f;

            // layoutSize is an integer size but size is float, so these divide in floating point.
            // Example: a 10-point font measuring 50x15 in a 100x20 box gives ratios 1.33 and 2.
            // The height ratio wins, so the new size is about 13.3 points, inside 9..36.
            float hRatio = layoutSize.Height / size.Height;
            float wRatio = layoutSize.Width / size.Width;

            float ratio = (hRatio < wRatio) ? hRatio : wRatio;

            float newSize = f.Size * ratio;

            if (newSize < minFontSize)
                newSize = minFontSize;
            else if (newSize > maxFontSize)
                newSize = maxFontSize;

            // The font returned here is newly created, and DrawText disposes it after use.
            f = new Font(f.Name, newSize, f.Style);
            size = g.MeasureString(s, f);

            return f;
        }

        public Color LegendColor
        {
            get { return _LegendColor; }
            set
            {
                _LegendColor = value;
                Refresh();
            }
        }

        public Color PlateColor
        {
            get { return _PlateColor; }
            set
            {
                _PlateColor = value;
                Refresh();
            }
        }

        public int Radius
        {
            get { return _Radius; }
            set
            {
                _Radius = value;
                Refresh();
            }
        }

        public new string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Refresh();
            }
        }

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
    }
}
