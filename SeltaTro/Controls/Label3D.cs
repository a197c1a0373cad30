using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    /// <summary>
    /// A transparent label that draws its Text as 3D-text inside a 3D-border. While UseTheme is
    /// set, the text colour, highlight, shadow, offset and style come from the theme's Text_
    /// entries; the border is always the control's own.
    /// </summary>
    public class Label3D : TransparentControl
    {
        private Color _BorderColor = Color.Black;
        private int _BorderWidth;
        private Color _HighlightColor = Color.White;
        private int _Offset = 2;
        private int _Rotation;
        private Color _ShadowColor = Color.DarkGray;
        private TextAlignment _TextPosition;
        private TextStyle _TextStyle;

        public Label3D()
        {
        }

        /// <summary>Color of the 3D-border; Transparent draws none.</summary>
        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
                Refresh();
            }
        }
        /// <summary>Width of the 3D-border; 0 draws none.</summary>
        public int BorderWidth
        {
            get { return _BorderWidth; }
            set
            {
                _BorderWidth = value;
                Refresh();
            }
        }
        public new Color ForeColor
        {
            get
            {
                if (UseTheme)
                    return Theme.Text_Color;
                else
                    return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                Refresh();
            }
        }
        /// <summary>The color to use when drawing text 3D-highlights.</summary>
        public Color HighlightColor
        {
            get
            {
                if (UseTheme)
                    return Theme.Text_HighlightColor;
                else
                    return _HighlightColor;
            }
            set
            {
                _HighlightColor = value;
                Refresh();
            }
        }
        /// <summary>Pixel offset of the 3D-highlights and shadows.</summary>
        public int Offset
        {
            get
            {
                if (UseTheme)
                    return Theme.Text_Offset;
                else
                    return _Offset;
            }
            set
            {
                _Offset = value;
                Refresh();
            }
        }
        /// <summary>Angle of the text in degrees.</summary>
        public int Rotation
        {
            get { return _Rotation; }
            set
            {
                _Rotation = value;
                Refresh();
            }
        }
        /// <summary>The color to use when drawing text 3D-shadows.</summary>
        public Color ShadowColor
        {
            get
            {
                if (UseTheme)
                    return Theme.Text_ShadowColor;
                else
                    return _ShadowColor;
            }
            set
            {
                _ShadowColor = value;
                Refresh();
            }
        }
        /// <summary>Where the text sits inside the border.</summary>
        public TextAlignment TextPosition
        {
            get { return _TextPosition; }
            set
            {
                _TextPosition = value;
                Refresh();
            }
        }
        public TextStyle TextStyle
        {
            get
            {
                if (UseTheme)
                    return Theme.Text_TextStyle;
                else
                    return _TextStyle;
            }
            set
            {
                _TextStyle = value;
                Refresh();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The background, the parent's slice under the label, is drawn by TransparentControl.
            Rectangle rect = pe.Graphics.Draw3DBorder(ClientRectangle, BorderWidth, BorderColor);
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                pe.Graphics.Draw3DText(Text, Font, brush, rect, TextPosition, TextStyle, Offset, HighlightColor, ShadowColor, Rotation);
            }
            base.OnPaint(pe);
        }
    }
}
