/*
 * Draws a round push button: a bezel disc with a smaller button disc inside, two inner rings, and
 * an outline that thickens while the button is held. The discs sit in the largest square centred
 * in the control. They are rendered to an offscreen bitmap, which is then copied to the screen
 * with Color.Transparent pixels keyed out. Mouse down and up set Pressed, whose setter repaints,
 * and each appearance property also repaints on change.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    public class PushButton : TransparentControl
    {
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
        private Color _BezelColor = Color.Silver;
        private int _BezelWidth = 20;
        private Color _ButtonColor = Color.DarkRed;
        private bool _Pressed = false;

        public PushButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Left empty so the base class paints no background; OnPaint covers the control itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Bitmap tmp = new Bitmap(Width, Height);
            try
            {
                // The discs use the largest centred square. For a 100x60 control, maxSize is 60,
                // left is 20 and top is 0.
                int maxSize = 0;
                if (Height > Width)
                    maxSize = Width;
                else
                    maxSize = Height;
                int left = Width / 2 - maxSize / 2;
                int top = Height / 2 - maxSize / 2;

                // The bezel is one pixel short so its outline stays inside the bitmap. The button
                // is inset by BezelWidth on each side, so the default 20 on a 60-pixel square
                // leaves a 20x20 disc at (40,20). The disc has positive size only while the square
                // exceeds twice BezelWidth.
                Rectangle bezelRect = new Rectangle(left, top, maxSize - 1, maxSize - 1);
                Rectangle buttonRect = new Rectangle(BezelWidth + left, BezelWidth + top,
                    maxSize - (BezelWidth * 2), maxSize - (BezelWidth * 2));

                using (Graphics g = Graphics.FromImage(tmp))
                {
                    if (BackColor == Color.Transparent)
                        DrawBackground(g);
                    else
                        g.Clear(BackColor);

                    using (SolidBrush brBezel = new SolidBrush(_BezelColor))
                    {
                        using (SolidBrush brButton = new SolidBrush(_ButtonColor))
                        {

                            g.FillEllipse(brBezel, bezelRect);
                            g.FillEllipse(brButton, buttonRect);

                            // Each pen is disposed in its own finally block before the variable is
                            // reused, so no pen outlives its single ellipse.
                            Pen pnOutline = new Pen(Color.DimGray);
                            try { g.DrawEllipse(pnOutline, bezelRect); }
                            finally
                            {
                                if (pnOutline != null)
                                    pnOutline.Dispose();
                            }

                            // Two concentric rings inside the button, 8 and 10 pixels in, use
                            // ButtonColor put through Lighten with -0.2 and 0.2. On the default
                            // 20x20 disc they come out 4 and 0 pixels wide.
                            pnOutline = new Pen(ButtonColor.Lighten(-0.2));
                            try { g.DrawEllipse(pnOutline, new Rectangle(buttonRect.X + 8,
                                            buttonRect.Y + 8, buttonRect.Width - 16, buttonRect.Height - 16)); }
                            finally
                            {
                                if (pnOutline != null)
                                    pnOutline.Dispose();
                            }

                            pnOutline = new Pen(ButtonColor.Lighten(0.2));
                            try { g.DrawEllipse(pnOutline, new Rectangle(buttonRect.X + 10,
                                            buttonRect.Y + 10, buttonRect.Width - 20, buttonRect.Height - 20)); }
                            finally
                            {
                                if (pnOutline != null)
                                    pnOutline.Dispose();
                            }

                            // The outline is the only visual difference between the two states: 4
                            // pixels wide when pressed, 1 pixel otherwise.
                            if (Pressed)
                            {
                                pnOutline = new Pen(Color.Black, 4);
                                try { g.DrawEllipse(pnOutline, buttonRect); }
                                finally
                                {
                                    if (pnOutline != null)
                                        pnOutline.Dispose();
                                }
                            }
                            else
                            {
                                pnOutline = new Pen(Color.Black);
                                try { g.DrawEllipse(pnOutline, buttonRect); }
                                finally
                                {
                                    if (pnOutline != null)
                                        pnOutline.Dispose();
                                }
                            }
                        }
                    }
                }

                // The colour key stops any bitmap pixel equal to Color.Transparent from being
                // drawn, so the screen under those pixels is left unchanged.
                using (ImageAttributes ia = new ImageAttributes())
                {
                    ia.SetColorKey(Color.Transparent, Color.Transparent);
                    pe.Graphics.DrawImage(tmp, ClientRectangle, 0, 0, tmp.Width, tmp.Height, GraphicsUnit.Pixel, ia);
                }
            }
            finally
            {
                tmp.Dispose();
            }
        }

        /// <summary>
        /// The base call raises MouseDown first, so handlers see Pressed still false; the state
        /// change and the repaint follow.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Pressed = true;
            Refresh();
        }

        /// <summary>
        /// Mirrors OnMouseDown: MouseUp handlers run while Pressed is still true, and only then is
        /// the pressed look cleared.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Pressed = false;
            Refresh();
        }

        public Color BezelColor
        {
            get { return _BezelColor; }
            set
            {
                _BezelColor = value;
                Refresh();
            }
        }

        public int BezelWidth
        {
            get { return _BezelWidth; }
            set
            {
                _BezelWidth = value;
                Refresh();
            }
        }

        public Color ButtonColor
        {
            get { return _ButtonColor; }
            set
            {
                _ButtonColor = value;
                Refresh();
            }
        }

        /// <summary>
        /// Can be set from code as well as by the mouse. Every assignment repaints, even when the
        /// value is unchanged.
        /// </summary>
        public bool Pressed
        {
            get { return _Pressed; }
            set
            {
                _Pressed = value;
                Refresh();
            }
        }
    }
}
