/*
 * Paints either the assigned Image or, when none is set, an embedded PNG named by ImageName, over
 * a background. All drawing goes to an offscreen bitmap that is copied to the screen in one call
 * at the end. The background comes from DrawBackground when BackColor is Transparent, otherwise
 * from a solid clear in BackColor. Every property setter calls Refresh, so each assignment
 * repaints immediately.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SeltaTro;

namespace SeltaTro.Controls
{
    public class ImageBox : SeltaTro.Controls.TransparentControl
    {
        private Image _Image;
        private string _ImageName;
        private ImageMode _StretchMode;
        private Color _BorderColor = Color.Black;

        public enum ImageMode
        {
            Stretch,
            Center
        }

        private System.ComponentModel.IContainer components = null;

        public ImageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OnPaint fills the whole client area itself, so the base background pass is skipped.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Width and height must both be positive for this Bitmap to be created; everything is
            // drawn here first so only the finished frame reaches the screen.
            Bitmap lOffscreen = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            try
            {
                Graphics g = Graphics.FromImage(lOffscreen);
                try
                {
                    if (BackColor == System.Drawing.Color.Transparent)
                        DrawBackground(g);
                    else
                        g.Clear(BackColor);

                    // An assigned Image takes precedence over ImageName.
                    if (Image == null)
                    {
                        // The embedded PNG resource is drawn off the Windows desktop. In the
                        // designer an empty Image draws just the background.
                        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                        {
                            // With no name set, only the background is drawn.
                            if (!string.IsNullOrEmpty(ImageName))
                            {
                                byte[] lImage = LoadPngFromResource(ImageName);

                                g.DrawPNGImage(lImage, ClientRectangle, ImageAlignmant.Center);
                            }
                        }
                    }
                    else
                    {
                        // The cast requires Image to be a Bitmap; any other Image subclass throws
                        // InvalidCastException here.
                        Bitmap lImage = (Bitmap)Image;
                        g.DrawImageWithTransparency(lImage, this.ClientRectangle);
                    }
                }
                finally
                {
                    // The Graphics must be released before lOffscreen is drawn to the screen and
                    // then disposed.
                    if (g != null) g.Dispose();
                }

                pe.Graphics.DrawImage(lOffscreen, 0, 0);
            }
            finally
            {
                lOffscreen.Dispose();
            }
        }

        public Color BorderColor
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

        public Image Image
        {
            get
            {
                return _Image;
            }
            set
            {
                // Refresh repaints synchronously, so setting several properties in a row repaints
                // once per assignment.
                _Image = value;
                Refresh();
            }
        }

        public string ImageName
        {
            get
            {
                return _ImageName;
            }
            set
            {
                _ImageName = value;
                Refresh();
            }
        }

        public ImageMode StretchMode
        {
            get
            {
                return _StretchMode;
            }
            set
            {
                _StretchMode = value;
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
            components = new System.ComponentModel.Container();
        }
    }
}
