/*
 * A custom-drawn button that paints a rounded, shadowed gradient face with an optional image and a
 * 3D caption, and reverses the gradient while the mouse is held down. The mouse handlers set the
 * shared IsPressed flag and invalidate the control. OnPaint then reads that flag together with the
 * appearance properties to pick colours and layout. While UseTheme is on, most appearance getters
 * return values from ThemedControl.Theme instead of the fields, so values written through the
 * setters are stored but not shown. A click copies DialogResult onto the hosting form before the
 * Click event is raised.
 */
using System.Drawing;
using System.Windows.Forms;
using System;

namespace SeltaTro.Controls
{
    public class ImageButton : TransparentControl
    {
        /// <summary>
        /// Set between mouse down and mouse up; OnPaint swaps the gradient ends while it is true,
        /// which gives the pressed look.
        /// </summary>
        protected bool IsPressed = false;
        /// <summary>
        /// Guards OnClick against re-entry: a click raised from inside a Click handler of this same
        /// button is ignored until the outer one returns.
        /// </summary>
        private bool IsClicked = false;
        private Color _BorderColor = System.Drawing.Color.Black;
        private short _Radius = 16;
        private Color _ShadowColor = System.Drawing.Color.DimGray;
        private int _ShadowDepth = 4;
        private Color _GradientEnd = System.Drawing.Color.RoyalBlue;
        private Color _GradientStart = System.Drawing.Color.DodgerBlue;
        private string _ImageName = null;
        private TextAlignment _TextPosition = TextAlignment.Center;
        private TextStyle _TextStyle = TextStyle.Flat;

        /// <summary>
        /// These assignments go through the property setters, so the gradient becomes RoyalBlue to
        /// DarkBlue instead of the field initialisers, and each setter that calls Refresh repaints.
        /// </summary>
        public ImageButton()
        {
            BorderColor = Color.Black;
            GradientEnd = Color.DarkBlue;
            ForeColor = System.Drawing.Color.White;
            Radius = 16;
            GradientStart = System.Drawing.Color.RoyalBlue;
            TextPosition = TextAlignment.Center;
            TextStyle = TextStyle.Flat;
            this.DialogResult = DialogResult.None;
        }


        protected override void OnClick(System.EventArgs e)
        {
            if (!IsClicked)
            {
                this.IsClicked = true;
                try
                {
                    // Only a non-None value is pushed to the form. It is set before the Click
                    // handlers run, so they already see the form's new DialogResult.
                    if (this.DialogResult != DialogResult.None)
                    {
                        this.FindForm().DialogResult = this.DialogResult;
                    }
                    base.OnClick(e);
                }
                finally
                {
                    // The finally clears the guard even when a Click handler throws, so later
                    // clicks still work.
                    this.IsClicked = false;
                }
            }
        }

        /// <summary>
        /// Mouse down and up only flip IsPressed and queue a repaint; the base calls afterwards
        /// still raise MouseDown and MouseUp for subscribers.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            IsPressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            IsPressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Left empty so nothing erases the background before OnPaint; the drawing path that uses
        /// the bitmap fills it itself with DrawBackground or Clear.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        /// <summary>
        /// Toggles the pressed state and paints at once onto a Graphics from CreateGraphics, with
        /// the whole client rectangle as the clip. That Graphics is disposed right after the paint.
        /// </summary>
        public void testP()
        {
            IsPressed = !IsPressed;
            using (Graphics graphicsImage = CreateGraphics())
            {
                OnPaint(new PaintEventArgs(graphicsImage, this.ClientRectangle));
            }
        }

        /// <summary>
        /// Off the Windows desktop the whole button is drawn into an off-screen bitmap and then
        /// copied in one step. The designer draws flat rectangles with no rounding or gradient.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap memoryImage;
            memoryImage = new Bitmap(this.Width, this.Height);
            Pen shadowPen = new Pen(ShadowColor);
            Pen borderPen = new Pen(BorderColor);
            Brush foreground = new SolidBrush(ForeColor);
            Brush gradientEnd = new SolidBrush(GradientEnd);
            Brush shadowBrush = new SolidBrush(ShadowColor);

