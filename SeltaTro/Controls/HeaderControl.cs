/*
 * Draws a header bar for a form and turns taps on it into paging, icon and close actions. With
 * items it shows a caption between two arrow buttons; without items it shows an optional icon on
 * the left and an optional close button on the right. OnPaint fills a gradient, hands off to
 * DrawHorizontalBar or DrawVerticalBar by Orientation, then draws the border. OnMouseDown records
 * which arrow was pressed, and OnMouseUp pages SelectedItemIndex, which copies the chosen caption
 * into Text. Most appearance getters return the theme's value while UseTheme is set, and most
 * setters repaint at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Collections.Generic;

namespace SeltaTro.Controls
{
    /// <summary>
    /// Encapsulates an app window.<br />
    /// This component eliminates the need repeat code necessary to control the window.
    /// </summary>
    public class HeaderControl : ThemedControl
    {
        /// <summary>
        /// The handler receives the value that was assigned to SelectedItemIndex, which is not
        /// range-checked, so it can lie outside Items.
        /// </summary>
        public delegate void SelectedItemIndexChangedEventHandler(int value);
        public delegate void IconClickedEventHandler();
        public delegate void HeaderControlClose();

        /// <summary>
        /// Picks both the drawing routine and the mouse axis: Horizontal pages by X with arrows at
        /// the left and right ends, Vertical pages by Y with arrows at the top and bottom.
        /// </summary>
        public enum ButtonBarOrientation : int
        {
            Horizontal,
            Vertical
        };

        /// <summary>
        /// Static, so the resource bitmap is loaded once and shared by every HeaderControl
        /// instance; no instance disposes it.
        /// </summary>
        private static Bitmap close_button = SeltaTro.Properties.Resources.close_a_32;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Arrow1Down and Arrow2Down are set on mouse down, read while painting to choose the
        /// pressed colour, and cleared on mouse up; they carry a press across those calls.
        /// </summary>
        private bool Arrow1Down;
        private bool Arrow2Down;

        #region PROPERTIES
        /// <summary>
        /// Each backing field below is read only when UseTheme is false; while UseTheme is true the
        /// setters still store the value and repaint, but the theme's value is what gets drawn.
        /// </summary>
        private Color _ArrowColor = Color.Black;
        private Color _ArrowColorDisabled = Color.DarkGray;
        private Color _ArrowColorPressed = Color.Green;
        private Color _BorderColor = Color.Black;
        /// <summary>
        /// Defaults to 0, and DrawHorizontalBar and DrawVerticalBar skip the dividers at 0, so an
        /// unthemed control shows no dividers until this is set.
        /// </summary>
        private int _BorderWidth;
        private Color _GradientEnd = Color.RoyalBlue;
        private Color _GradientStart = Color.DodgerBlue;
        private Color _HighlightColor = Color.White;
        private Image _Icon;
        private List<HeaderItem> _Items = new List<HeaderItem>();
        private int _Offset = 2;
        private ButtonBarOrientation _Orientation;
        /// <summary>
        /// Starts at 0, so once items exist the first one is already "selected" even though Text
        /// stays empty until SelectedItemIndex is assigned.
        /// </summary>
        private int _SelectedItemIndex;
        private Color _ShadowColor = Color.DarkGray;
        private bool _ShowCloseButton;
        private TextStyle _TextStyle;

        /// <summary>Color to use when drawing the button. <see cref="ArrowColor" /></summary>
        public Color ArrowColor
        {
            get
            {
                if (UseTheme)
                    return Theme.ArrowColor;
                else
                    return _ArrowColor;
            }
            // Refresh repaints immediately, so setting several properties in a row repaints once
            // per setter.
            set
            {
                _ArrowColor = value;
                Refresh();
            }
        }
        /// <summary>Color to use when drawing the button. <see cref="ArrowColorDisabled" /></summary>
        public Color ArrowColorDisabled
        {
            get
            {
                if (UseTheme)
                    return Theme.ArrowColorDisabled;
                else
                    return _ArrowColorDisabled;
            }
            set
            {
                _ArrowColorDisabled = value;
                Refresh();
            }
        }
        /// <summary>Color to use when drawing the button. <see cref="ArrowColorPressed" /></summary>
        public Color ArrowColorPressed
        {
            get
            {
                if (UseTheme)
                    return Theme.ArrowColorPressed;
                else
                    return _ArrowColorPressed;
            }
            set
            {
                _ArrowColorPressed = value;
                Refresh();
            }
        }
        /// <summary>Color to use when drawing the button border. <see cref="BorderColor" />.</summary>
        public Color BorderColor
        {
            get
            {
                if (UseTheme)
                    return Theme.BorderColor;
                else
                    return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                Refresh();
            }
        }
        /// <summary>Width of the 3D-border of the button. <see cref="BorderWidth" />.</summary>
        public int BorderWidth
        {
            get
            {
                if (UseTheme)
                    return Theme.BorderWidth;
                else
                    return _BorderWidth;
            }
            set
            {
                _BorderWidth = value;
                Refresh();
            }
        }

        /// <summary>
        /// Declared with new, so code holding this control as a Control reads and writes the base
        /// property directly, bypassing the theme lookup and the repaint.
        /// </summary>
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
        /// <summary>Color to use when drawing the gradient of the button. <see cref="GradientEnd" /></summary>
        public Color GradientEnd
        {
            get
            {
                if (UseTheme)
                    return Theme.HeaderControl_GradientEnd;
                else
                    return _GradientEnd;
            }
            set
            {
                _GradientEnd = value;
                Refresh();
            }
        }
        /// <summary>Color to use when drawing the gradient of the button. <see cref="GradientStart" /></summary>
        public Color GradientStart
        {
            get
            {
                if (UseTheme)
                    return Theme.HeaderControl_GradientStart;
                else
                    return _GradientStart;
            }
            set
            {
                _GradientStart = value;
                Refresh();
            }
        }
        /// <summary>The color to use when drawing text 3D-highlights. <see cref="HighlightColor" />.</summary>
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


        /// <summary>Icon that appears on the left</summary>
        public Image Icon
        {
            // DrawHorizontalBar casts this to Bitmap, so any other Image type raises an
            // InvalidCastException during painting when Items is empty.
            get { return _Icon; }
            set
            {
                _Icon = value;
                Refresh();
            }
        }
        /// <summary>List of captions to display</summary>
        public List<HeaderItem> Items
        {
            // The list is handed out as is; adding or removing through it neither repaints nor
            // updates Text or SelectedItemIndex.
            get { return _Items; }
        }
        /// <summary>Pixel offset to use when drawing 3D-text on the button. <see cref="Offset" />.</summary>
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
        /// <summary>Orientation of the header bar</summary>
        public ButtonBarOrientation Orientation
        {
            get { return _Orientation; }
            set
            {
                _Orientation = value;
                Refresh();
            }
        }
        /// <summary>Currently selected item</summary>
        public HeaderItem SelectedItem
        {
            // Guards both ends, so an index of -1 or one past the end gives null rather than an
            // exception.
            get
            {
                if (SelectedItemIndex >= 0 && SelectedItemIndex < Items.Count)
                    return Items[SelectedItemIndex];
                else
                    return null;
            }
        }
        /// <summary>Index of the currently selected item</summary>
        public int SelectedItemIndex
        {
            get { return _SelectedItemIndex; }
            set
            {
                // Any value is accepted, and the event fires even when the index is unchanged; the
                // Text assignment below repaints the control.
                _SelectedItemIndex = value;
                // set the text to be equal
                if (SelectedItem == null)
                    Text = string.Empty;
                else
                    Text = SelectedItem.Caption;

                // fire the event
                if (OnSelectedItemIndexChanged != null)
                    OnSelectedItemIndexChanged(value);
            }
        }
        /// <summary>The color to use when drawing text 3D-shadows. <see cref="ShadowColor" />.</summary>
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
        /// <summary>Display the close form button</summary>
        public bool ShowCloseButton
        {
            get { return _ShowCloseButton; }
            set
            {
                _ShowCloseButton = value;
                Refresh();
            }
        }

        /// <summary>
        /// Hidden with new so that every assignment through HeaderControl repaints; assignments
        /// through a Control reference do not.
        /// </summary>
        public new string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Refresh();
            }
        }
        /// <summary>Text style to use when drawing text on the button. <see cref="TextStyle" />.</summary>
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


        #endregion

        #region EVENTS
        /// <summary>Event raised when the close form button is pressed</summary>
        public event HeaderControlClose OnClosePressed;
        /// <summary>Event raised when an icon is clicked</summary>
        public event IconClickedEventHandler OnIconClicked;
        /// <summary>Event raised when the selected index has changed</summary>
        public event SelectedItemIndexChangedEventHandler OnSelectedItemIndexChanged;

        #endregion

        /// <summary>Ctr()</summary>
        public HeaderControl()
        {
            InitializeComponent();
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

        /// <summary>
        /// Left empty because OnPaint covers every pixel with its buffer, so erasing the background
        /// first would only add a redraw.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws everything into an off-screen bitmap the size of the control and copies it to the
        /// screen in one call; the bitmap is disposed in finally even if a drawing step throws.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            /* have to create a buffer to prevent flickering */
            Bitmap buffer = new Bitmap(Width, Height);
            try
            {
                Rectangle rect = new Rectangle(0, 0, Width, Height);
                using (Graphics g = Graphics.FromImage(buffer))
                {
                    g.Clear(BackColor);

                    // draw a gradient in the client area
                    if (Orientation == ButtonBarOrientation.Horizontal)
                    {
                        // Horizontal bars shade top to bottom and vertical bars left to right, so
                        // the shading runs across the bar rather than along it.
                        g.GradientFill(rect, GradientStart, GradientEnd, GraphicsExtension.FillDirection.TopToBottom);
                        DrawHorizontalBar(g);
                    }
                    else
                    {
                        g.GradientFill(rect, GradientStart, GradientEnd, GraphicsExtension.FillDirection.LeftToRight);
                        DrawVerticalBar(g);
                    }

                    // Drawn last so the border sits on top of the arrows, icon and text.
                    g.Draw3DBorder(ClientRectangle, BorderWidth, BorderColor);
                }

                // double-buffer the drawing
                pe.Graphics.DrawImage(buffer, 0, 0);
            }
            finally
            {
                // free mem
                buffer.Dispose();
            }
        }
        /// <summary>
        /// Only arms an arrow; paging waits for mouse up. Each zone is 65 pixels deep, and it arms
        /// only when there is an item in that direction: with 3 items at index 0, a tap at X 10
        /// leaves Arrow1Down false, while a tap near the far end sets Arrow2Down.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                // is there an item to scroll thru
                if (Items.Count > 0)
                {
                    if (Orientation == ButtonBarOrientation.Horizontal)
                    {
                        // If the bar is narrower than 130 pixels the two zones overlap, and both
                        // flags can be set by one press.
                        Arrow1Down = e.X < 65 && SelectedItemIndex > 0;
                        Arrow2Down = e.X > (Width - 65) && (SelectedItemIndex < (Items.Count - 1));
                    }
                    else
                    {
                        Arrow1Down = e.Y < 65 && SelectedItemIndex > 0;
                        Arrow2Down = e.Y > (Height - 65) && (SelectedItemIndex < (Items.Count - 1));
                    }
                    Refresh();
                }
            }
            finally
            {
                // free parent
                base.OnMouseDown(e);
            }
        }
        /// <summary>
        /// Acts on release. It pages if an arrow was armed on mouse down, then tests the icon and
        /// close zones by X alone. The icon test runs whether or not the icon is drawn (it is drawn
        /// only when Items is empty), and its zone overlaps the left arrow zone; the close test runs
        /// only when Items is empty. One release can therefore both page and raise OnIconClicked.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Paging runs first, then the flags are cleared, then the icon and close tests, so a
            // repaint in the final else branch shows the new caption with both arrows unpressed.
            try
            {
                /* test if either arrow was pressed */
                if (Arrow1Down && SelectedItemIndex > 0) SelectedItemIndex -= 1;                // select the previous item
                // This reads the index after the line above may have changed it; when both flags
                // are set, one release steps back and then forward again, raising
                // OnSelectedItemIndexChanged twice.
                if (Arrow2Down && SelectedItemIndex < (Items.Count - 1)) SelectedItemIndex += 1; // select the next item

                // Cleared on every release, even when no page change happened, so a drag off the
                // arrow still releases the pressed look.
                Arrow1Down = false;
                Arrow2Down = false;

                // is it within the icon
                if (Icon != null && e.X <= Icon.Width)
                    if (OnIconClicked != null) OnIconClicked();

                // is it within the close button
                if (ShowCloseButton && Items.Count == 0 && e.X >= ClientRectangle.Width - 64)
                {
                    // With no handler attached, the release closes the form that hosts this
                    // control; with a handler, closing is left to it. This branch skips the
                    // Refresh in the else branch.
                    if (OnClosePressed == null)
                    {
                        // close the form
                        Form form = this.FindForm();
                        form.Close();
                    }
                    else OnClosePressed();
                }
                else
                    Refresh();
            }
            finally
            {
                // free parent
                base.OnMouseUp(e);
            }
        }

        /// <summary>
        /// Fills a triangle inside rect in the given colour, then outlines its base in dim gray and
        /// its two other sides in white. Every corner is inset by BorderWidth + 8 from the edge of
        /// rect, so a larger border gives a smaller arrow.
        /// </summary>
        private void DrawArrow(Graphics g, Rectangle rect, int direction, Color color)
        {
            // Only three distinct corners are used; pts[3] repeats pts[0] so the polygon passed to
            // FillPolygon is explicitly closed.
            Point[] pts = new Point[4];

            SolidBrush brush;
            Pen pen;

            // 0 and any unknown value draw the tip at the left, 1 at the right. Case 2 puts its
            // tip at the top middle and case 3 at the bottom middle, which is how DrawVerticalBar
            // uses them for its top and bottom arrows.
            switch (direction)
            {
                case 1: // right
                    pts[0] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + rect.Height / 2);
                    pts[1] = new Point(rect.X + BorderWidth + 8, rect.Y + 8 + BorderWidth);
                    pts[2] = new Point(rect.X + BorderWidth + 8, rect.Y + rect.Height - 8 - BorderWidth);
                    pts[3] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + rect.Height / 2);

                    brush = new SolidBrush(color);
                    try
                    {
                        g.FillPolygon(brush, pts);
                    }
                    finally
                    {
                        if (brush != null) brush.Dispose();
                    }

                    // pts[1] to pts[2] is the base opposite the tip in every case, so the dim gray
                    // line always falls on the base and the white lines on the two slanted sides.
                    pen = new Pen(Color.DimGray);
                    try
                    {
                        g.DrawLine(pen, pts[1], pts[2]);
                    }
                    finally
                    {
                        if (pen != null) pen.Dispose();
                    }
                    pen = new Pen(Color.White);
                    try
                    {
                        g.DrawLine(pen, pts[2], pts[3]);
                        g.DrawLine(pen, pts[0], pts[1]);
                    }
                    finally
                    {
                        if (pen != null) pen.Dispose();
                    }
                    break;
                case 2: // down
                    pts[0] = new Point(rect.X + rect.Width / 2, rect.Y + BorderWidth + 8);
                    pts[1] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + rect.Height - 8 - BorderWidth);
                    pts[2] = new Point(rect.X + BorderWidth + 8, rect.Y + rect.Height - 8 - BorderWidth);
                    pts[3] = new Point(rect.X + rect.Width / 2, rect.Y + BorderWidth + 8);

                    brush = new SolidBrush(color);
                    try
                    {
                        g.FillPolygon(brush, pts);
                    }
                    finally
                    {
                        if (brush != null) brush.Dispose();
                    }

                    pen = new Pen(Color.DimGray);
                    try
                    {
                        g.DrawLine(pen, pts[1], pts[2]);
                    }
                    finally
                    {
                        if (pen != null) pen.Dispose();
                    }
                    pen = new Pen(Color.White);
                    try
                    {
                        g.DrawLine(pen, pts[2], pts[3]);
                        g.DrawLine(pen, pts[0], pts[1]);
                    }
                    finally
                    {
                        if (pen != null) pen.Dispose();
                    }
                    break;
                // The tip, pts[0], sits at the bottom middle, and the base runs across the top.
                case 3: // up
                    pts[0] = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height - BorderWidth - 8);
                    pts[1] = new Point(rect.X + BorderWidth + 8, rect.Y + 8 + BorderWidth);
                    pts[2] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + 8 + BorderWidth);
                    pts[3] = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height - BorderWidth - 8);

                    brush = new SolidBrush(color);
                    try
                    {
                        g.FillPolygon(brush, pts);
                    }
                    finally
                    {
                        if (brush != null) brush.Dispose();
                    }

                    pen = new Pen(Color.DimGray);
                    try
                    {
                        g.DrawLine(pen, pts[1], pts[2]);
                    }
                    finally
                    {
                        if (pen != null) pen.Dispose();
                    }
                    pen = new Pen(Color.White);
                    try
                    {
                        g.DrawLine(pen, pts[2], pts[3]);
                        g.DrawLine(pen, pts[0], pts[1]);
                    }
                    finally
                    {
                        if (pen != null) pen.Dispose();
                    }
                    break;
                case 0: // left
                default:
                    // For rect (0, 0, 64, 40) with BorderWidth 2 the tip is (10, 20) and the base
                    // runs from (54, 10) to (54, 30).
                    pts[0] = new Point(rect.X + BorderWidth + 8, rect.Y + rect.Height / 2);
                    pts[1] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + 8 + BorderWidth);
                    pts[2] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + rect.Height - 8 - BorderWidth);
                    pts[3] = new Point(rect.X + BorderWidth + 8, rect.Y + rect.Height / 2);

                    brush = new SolidBrush(color);
                    try
                    {
                        g.FillPolygon(brush, pts);
                    }
                    finally
                    {
                        if (brush != null) brush.Dispose();
                    }

                    pen = new Pen(Color.DimGray);
                    try
                    {
                        g.DrawLine(pen, pts[1], pts[2]);
                    }
                    finally
                    {
                        if (pen != null) pen.Dispose();
                    }
                    pen = new Pen(Color.White);
                    try
                    {
                        g.DrawLine(pen, pts[2], pts[3]);
                        g.DrawLine(pen, pts[0], pts[1]);
                    }
                    finally
                    {
                        if (pen != null) pen.Dispose();
                    }
                    break;
            }
        }
        /// <summary>
        /// Lays out the horizontal bar between the gradient and the border. With items it draws two
        /// 64-pixel arrow buttons and their dividers; without items it draws the icon and close
        /// button instead. The caption is then centred across the whole client area, over whatever
        /// lies beneath it.
        /// </summary>
        private void DrawHorizontalBar(Graphics g)
        {
            #region SETUP GDI OBJECTS
            Font f;
            // A new Font is built either way, so the finally block can dispose it without touching
            // the control's own Font.
            if (UseTheme)
                f = new Font(Theme.HeaderControl_FontName, (float)Theme.HeaderControl_FontSize, FontStyle.Regular);
            else
                f = new Font(Font.Name, Font.Size, Font.Style);

            Brush TextBrush = new SolidBrush(ForeColor);

            #endregion
            try
            {
                if (Items.Count > 0)
                {
                    #region ITEM SELECTION BAR

                    // draw the arrows
                    if (Arrow1Down)
                        DrawArrow(g, new Rectangle(0, 0, 64, Height), 0, ArrowColorPressed);
                    else
                    {
                        // An arrow is shown disabled when there is nothing further in that
                        // direction; the same tests gate arming in OnMouseDown, so a disabled
                        // arrow never shows as pressed.
                        if (SelectedItemIndex > 0)
                            DrawArrow(g, new Rectangle(0, 0, 64, Height), 0, ArrowColor);
                        else
                            DrawArrow(g, new Rectangle(0, 0, 64, Height), 0, ArrowColorDisabled);
                    }
                    // The right arrow box starts at Width - 68, four pixels further in than the
                    // divider at Width - 64. Dividers are drawn only when BorderWidth is positive
                    // and BorderColor is not Transparent.
                    if (Arrow2Down)
                        DrawArrow(g, new Rectangle(Width - 64 - 4, 0, 64, Height), 1, ArrowColorPressed);
                    else
                    {
                        if (SelectedItemIndex < (Items.Count - 1))
                            DrawArrow(g, new Rectangle(Width - 64 - 4, 0, 64, Height), 1, ArrowColor);
                        else
                            DrawArrow(g, new Rectangle(Width - 64 - 4, 0, 64, Height), 1, ArrowColorDisabled);
                    }

                    // draw the vertical dividers
                    if (BorderWidth > 0 && BorderColor != Color.Transparent)
                    {
                        // draw the vertical divider one
                        DrawVerticalDivider(g, new Rectangle(64, 0, BorderWidth + 2, Height), BorderColor);
                        // draw the vertical divider two
                        DrawVerticalDivider(g, new Rectangle(Width - 64, 0, BorderWidth + 2, Height), BorderColor);
                    }

                    #endregion
                }
                else
                {
                    // draw the icon
                    if (Icon != null)
                    {
                        // Inset by the border plus 2 pixels top and bottom and stretched to
                        // Icon.Width: with Height 40 and BorderWidth 2 the icon is drawn at (4,
                        // 4), sized Icon.Width by 32.
                        Rectangle rectIcon = new Rectangle(
                            ClientRectangle.X + BorderWidth + 2,
                            ClientRectangle.Y + BorderWidth + 2,
                            Icon.Width, ClientRectangle.Height - (BorderWidth * 2) - 4);
                        // Drawn only while Items is empty, yet OnMouseUp hit-tests the icon strip
                        // at any item count.
                        g.DrawImageWithTransparency((Bitmap)Icon, rectIcon);
                    }
                    // draw the close button
                    if (ShowCloseButton)
                    {
                        // With a client width of 240 and BorderWidth 2 the close image occupies X
                        // 172 to 235, at the same height as the icon.
                        Rectangle rectClose = new Rectangle(
                            (ClientRectangle.Width - BorderWidth) - 64 - 2,
                            ClientRectangle.Y + BorderWidth + 2,
                            64, ClientRectangle.Height - (BorderWidth * 2) - 4);
                        g.DrawImageWithTransparency(close_button, rectClose);
                    }
                }

                // draw the text
                if (!string.IsNullOrEmpty(Text))
                    g.Draw3DText(
                        Text, f, TextBrush, ClientRectangle,
                        SeltaTro.TextAlignment.Center, TextStyle, Offset,
                        HighlightColor, ShadowColor, 0);
            }
            finally
            {
                // free mem
                TextBrush.Dispose();
                // Both the font and brush are created per paint, so they are freed here on every
                // path, including exceptions from the draw calls.
                f.Dispose();
            }
        }
        /// <summary>
        /// Like DrawHorizontalBar, but with the arrows at the top and bottom and the caption drawn
        /// at 90 degrees. Nothing is drawn for Icon or ShowCloseButton in this orientation,
        /// although OnMouseUp still tests those zones.
        /// </summary>
        private void DrawVerticalBar(Graphics g)
        {
            #region SETUP GDI OBJECTS
            Font f;
            if (UseTheme)
                f = new Font(Theme.HeaderControl_FontName, (float)Theme.HeaderControl_FontSize, FontStyle.Regular);
            else
                f = new Font(Font.Name, Font.Size, Font.Style);

            Brush TextBrush = new SolidBrush(ForeColor);

            #endregion
            try
            {
                if (Items.Count > 0)
                {
                    // draw the arrows
                    if (Arrow1Down)
                        DrawArrow(g, new Rectangle(0, 0, Width, 64), 2, ArrowColorPressed);
                    else
                    {
                        if (SelectedItemIndex > 0)
                            DrawArrow(g, new Rectangle(0, 0, Width, 64), 2, ArrowColor);
                        else
                            DrawArrow(g, new Rectangle(0, 0, Width, 64), 2, ArrowColorDisabled);
                    }
                    // The bottom arrow box starts at Height - 64 with no extra inset, and the
                    // lower divider is drawn on that same line.
                    if (Arrow2Down)
                        DrawArrow(g, new Rectangle(0, Height - 64, Width, 64), 3, ArrowColorPressed);
                    else
                    {
                        if (SelectedItemIndex < (Items.Count - 1))
                            DrawArrow(g, new Rectangle(0, Height - 64, Width, 64), 3, ArrowColor);
                        else
                            DrawArrow(g, new Rectangle(0, Height - 64, Width, 64), 3, ArrowColorDisabled);
                    }

                    // draw the horizontal dividers
                    if (BorderWidth > 0 && BorderColor != Color.Transparent)
                    {
                        // draw the horizontal divider one
                        DrawHorizontalDivider(g, new Rectangle(0, 64, Width, BorderWidth + 2), BorderColor);
                        // draw the horizontal divider two
                        DrawHorizontalDivider(g, new Rectangle(0, Height - 64, Width, BorderWidth + 2), BorderColor);
                    }
                }

                // draw the text
                if (!string.IsNullOrEmpty(Text))
                    g.Draw3DText(
                        Text, f, TextBrush, ClientRectangle, SeltaTro.TextAlignment.Center,
                        TextStyle, Offset, HighlightColor, ShadowColor, 90);
            }
            finally
            {
                TextBrush.Dispose();
                f.Dispose();
            }
        }
        /// <summary>
        /// Draws a divider of BorderWidth thickness with a white line above it and a dim gray line
        /// below, for a 3D groove. Only rect.X, rect.Y and rect.Width are used.
        /// </summary>
        private void DrawHorizontalDivider(Graphics g, Rectangle rect, Color color)
        {
            #region SETUP GDI OBJECTS

            Pen penBorder = new Pen(color, (float)BorderWidth);
            Pen penHighlight = new Pen(Color.White);
            Pen penShadow = new Pen(Color.DimGray);

            #endregion
            try
            {
                // The end X is rect.Width - 2 rather than rect.X + rect.Width - 2, which gives the
                // intended span because every caller passes rect.X 0.
                g.DrawLine(penBorder, rect.X + 1, rect.Y, rect.Width - 2, rect.Y);
                // The offsets use integer division: with BorderWidth 3, 3 / 2 is 1, so the
                // highlight sits at rect.Y - 2 and the shadow at rect.Y + 1.
                g.DrawLine(penHighlight, rect.X + BorderWidth + 2, rect.Y - (BorderWidth / 2) - 1, rect.Width - (BorderWidth * 2) + 1, rect.Y - (BorderWidth / 2) - 1);
                g.DrawLine(penShadow, rect.X + BorderWidth + 2, rect.Y + (BorderWidth / 2), rect.Width - (BorderWidth * 2) + 1, rect.Y + (BorderWidth / 2));
            }
            finally
            {
                // free mem
                penBorder.Dispose();
                penHighlight.Dispose();
                penShadow.Dispose();
            }
        }
        /// <summary>
        /// Vertical counterpart of DrawHorizontalDivider: a BorderWidth-thick line at rect.X with
        /// the white highlight to its left and the dim gray shadow to its right, inset from both
        /// ends by about BorderWidth.
        /// </summary>
        private void DrawVerticalDivider(Graphics g, Rectangle rect, Color color)
        {
            #region SETUP GDI OBJECTS

            Pen penBorder = new Pen(color, (float)BorderWidth);
            Pen penHighlight = new Pen(Color.White);
            Pen penShadow = new Pen(Color.DimGray);

            #endregion
            try
            {
                // Ends at rect.Y + rect.Height - 1, so this line spans the full height passed in;
                // only rect.X, rect.Y and rect.Height matter.
                g.DrawLine(penBorder, rect.X, rect.Y + 1, rect.X, rect.Y + rect.Height - 1);
                g.DrawLine(penHighlight, rect.X - (BorderWidth / 2) - 1, rect.Y + BorderWidth + 1, rect.X - (BorderWidth / 2) - 1, rect.Y + rect.Height - BorderWidth - 2);
                g.DrawLine(penShadow, rect.X + (BorderWidth / 2), rect.Y + BorderWidth + 1, rect.X + (BorderWidth / 2), rect.Y + rect.Height - BorderWidth - 2);
            }
            finally
            {
                // free mem
                penBorder.Dispose();
                penHighlight.Dispose();
                penShadow.Dispose();
            }
        }

        /// <summary>Add an item to the header bar</summary>
        /// <param name="Caption">Caption to add</param>
        /// <returns>HeaderItem that was added</returns>
        public HeaderItem AddItem(string Caption)
        {
            // Appends without checking for an existing caption, so duplicates are allowed; it
            // neither repaints nor changes the selection or Text.
            HeaderItem item = new HeaderItem();
            item.Caption = Caption;
            Items.Add(item);

            return item;
        }
        /// <summary>Find the item with a specific caption</summary>
        /// <param name="Caption">Caption of the item to find</param>
        /// <returns>zero based index</returns>
        public int IndexOfItem(string Caption)
        {
            // Linear scan with string equality (case-sensitive, ordinal); returns the first match,
            // so with duplicate captions later ones are never found.
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Caption == Caption)
                    return i;
            }
            return -1;
        }
        /// <summary>Remove the item with a particular caption</summary>
        /// <param name="Caption">Caption of the item to remove</param>
        public void RemoveItem(string Caption)
        {
            // item isnt in the list
            if (IndexOfItem(Caption) == -1)
                return;
            // Removes the first item whose caption matches. SelectedItemIndex and Text are left as
            // they were, so after a removal the index may refer to a different item or lie past
            // the end, where SelectedItem gives null.
            Items.Remove(Items[IndexOfItem(Caption)]);
        }
    }
}
