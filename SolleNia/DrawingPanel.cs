/*
 * Records freehand strokes while the mouse button is held. Each mouse event draws a line segment
 * from the last point to the new one onto a backing bitmap, then copies the whole bitmap onto the
 * control. The bitmap is rebuilt blank when the control is resized to a positive size, so strokes
 * do not survive a resize. Handler exceptions are written to Trace and are not rethrown.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SeltaTro.Controls;
using System;
using SeltaTro;
using SeltaTro.Utility;
using System.Diagnostics;
namespace SolleNia
{
    /// <summary>
    /// Captures pen strokes into an off-screen bitmap (_Signature) and copies that bitmap onto the
    /// control after each segment. IsSigned becomes true on the first stroke and false through
    /// Clear or a resize that replaces the image.
    /// </summary>
    public class DrawingPanel : UserControl
    {
        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks up the three mouse handlers that drive drawing; without them the panel never
        /// draws.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            base.Name = "DrawingPanel";
            base.MouseMove += new MouseEventHandler(this.DrawingPanel_MouseMove);
            base.MouseDown += new MouseEventHandler(this.DrawingPanel_MouseDown);
            base.MouseUp += new MouseEventHandler(this.DrawingPanel_MouseUp);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// True between MouseDown and MouseUp; MouseMove draws only while it is set.
        /// </summary>
        private bool mousePressed;
        /// <summary>
        /// Start of the next segment; drawLine moves it to each segment's end so that consecutive
        /// segments join.
        /// </summary>
        private Point previousPoint;
        private Bitmap _Signature;

        public bool IsSigned
        {
            get;
            protected set;
        }

        private Color _LineColor = Color.Black;
        private int _LineWidth = 1;

        public DrawingPanel()
        {
            InitializeComponent();
            // setup a blank image
            _Signature = new Bitmap(this.Width, this.Height);
        }

        /// <summary>
        /// A zero width or height skips the rebuild and keeps the old bitmap, since Bitmap rejects
        /// a zero dimension; otherwise the old image is disposed and replaced by one filled with
        /// BackColor.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            try
            {
                if (this.Width > 0 && this.Height > 0)
                {
                    if (_Signature != null)
                    {
                        _Signature.Dispose();
                    }
                    _Signature = new Bitmap(this.Width, this.Height);
                    IsSigned = false;

                    using (Graphics graphics = Graphics.FromImage(_Signature))
                    {
                        graphics.Clear(this.BackColor);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            // Runs even when rebuilding the bitmap failed, so the base resize handling still takes
            // place.
            base.OnResize(e);
        }

        public Color LineColor
        {
            get { return _LineColor; }
            set { _LineColor = value; }
        }

        public int LineWidth
        {
            get { return _LineWidth; }
            set { _LineWidth = value; }
        }

        /// <summary>
        /// Returns the backing bitmap itself, not a copy; a reference a caller keeps is disposed at
        /// the next resize.
        /// </summary>
        public Bitmap Signature { get { return _Signature; } }

        private void DrawingPanel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                mousePressed = true;
                // Starting at the press point makes the first segment run from the point to
                // itself, which sets IsSigned even if the mouse never moves.
                previousPoint = new Point(e.X, e.Y);
                drawLine(previousPoint);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }


        private void DrawingPanel_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                mousePressed = false;
                // Clears the flag, then draws the last segment to the release point, so the stroke
                // ends where the button came up.
                drawLine(new Point(e.X, e.Y));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void DrawingPanel_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (mousePressed == true)
                {
                    drawLine(new Point(e.X, e.Y));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// This handles drawing on an image and display it in the control
        /// </summary>
        private void drawLine(Point EndPoint)
        {
            try
            {
                IsSigned = true;
                using (Graphics g = Graphics.FromImage(_Signature))
                {
                    using (Pen signPen = new Pen(LineColor, LineWidth))
                    {
                        g.DrawLine(signPen, previousPoint.X, previousPoint.Y, EndPoint.X, EndPoint.Y);
                    }
                }

                previousPoint = EndPoint;
                // Copies the whole bitmap to the control at (0,0) after each segment, so the
                // screen matches the bitmap after every mouse event.
                using (Graphics g = this.CreateGraphics())
                {
                    g.DrawImage(this.Signature, 0, 0);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Resets both the bitmap and the visible surface to BackColor without replacing the
        /// bitmap, so references from Signature stay valid and show the cleared image.
        /// </summary>
        public void Clear()
        {
            try
            {
                IsSigned = false;
                using (Graphics g = Graphics.FromImage(_Signature))
                {
                    g.Clear(this.BackColor);

                }
                using (Graphics g = this.CreateGraphics())
                {
                    g.Clear(this.BackColor);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
