/*
 * A Panel that paints its own background with an optional drop shadow and border, taking a
 * different drawing path on Windows CE. On Windows CE it fills a gradient from GradientStart to
 * GradientEnd through GraphicsExtension; elsewhere it fills solid GradientEnd. When undocked, a
 * ShadowDepth-wide strip at the right and bottom is left for the shadow, and OnPaint draws a
 * one-pixel outline around the area in front of it.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SeltaTro.Controls
{
    public class GradientPanel : Panel
    {
        #region Private Fields

        private Color _BorderColor;
        private Color _GradientEnd = Color.DarkBlue;
        private Color _GradientStart = Color.RoyalBlue;
        private int _BorderWidth;
        private Color _ShadowColor;
        private int _ShadowDepth;
        private bool _TopDown = true;
        private IContainer components = null;

        #endregion

        #region Constructor

        public GradientPanel()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Each setter stores the value and calls Refresh, which repaints the panel at once.
        /// </summary>
        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
                Refresh();
            }
        }

        public int BorderWidth
        {
            get { return _BorderWidth; }
            set
            {
                _BorderWidth = value;
                Refresh();
            }
        }

        public Color GradientEnd
        {
            get { return _GradientEnd; }
            set
            {
                _GradientEnd = value;
                Refresh();
            }
        }

        public Color GradientStart
        {
            get { return _GradientStart; }
            set
            {
                _GradientStart = value;
                Refresh();
            }
        }

        public Color ShadowColor
        {
            get { return _ShadowColor; }
            set
            {
                _ShadowColor = value;
                Refresh();
            }
        }

        public int ShadowDepth
        {
            get { return _ShadowDepth; }
            set
            {
                _ShadowDepth = value;
                Refresh();
            }
        }

        /// <summary>
        /// Unlike the other properties, setting this does not call Refresh, so a new direction
        /// shows at the next repaint. True selects TopToBottom and false LeftToRight; the direction
        /// is used only on Windows CE.
        /// </summary>
        public bool TopDown
        {
            get { return _TopDown; }
            set { _TopDown = value; }
        }

        #endregion

        #region Overridden Methods

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                if (Dock == DockStyle.None)
                {
                    // Both rectangles are the client area shrunk by ShadowDepth, with the shadow
                    // shifted down and right by the same amount. A 100x50 panel with depth 4 gives
                    // back (0,0,96,46) and shadow (4,4,96,46), so a 4-pixel shadow strip shows at
                    // the right and bottom.
                    Rectangle backRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);
                    Rectangle shadowRect = new Rectangle(ClientRectangle.X + ShadowDepth, ClientRectangle.Y + ShadowDepth, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);

                    // The shadow is drawn first so that the back fill covers all of it except the
                    // offset strip. On this path it is drawn even at depth 0, where the gradient
                    // then covers it completely.
                    using (Brush shadowBrush = new SolidBrush(ShadowColor))
                        e.Graphics.FillRectangle(shadowBrush, shadowRect);

                    if (TopDown)
                        e.Graphics.GradientFill(backRect, GradientStart, GradientEnd, GraphicsExtension.FillDirection.TopToBottom);
                    else
                        e.Graphics.GradientFill(backRect, GradientStart, GradientEnd, GraphicsExtension.FillDirection.LeftToRight);
                }
                else
                {

                    // Docked panels get no shadow; instead a 3D border of BorderWidth in
                    // BorderColor is drawn over the gradient.
                    if (TopDown)
                        e.Graphics.GradientFill(ClientRectangle, GradientStart, GradientEnd, GraphicsExtension.FillDirection.TopToBottom);
                    else
                        e.Graphics.GradientFill(ClientRectangle, GradientStart, GradientEnd, GraphicsExtension.FillDirection.LeftToRight);

                    e.Graphics.Draw3DBorder(ClientRectangle, BorderWidth, BorderColor);
                }
            }
            else
            {
                // Outside Windows CE no gradient is drawn, and GradientEnd alone is the fill
                // color.
                using (Brush backBrush = new SolidBrush(GradientEnd))
                    if (Dock == DockStyle.None && ShadowDepth > 0)
                    {
                        Rectangle backRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);
                        Rectangle shadowRect = new Rectangle(ClientRectangle.X + ShadowDepth, ClientRectangle.Y + ShadowDepth, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);

                        using (Brush shadowBrush = new SolidBrush(ShadowColor))
                            e.Graphics.FillRectangle(shadowBrush, shadowRect);

                        e.Graphics.FillRectangle(backBrush, backRect);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(backBrush, ClientRectangle);
                        e.Graphics.Draw3DBorder(ClientRectangle, BorderWidth, BorderColor);
                    }
            }
        }

        /// <summary>
        /// The outline is drawn before base.OnPaint, so any Paint handlers draw over it. When
        /// undocked it frames only the back rectangle and leaves the shadow strip unframed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            using (Pen borderPen = new Pen(BorderColor))
                if (Dock == DockStyle.None)
                {
                    Rectangle borderRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - ShadowDepth, ClientRectangle.Height - ShadowDepth);

                    pe.Graphics.DrawRectangle(borderPen, borderRect);
                }
                else
                {
                    pe.Graphics.DrawRectangle(borderPen, ClientRectangle);
                }

            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
