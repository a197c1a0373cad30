/*
 * Draws a bordered box holding a filled triangle that points down, right or up, and left for any
 * other direction value. Each paint renders into an offscreen bitmap the size of the control and
 * then copies it to the screen in one step. The base background painter is therefore switched off,
 * and OnPaint covers the whole area. Changing the direction, the border colour or the class's own
 * back colour repaints the control at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SeltaTro.Controls
{
    public class Indicator : TransparentControl
    {
        /// <summary>
        /// Disposes the designer container only on an explicit dispose; the base call always runs,
        /// so the control's own resources are released too.
        /// </summary>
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
        private Color _BorderColor = Color.Black;
        private Color _BackColor;
        private IndicatorDirection _Direction;

        public Indicator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Left empty so the base class paints nothing here, because OnPaint fills every pixel of
        /// the control itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Bitmap tmp = new Bitmap(Width, Height);
            try
            {
                using (Graphics g = Graphics.FromImage(tmp))
                {
                    // On Windows CE the box is a rounded rectangle filled with the stored back
                    // colour over whatever DrawBackground paints. Elsewhere it is a square frame
                    // on a solid fill, and white is used when the back colour is transparent.
                    if (Environment.OSVersion.Platform == PlatformID.WinCE)
                    {
                        DrawBackground(g);
                        g.FillRoundedRectangle(new Pen(_BorderColor),
                            _BackColor, ClientRectangle, new Size(8, 8));
                    }
                    else
                    {
                        if (BackColor == Color.Transparent)
                            g.Clear(Color.White);
                        else
                            g.Clear(BackColor);

                        // This is one pixel smaller than the client area because DrawRectangle
                        // covers Width+1 by Height+1 pixels. Without it, the right and bottom
                        // edges of the border would fall outside the bitmap.
                        Rectangle rc =
                            new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);

                        g.DrawRectangle(new Pen(_BorderColor), rc);
                    }

                    // The triangle keeps a 4-pixel margin from each edge. For a 20x20 control
                    // pointing Down, the tip is at (10,16) and the base runs from (4,4) to (16,4).
                    int pad = 4;
                    Point[] pts = new Point[3];
                    switch (_Direction)
                    {
                        case IndicatorDirection.Down:
                            pts[0].X = Width / 2;
                            pts[0].Y = Height - pad;

                            pts[1].X = pad;
                            pts[1].Y = pad;

                            pts[2].X = Width - pad;
                            pts[2].Y = pad;
                            break;
                        case IndicatorDirection.Right:
                            pts[0].X = Width - pad;
                            pts[0].Y = Height / 2;

                            pts[1].X = pad;
                            pts[1].Y = pad;

                            pts[2].X = pad;
                            pts[2].Y = Height - pad;
                            break;
                        case IndicatorDirection.Up:
                            pts[0].X = Width / 2;
                            pts[0].Y = pad;

                            pts[1].X = pad;
                            pts[1].Y = Height - pad;

                            pts[2].X = Width - pad;
                            pts[2].Y = Height - pad;
                            break;
                        // Any value other than Down, Right or Up gives a left-pointing triangle,
                        // with its tip at the middle of the left edge.
                        default:
                            pts[0].X = pad;
                            pts[0].Y = Height / 2;

                            pts[1].X = Width - pad;
                            pts[1].Y = pad;

                            pts[2].X = Width - pad;
                            pts[2].Y = Height - pad;
                            break;
                    }

                    using (SolidBrush br = new SolidBrush(ForeColor))
                    {
                        g.FillPolygon(br, pts);
                    }

                    // The outline uses the fill colour passed through Lighten(-0.5), so the edge
                    // follows ForeColor when it changes.
                    using (Pen p = new Pen(ForeColor.Lighten(-0.5)))
                    {
                        g.DrawPolygon(p, pts);
                    }
                }

                pe.Graphics.DrawImage(tmp, 0, 0);
            }

            finally
            {
                tmp.Dispose();
            }
        }

        /// <summary>
        /// Hides Control.BackColor: this class's painting reads the stored field, while code
        /// working through a Control reference still reaches the base property.
        /// </summary>
        public new Color BackColor
        {
            get
            {
                return _BackColor;
            }
            set
            {
                _BackColor = value;
                Refresh();
            }
        }

        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
                Refresh();
            }
        }

        public IndicatorDirection Direction
        {
            get { return _Direction; }
            set
            {
                _Direction = value;
                Refresh();
            }
        }
    }
}