            try
            {
                // The face is shrunk by ShadowDepth, and the shadow is the same size shifted by
                // it. For a 100 by 40 control with depth 4, the face is (0,0,96,36) and the shadow
                // is (4,4,96,36), so the shadow shows on the right and bottom.
                Rectangle btnRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);
                Rectangle shdRect = new Rectangle(ClientRectangle.X + ShadowDepth, ClientRectangle.Y + ShadowDepth, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);
                Size radius = new Size(Radius, Radius);
                Color gStart = GradientStart;
                Color gEnd = GradientEnd;

                // Swapping the two ends while pressed reverses the gradient's direction.
                if (IsPressed)
                {
                    gStart = GradientEnd;
                    gEnd = GradientStart;
                }

                Graphics g = Graphics.FromImage(memoryImage);
                try
                {
                    // Only on non-NT platforms is anything drawn into the bitmap. On Win32NT the
                    // rectangles and text go straight to e.Graphics, and the bitmap copied at the
                    // end is left as it was created.
                    if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
                    {
                        if (this.BackColor == Color.Transparent)
                            DrawBackground(g);
                        else
                            g.Clear(this.BackColor);
                        // The shadow is drawn only for an undocked button with a positive depth. A
                        // docked button shows the face alone, yet the face still loses ShadowDepth
                        // pixels on the right and bottom.
                        if (Dock == DockStyle.None && ShadowDepth > 0) GraphicsExtension.FillRoundedRectangle(g, shadowPen, ShadowColor, shdRect, radius);
                        GraphicsExtension.FillRoundedRectangle(g, borderPen, gStart, gEnd, btnRect, Radius);

                        bool PaintCaption = false;
                        // Resource images are skipped in design mode. Any image that is drawn,
                        // whether from ImageName or Image, moves the caption to BottomCenter below
                        // it.
                        if (!this.IsDesignMode() && !string.IsNullOrEmpty(ImageName))
                        {
                            PaintCaption = true;
                            byte[] fs = LoadPngFromResource(ImageName);
                            GraphicsExtension.DrawPNGImage(g, fs, btnRect, ImageAlignmant.Top);
                        }
                        if (Image != null)
                        {
                            PaintCaption = true;
                            // The image keeps its own size and is centred horizontally at the top
                            // of the face. A 96-pixel face and a 32-pixel image give X = 0 + 48 -
                            // 16 = 32. The cast needs Image to be a Bitmap, or an
                            // InvalidCastException is thrown.
                            GraphicsExtension.DrawImageWithTransparency(g, (Bitmap)Image, new Rectangle(btnRect.X + ((btnRect.Width / 2) - (Image.Width / 2)), btnRect.Y, Image.Width, Image.Height));
                        }

                        if (PaintCaption)
                            GraphicsExtension.Draw3DText(g, Text, Font, foreground, btnRect, TextAlignment.BottomCenter, TextStyle, 2, Color.White, Color.DarkGray, 0);
                        else
                            GraphicsExtension.Draw3DText(g, Text, Font, foreground, btnRect, TextPosition, TextStyle, 2, Color.White, Color.DarkGray, 0);
                    }
                    else
                    {
                        // The shadow rectangle is drawn when the button is undocked or when the
                        // depth is zero; at zero depth it coincides with the face and is covered
                        // by it. A docked button with a depth fills its whole client area with the
                        // face.
                        if (Dock == DockStyle.None || ShadowDepth == 0)
                        {
                            e.Graphics.FillRectangle(shadowBrush, shdRect);
                            e.Graphics.FillRectangle(gradientEnd, btnRect);
                            e.Graphics.DrawRectangle(borderPen, btnRect);
                            GraphicsExtension.Draw3DText(e.Graphics, Text, Font, foreground, btnRect, TextPosition, TextStyle, 2, Color.White, Color.DarkGray, 0);
                        }
                        else
                        {
                            e.Graphics.FillRectangle(gradientEnd, this.ClientRectangle);
                            e.Graphics.DrawRectangle (borderPen, this.ClientRectangle);
                            GraphicsExtension.Draw3DText(e.Graphics, Text, Font, foreground, this.ClientRectangle, TextPosition, TextStyle, 2, Color.White, Color.DarkGray, 0);
                        }
                    }
                }
                finally
                {
                    if (g != null) g.Dispose();
                }
                // The bitmap is copied only after its Graphics is disposed. The outer finally
                // disposes every pen, brush and the bitmap, even if drawing throws.
                e.Graphics.DrawImage(memoryImage, 0, 0);
            }
            finally
            {
                gradientEnd.Dispose();
                foreground.Dispose();
                shadowBrush.Dispose();
                borderPen.Dispose();
                shadowPen.Dispose();
                memoryImage.Dispose();
            }
        }

        /// <summary>
        /// Each themed getter returns the theme value while UseTheme is set. The setter still
        /// stores the field and calls Refresh, which repaints at once.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                if (UseTheme) return ThemedControl.Theme.ImageButton_BorderColor; else return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                Refresh();
            }
        }

        private System.Windows.Forms.DialogResult _DialogResult;
        /// <summary>
        /// Read by OnClick; the value None leaves the form's DialogResult untouched.
        /// </summary>
        public System.Windows.Forms.DialogResult DialogResult
        {
            get { return _DialogResult; }
            set { _DialogResult = value; }
        }

        /// <summary>
        /// Corner size in pixels for the face and the shadow; for the shadow it becomes a Size with
        /// equal width and height.
        /// </summary>
        public short Radius
        {
            get
            {
                if (UseTheme) return ThemedControl.Theme.ImageButton_Radius; else return _Radius;
            }
            set
            {
                _Radius = value;
                Refresh();
            }
        }
        private Image _Image;
        /// <summary>
        /// Unlike most of the other properties, setting Image does not repaint, so the new image
        /// appears at the next paint. It is drawn even in design mode, unlike ImageName.
        /// </summary>
        public Image Image
        {
            get
            {
                return _Image;
            }
            set
            {
                _Image = value;
            }
        }

        public Color ShadowColor
        {
            get
            {
                if (UseTheme) return ThemedControl.Theme.ImageButton_ShadowColor; else return _ShadowColor;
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
                if (UseTheme) return ThemedControl.Theme.ImageButton_ShadowDepth; else return _ShadowDepth;
            }
            set
            {
                _ShadowDepth = value;
                Refresh();
            }
        }

        /// <summary>
        /// The setter compares against the field rather than the getter, so even while UseTheme is
        /// on it refreshes only when the stored value changes.
        /// </summary>
        public Color GradientEnd
        {
            get
            {
                if (UseTheme) return ThemedControl.Theme.ImageButton_GradientEnd; else return _GradientEnd;
            }
            set
            {
                if (value != _GradientEnd)
                {
                    _GradientEnd = value;
                    Refresh();
                }
            }
        }

        public Color GradientStart
        {
            get
            {
                if (UseTheme) return ThemedControl.Theme.ImageButton_GradientStart; else return _GradientStart;
            }
            set
            {
                if (value != _GradientStart)
                {
                    _GradientStart = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Name passed to LoadPngFromResource; null or empty means no resource image.
        /// </summary>
        public string ImageName
        {
            get
            {
                return _ImageName;
            }
            set
            {
                if (value != _ImageName)
                {
                    _ImageName = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Wraps base.Text only to repaint immediately after every change.
        /// </summary>
        public string Text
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

        /// <summary>
        /// Not themed. It is ignored whenever an image is drawn, because the caption then goes to
        /// BottomCenter.
        /// </summary>
        public TextAlignment TextPosition
        {
            get
            {
                return _TextPosition;
            }
            set
            {
                _TextPosition = value;
                Refresh();
            }
        }

        /// <summary>
        /// Themed from the shared Text_TextStyle entry rather than an ImageButton-specific one.
        /// </summary>
        public TextStyle TextStyle
        {
            get
            {
                if (UseTheme) return ThemedControl.Theme.Text_TextStyle; else return _TextStyle;
            }
            set
            {
                _TextStyle = value;
                Refresh();
            }
        }
    }
}
