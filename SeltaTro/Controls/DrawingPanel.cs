/*
 * A freehand drawing surface: it keeps an off-screen bitmap sized to the control, the mouse
 * handlers draw line segments onto that bitmap while a button is held, and OnPaint copies the
 * bitmap plus a border to the screen. The bitmap is created in OnResize, so drawing and painting
 * depend on the control having had a non-zero size first. Resizing replaces the bitmap with a
 * blank one, discarding what was drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    public partial class DrawingPanel : Control
    {

        /// <summary>
        /// Set between mouse down and mouse up; mouse moves draw only while it is true.
        /// </summary>
        bool draw = false;
        private Image _Picture = null;
        /// <summary>
        /// Only X and Y are used, holding the last pen point where each new segment starts.
        /// </summary>
        Rectangle origin = new Rectangle();

        private float _LineWidth = 1.0F;
        public float LineWidth { get { return _LineWidth; } set { _LineWidth = value; } }

        private Color _BorderColor = Color.Black;

        public DrawingPanel()
        {
            // White matches the colour CreatePicture fills new bitmaps with, so Clear and a fresh
            // bitmap look the same by default.
            this.BackColor = Color.White;
            this.ForeColor = Color.Black;
            InitializeComponent();
        }

        public Image Picture 
        {   
            get{
                return _Picture; 
            }
            set{

                // A null value does not drop the bitmap; it fills the current one with BackColor
                // instead.
                if (value == null)
                    Clear();
                else{
                    // The old bitmap is disposed before the new one is kept, so the panel takes
                    // over any image assigned to it; the catch covers the case where no bitmap
                    // exists yet.
                    try{
                        _Picture.Dispose();
                    }catch {}
                    _Picture = value;
                }
                this.Refresh();
            }
        }


        public void Clear()
        {
            if (_Picture != null)
            {
                using (Graphics g = Graphics.FromImage(_Picture))
                {
                    g.Clear(this.BackColor);
                }
            }
            this.Refresh();
        }
        
        private void CreatePicture()
        {
            try
            {
                _Picture.Dispose();
            }
            catch { }

            _Picture = new Bitmap(this.Width, this.Height);

            using (Graphics g = Graphics.FromImage(_Picture))
            {
                g.Clear(Color.White);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Bitmap rejects zero or negative dimensions, so a minimised or collapsed control
            // keeps its old bitmap.
            if (this.Width <= 0 || this.Height <= 0)
                return;
            if (_Picture != null)
                _Picture.Dispose();
            CreatePicture();
        }

        /// <summary>
        /// Left empty so the background is not erased before OnPaint, which covers the whole client
        /// area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            try
            {
                // Picture and border are composed in a temporary bitmap and copied to the screen
                // in a single draw.
                using (Bitmap bmpTemp = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmpTemp))
                    {
                        g.DrawImage(_Picture, 0, 0);
                        g.Draw3DBorder(this.ClientRectangle, 2, _BorderColor);

                    }

                    pe.Graphics.DrawImage(bmpTemp, 0, 0);
                }
            }
            catch { }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            origin.X = e.X;
            origin.Y = e.Y;
            draw = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (draw)
            {

                // Draws from the last point to the current one; moves from (10,10) to (14,12) and
                // then to (20,15) give two joined segments.
                using (Graphics g = Graphics.FromImage(_Picture))
                {
                    using (Pen p = new Pen(this.ForeColor, this.LineWidth))
                    {
                        g.DrawLine(p, origin.X, origin.Y, e.X, e.Y);
                    }
                    // Advancing the origin makes the next move continue the same stroke.
                    origin.X = e.X;
                    origin.Y = e.Y;
                    Refresh();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            draw = false;
        }

        public Color BorderColor 
        {
            get { return _BorderColor; }
            set { _BorderColor = value; this.Refresh(); }
        }
   

    }
}
