/*
 * Draws a themed bar of captioned image buttons, laid out left to right or top to bottom, showing
 * ButtonsPerPage items at a time from the index First. Once there are more items than fit, it
 * pages with arrow zones about 64 pixels deep at each end. Painting runs from OnPaint through a
 * gradient fill to DrawHorizontalBar or DrawVerticalBar, then DrawArrow, DrawButtons and
 * DrawButtonImage, all onto an offscreen bitmap. Mouse handling shares the Arrow1Down, Arrow2Down,
 * IsDown and clicked fields: OnMouseDown sets them, OnClick raises ButtonClick for the pressed
 * item, and OnMouseUp moves First and clears every pressed flag. Most colour and text properties
 * read from Theme while UseTheme is set and from their own fields otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    public class ButtonBar : ThemedControl
    {
        /// <summary>
        /// GetImage consults this list by ImageIndex only when an item has no Image of its own and
        /// its ImageIndex is not negative; InitializeComponent creates it with 16 by 16 images.
        /// </summary>
        public ImageList Images;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Images = new System.Windows.Forms.ImageList();
            this.SuspendLayout();
            // 
            // Images
            // 
            this.Images.ImageSize = new Size(16, 16);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Backing values for the themed properties below; while UseTheme is true their getters
        /// return the Theme value instead, so these only show once theming is off.
        /// </summary>
        private Color _ArrowColor = Color.Black;
        private Color _ArrowColorDisabled = Color.DarkGray;
        private Color _ArrowColorPressed = Color.Green;
        private Color _BorderColor = Color.Black;
        private Color _ButtonColorPressed = Color.White;
        /// <summary>
        /// Used as a divisor in GetButtonIndex and DrawButtons, and paging with arrows starts as
        /// soon as Items.Count exceeds it.
        /// </summary>
        private int _ButtonsPerPage = 3;
        private Color _GradientEnd = Color.RoyalBlue;
        private Color _GradientStart = Color.DodgerBlue;
        private Color _HighlightColor = Color.White;
        private System.Collections.Generic.List<ButtonBarItem> _Items = new System.Collections.Generic.List<ButtonBarItem>();
        private int _Offset = 2;
        private Color _ShadowColor = Color.DarkGray;
        private Color _TextColorPressed = Color.Black;

        /// <summary>
        /// Builds the image list, then starts the view at the first item.
        /// </summary>
        public ButtonBar()
        {
            this.InitializeComponent();
            this.First = 0;
        }

        /// <summary>
        /// Resets paging before emptying the list so First never points past the end; it does not
        /// repaint, so the old buttons remain until the next paint.
        /// </summary>
        public void Clear()
        {
            First = 0;
            Items.Clear();
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole client area with the gradient and copies a
        /// full-size bitmap, so erasing the background first would only paint it twice.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Composes the frame on a bitmap the size of the control and copies it in one DrawImage
        /// call; the order gradient, bar contents, then border keeps the 3D border on top of
        /// buttons and arrows. The bitmap is disposed in finally even if a drawing step throws.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Bitmap bitmap = new Bitmap(Width, Height);
            try
            {
                using (Graphics doubleG = Graphics.FromImage(bitmap))
                {
                    if (Orientation == ButtonBarOrientation.Horizontal)
                    {
                        doubleG.GradientFill(ClientRectangle, GradientStart, GradientEnd, GraphicsExtension.FillDirection.TopToBottom);
                        DrawHorizontalBar(doubleG);
                    }
                    else
                    {
                        doubleG.GradientFill(ClientRectangle, GradientStart, GradientEnd, GraphicsExtension.FillDirection.LeftToRight);
                        DrawVerticalBar(doubleG);
                    }
                    doubleG.Draw3DBorder(ClientRectangle, BorderWidth, BorderColor);
                }
                pe.Graphics.DrawImage(bitmap, 0, 0);
            }
            finally
            {
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Records which arrow or button the press landed on and repaints so it shows pressed. An
        /// arrow only counts as pressed when it can move: the first needs First above 0, the second
        /// needs more than a page of items from First on. Example: 5 items, 3 per page and First 2
        /// leave 3 items, so the second arrow is not armed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                //only do one at a time
                if (IsDown) return;

                // Set before any hit test and cleared only in OnMouseUp, so even a press on an
                // empty spot blocks further presses until release.
                IsDown = true;

                //see if we clicked the up or down arrows
                if (Items.Count > ButtonsPerPage)
                {
                    if (Orientation == ButtonBarOrientation.Horizontal)
                    {
                        Arrow1Down = (e.X < 65 && First > 0);
                        Arrow2Down = (e.X > Width - 65 && (Items.Count - First) > ButtonsPerPage);
                    }
                    else
                    {
                        Arrow1Down = (e.Y < 65 && First > 0);
                        Arrow2Down = (e.Y > Height - 65 && (Items.Count - First) > ButtonsPerPage);
                    }
                }

                //see if we clicked a button
                ButtonBarItem item = this.GetItemAtCoordinates(e.X, e.Y);
                // Arrow zones and empty slots give null here, so only a real button is marked
                // pressed and remembered for OnClick.
                if (item != null)
                {
                    item.IsDown = true;
                    clicked = item;
                }
                Refresh();
            }
            finally
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// WinForms raises Click between MouseDown and MouseUp, so clicked still holds the item
        /// pressed in OnMouseDown. ButtonClick gets that item, and clicked is cleared in finally
        /// even when a handler throws, so one press is reported at most once.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                if (clicked != null)
                {
                    if (ButtonClick != null) ButtonClick(clicked);
                    clicked.IsDown = false;
                }
            }
            finally
            {
                clicked = null;
            }
        }

        /// <summary>
        /// Applies an arrow press by moving First one step, then clears the arrow and item pressed
        /// flags. First only moves when the matching arrow was armed in OnMouseDown, so with Items
        /// unchanged between press and release it stays between 0 and Items.Count - ButtonsPerPage.
        /// The repaint runs in finally so the pressed look goes away even if clearing fails.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if (IsDown)
                {
                    if (Arrow1Down)
                    {
                        First--;
                    }
                    if (Arrow2Down)
                    {
                        First++;
                    }
                    Arrow1Down = false;
                    Arrow2Down = false;

                    IsDown = false;

                    //clear the down flags
                    for (int i = 0; i < Items.Count; i++)
                    {
                        // Every item is cleared, not just clicked, so no button can stay drawn as
                        // pressed.
                        ButtonBarItem item = Items[i];
                        item.IsDown = false;
                    }
                }
            }
            finally
            {
                Refresh();
                base.OnMouseUp(e);
            }
        }

        /// <summary>
        /// Maps a point to a slot number on the current page, using x for a horizontal bar and y
        /// for a vertical one; the other coordinate is ignored. With paging, points in the arrow
        /// zones give -1 and the slot grid starts 64 pixels in. Example: Width 320, 3 per page and
        /// x 200 give tx 136 and slot size 192 / 3 = 64, so slot 2. Near the far edge the result
        /// can reach ButtonsPerPage, which GetItemAtCoordinates filters out.
        /// </summary>
        protected int GetButtonIndex(int x, int y)
        {
            int bw, sz, idx;

            if (Orientation == ButtonBarOrientation.Horizontal)
            {
                int tx = x;
                if (Items.Count > ButtonsPerPage)
                {
                    if (tx < 65 || tx > Width - 64)
                        return -1;
                    tx -= 64;
                    bw = Width - 128;
                }
                else
                    bw = Width;
                sz = bw / ButtonsPerPage;
                idx = tx / sz;
            }
            else
            {
                int ty = y;
                if (Items.Count > ButtonsPerPage)
                {
                    if (ty < 65 || ty > Height - 64)
                        return -1;
                    ty -= 64;
                    bw = Height - 128;
                }
                else
                    bw = Height;
                sz = bw / ButtonsPerPage;
                idx = ty / sz;
            }
            return idx;
        }

        /// <summary>
        /// Turns the slot number into an item by adding First; gives null for arrow zones, slots
        /// beyond the page and slots past the last item, such as slot 2 when First is 3 of 4 items.
        /// </summary>
        protected ButtonBarItem GetItemAtCoordinates(int x, int y)
        {
            int idx = this.GetButtonIndex(x, y);
            if (idx < 0 || idx >= ButtonsPerPage || First + idx >= Items.Count)
                return null;

            return this.Items[First + idx];
        }

        /// <summary>
        /// Draws a triangle inset 8 pixels plus BorderWidth from rect, with DimGray on one edge and
        /// White on the other two for a bevel; the fourth point repeats the first to close the
        /// outline. Direction 1 puts the apex at the right, 2 at the top, 3 at the bottom and any
        /// other value at the left.
        /// </summary>
        private void DrawArrow(Graphics g, Rectangle rect, int direction, Color color)
        {
            Point[] points = new Point[4];
            switch (direction)
            {
                case 1: // right
                    // Example: a 64 by 48 rect at Y 0 with BorderWidth 2 puts the apex at rect.X +
                    // 54, 24 and the base at rect.X + 10 from y 10 to 38.
                    points[0] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + rect.Height / 2);
                    points[1] = new Point(rect.X + BorderWidth + 8, rect.Y + 8 + BorderWidth);
                    points[2] = new Point(rect.X + BorderWidth + 8, rect.Y + rect.Height - 8 - BorderWidth);
                    points[3] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + rect.Height / 2);
                    //shape
                    using (Brush b = new SolidBrush(color))
                    {
                        g.FillPolygon(b, points);
                    }
                    using (Pen p = new Pen(Color.DimGray))
                    {
                        g.DrawLine(p, points[1], points[2]);
                    }
                    using (Pen p = new Pen(Color.White))
                    {
                        g.DrawLine(p, points[2], points[3]);
                        g.DrawLine(p, points[0], points[1]);
                    }
                    break;
                case 2: //down
                    points[0] = new Point(rect.X + rect.Width / 2, rect.Y + BorderWidth + 8);
                    points[1] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + rect.Height - 8 - BorderWidth);
                    points[2] = new Point(rect.X + BorderWidth + 8, rect.Y + rect.Height - 8 - BorderWidth);
                    points[3] = new Point(rect.X + rect.Width / 2, rect.Y + BorderWidth + 8);
                    //shape
                    using (Brush b = new SolidBrush(color))
                    {
                        g.FillPolygon(b, points);
                    }
                    using (Pen p = new Pen(Color.DimGray))
                    {
                        g.DrawLine(p, points[1], points[2]);
                    }
                    using (Pen p = new Pen(Color.White))
                    {
                        g.DrawLine(p, points[2], points[3]);
                        g.DrawLine(p, points[0], points[1]);
                    }
                    break;
                case 3: // up
                    points[0] = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height - BorderWidth - 8);
                    points[1] = new Point(rect.X + BorderWidth + 8, rect.Y + 8 + BorderWidth);
                    points[2] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + 8 + BorderWidth);
                    points[3] = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height - BorderWidth - 8);
                    //shape
                    using (Brush b = new SolidBrush(color))
                    {
                        g.FillPolygon(b, points);
                    }
                    using (Pen p = new Pen(Color.DimGray))
                    {
                        g.DrawLine(p, points[1], points[2]);
                    }
                    using (Pen p = new Pen(Color.White))
                    {
                        g.DrawLine(p, points[2], points[3]);
                        g.DrawLine(p, points[0], points[1]);
                    }
                    break;
                default: //left
                    points[0] = new Point(rect.X + BorderWidth + 8, rect.Y + rect.Height / 2);
                    points[1] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + 8 + BorderWidth);
                    points[2] = new Point(rect.X + rect.Width - BorderWidth - 8, rect.Y + rect.Height - 8 - BorderWidth);
                    points[3] = new Point(rect.X + BorderWidth + 8, rect.Y + rect.Height / 2);
                    //shape
                    using (Brush b = new SolidBrush(color))
                    {
                        g.FillPolygon(b, points);
                    }
                    using (Pen p = new Pen(Color.DimGray))
                    {
                        g.DrawLine(p, points[1], points[2]);
                    }
                    using (Pen p = new Pen(Color.White))
                    {
                        g.DrawLine(p, points[2], points[3]);
                        g.DrawLine(p, points[0], points[1]);
                    }
                    break;

            }
        }

        /// <summary>
        /// Prefers the item's own Image, then the image list entry at ImageIndex, else null; a
        /// missing list or a negative ImageIndex skips the list lookup.
        /// </summary>
        private Image GetImage(ButtonBarItem item)
        {
            if (item.Image == null)
            {
                if (Images != null && item.ImageIndex >= 0)
                {
                    return this.Images.Images[item.ImageIndex];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return item.Image;
            }
        }

        /// <summary>
        /// Draws an item's image into rect. It falls back first to a built-in icon chosen by
        /// caption prefix, then to a PNG named by ImageName. Any bitmap obtained here other than
        /// the item's own Image is disposed after drawing, including list and resource images, so
        /// each paint fetches them again.
        /// </summary>
        private void DrawButtonImage(Graphics g, ButtonBarItem item, Rectangle rect)
        {
            Bitmap bm = (Bitmap)GetImage(item);
            try
            {
                //for some reason the image isn't set.
                if(bm == null)
                {
                    // Case-insensitive prefix match, so for example "Okay" gets the ok icon and
                    // "Nothing" the close_a icon; captions without one of these prefixes get no
                    // icon here.
                    string caption = item.Caption.ToUpper();
                    if (caption.StartsWith("CANCEL")) bm = Properties.Resources.cancel_32;
                    if (caption.StartsWith("OK")) bm = Properties.Resources.ok_32;
                    if (caption.StartsWith("YES")) bm = Properties.Resources.ok_32;
                    if (caption.StartsWith("RETRY")) bm = Properties.Resources.refresh_32;
                    if (caption.StartsWith("NO")) bm = Properties.Resources.close_a_32;
                    if (caption.StartsWith("ABORT")) bm = Properties.Resources.close_b_32;
                    if (caption.StartsWith("ADD")) bm = Properties.Resources.add_32;
                }
                if (bm == null)
                {
                    // The PNG lookup is skipped in design mode and for an empty ImageName, and the
                    // image area then stays blank.
                    if(!this.IsDesignMode() && !string.IsNullOrEmpty(item.ImageName))
                    {
                        byte[] pngData = LoadPngFromResource(item.ImageName); 
                        g.DrawPNGImage(pngData, rect, ImageAlignmant.Top);
                    }
                }
                else
                {
                    g.DrawImageWithTransparency(bm, rect);
                }
            }
            finally
            {
                // The item's own Image stays the caller's.
                if (bm != null && bm != item.Image)
                {
                    bm.Dispose();
                }
            }
        }

        /// <summary>
        /// Lays out and draws the visible page inside rect. Slots are rect.Width (or rect.Height
        /// when vertical) divided by ButtonsPerPage, slot i shows item First + i, and the loop
        /// stops early at the end of Items. Each button has its image centred near the top and its
        /// caption bottom-centred in the same rectangle; the pen and brushes are disposed in
        /// finally.
        /// </summary>
        private void DrawButtons(Graphics g, Rectangle rect)
        {
            if (Items.Count == 0) return;
            Rectangle buttonRect = new Rectangle(); ;

            Pen p = new Pen(BorderColor);
            Brush brushTextPressed = new SolidBrush(TextColorPressed);
            Brush brushText = new SolidBrush(ForeColor);
            try
            {
                //horizontal
                // Example: a 192 pixel wide area with 3 per page and BorderWidth 2 gives 64
                // pixel slots and buttons 54 wide, the first starting at rect.Left + 4.
                int buttonWidth = rect.Width / ButtonsPerPage;
                // Example: a rect 80 high with BorderWidth 2 gives buttons 67 high starting at y
                // 5.
                buttonRect.Y = BorderWidth + 3;
                buttonRect.Width = buttonWidth - (BorderWidth * 2) - 6;
                buttonRect.Height = rect.Height - (BorderWidth * 2) - 9;
                //vertical: the same slots down the bar, the first starting at rect.Top + 4
                if (Orientation == ButtonBarOrientation.Vertical)
                {
                    buttonWidth = rect.Height / ButtonsPerPage;
                    buttonRect.X = BorderWidth + 3;
                    buttonRect.Width = rect.Width - (BorderWidth * 2) - 9;
                    buttonRect.Height = buttonWidth - (BorderWidth * 2) - 6;
                }
                for (int i = 0; i < ButtonsPerPage; i++)
                {
                    if (First + i >= Items.Count) break;
                    if (Orientation == ButtonBarOrientation.Horizontal)
                        buttonRect.X = (i * buttonWidth) + rect.Left + BorderWidth + 2;
                    else
                        buttonRect.Y = (i * buttonWidth) + rect.Top + BorderWidth + 2;

                    //draw the text
                    ButtonBarItem item = this.Items[First + i];
                    SizeF size = g.MeasureString(item.Caption, this.Font);
                    // The image is a square filling the button height left after 4 pixels of
                    // margin and one caption line. Example: a 67 pixel button with 15 pixel text
                    // gives a 48 pixel square, centred across the width and 2 pixels below the
                    // button top.
                    int imgHt = (int)size.Height;
                    Rectangle imageRect = new Rectangle();
                    imageRect.Height = buttonRect.Height - 4 - imgHt;
                    imageRect.Width = imageRect.Height;
                    imageRect.X = buttonRect.X + ((buttonRect.Width / 2) - (imageRect.Width / 2));
                    imageRect.Y = buttonRect.Y + 2;
                    // A pressed button gets its rounded fill first so the image and text land on
                    // top, and it uses TextColorPressed instead of ForeColor.
                    if (item.IsDown)
                    {
                        g.FillRoundedRectangle(p, ButtonColorPressed, buttonRect, new Size(8, 8));
                        DrawButtonImage(g, item, imageRect);
                        g.Draw3DText(item.Caption, Font, brushTextPressed, buttonRect, TextAlignment.BottomCenter, TextStyle, Offset, HighlightColor, ShadowColor, 0);
                    }
                    else
                    {
                        DrawButtonImage(g, item, imageRect);
                        g.Draw3DText(item.Caption, Font, brushText, buttonRect, TextAlignment.BottomCenter, TextStyle, Offset, HighlightColor, ShadowColor, 0);
                    }

                }

            }
            finally
            {
                p.Dispose(); brushText.Dispose(); brushTextPressed.Dispose();
            }

        }

        /// <summary>
        /// With paging, this draws a 64 pixel arrow at each end, buttons in the band between them,
        /// and grooved dividers at x 64 and Width - 64; without paging the buttons take the whole
        /// client area and no arrows appear. Each arrow uses the pressed colour while held, the
        /// normal colour when it can move, and the disabled colour otherwise, matching the tests in
        /// OnMouseDown.
        /// </summary>
        private void DrawHorizontalBar(Graphics g)
        {
            if (Items.Count > ButtonsPerPage)
            {
                //arrow1
                if (Arrow1Down)
                    DrawArrow(g, new Rectangle(0, 0, 64, this.Height), 0, ArrowColorPressed);
                else
                {
                    if (First > 0)
                        DrawArrow(g, new Rectangle(0, 0, 64, this.Height), 0, ArrowColor);
                    else
                        DrawArrow(g, new Rectangle(0, 0, 64, this.Height), 0, ArrowColorDisabled);
                }
                //arrow2
                if (Arrow2Down)
                    DrawArrow(g, new Rectangle(ClientRectangle.Width - 64 - 4, 0, 64, ClientRectangle.Height), 1, ArrowColorPressed);
                else
                {
                    // Same test OnMouseDown uses for the second arrow; this arrow's box starts at
                    // Width - 68, 4 pixels in from the edge.
                    if (Items.Count - First > ButtonsPerPage)
                        DrawArrow(g, new Rectangle(ClientRectangle.Width - 64 - 4, 0, 64, ClientRectangle.Height), 1, ArrowColor);
                    else
                        DrawArrow(g, new Rectangle(ClientRectangle.Width - 64 - 4, 0, 64, ClientRectangle.Height), 1, ArrowColorDisabled);
                }
                //buttons
                DrawButtons(g, new Rectangle(64, 0, ClientRectangle.Width - 128, ClientRectangle.Height));

                //dividers
                if ((BorderWidth > 0) && (BorderColor != Color.Transparent))
                {
                    // Dividers need a positive BorderWidth, and _BorderWidth defaults to 0, so
                    // without a theme or an explicit width none are drawn.
                    DrawVerticalDivider(g, new Rectangle(64, 0, BorderWidth + 2, this.Height), BorderColor);
                    DrawVerticalDivider(g, new Rectangle(Width - 64, 0, BorderWidth + 2, this.Height), BorderColor);
                }
            }
            else
            {
                DrawButtons(g, ClientRectangle);
            }
        }

        /// <summary>
        /// Mirrors the horizontal layout with 64 pixel arrow bands at top and bottom, drawing the
        /// top arrow with direction 2 and the bottom with 3. An arrow that is not held always uses
        /// ArrowColor here, with no switch to ArrowColorDisabled.
        /// </summary>
        private void DrawVerticalBar(Graphics g)
        {
            if (Items.Count > ButtonsPerPage)
            {
                //arrow1
                if (Arrow1Down)
                    DrawArrow(g, new Rectangle(0, 0, Width, 64), 2, ArrowColorPressed);
                else
                    DrawArrow(g, new Rectangle(0, 0, Width, 64), 2, ArrowColor);
                //arrow2
                if (Arrow2Down)
                    DrawArrow(g, new Rectangle(0, Height - 64, Width, 64), 3, ArrowColorPressed);
                else
                    DrawArrow(g, new Rectangle(0, Height - 64, Width, 64), 3, ArrowColor);
                //buttons
                DrawButtons(g, new Rectangle(0, 64, ClientRectangle.Width, ClientRectangle.Height - 128));
                //dividers
                if ((BorderWidth > 0) && (BorderColor != Color.Transparent))
                {
                    DrawHorizontalDivider(g, new Rectangle(0, 64, Width, BorderWidth + 2), BorderColor);
                    DrawHorizontalDivider(g, new Rectangle(0, Height - 64, Width, BorderWidth + 2), BorderColor);
                }
            }
            else
            {
                DrawButtons(g, ClientRectangle);
            }
        }

        /// <summary>
        /// Draws a groove: a BorderWidth thick line in color, a White line just above it and a
        /// DimGray line just below. The end x comes from rect.Width, which matches the right edge
        /// because both callers pass X 0.
        /// </summary>
        private void DrawHorizontalDivider(Graphics g, Rectangle rect, Color color)
        {
            using (Pen p = new Pen(color, BorderWidth))
            {
                g.DrawLine(p, rect.X + 1, rect.Y, rect.Width - 2, rect.Y);
            }
            using (Pen p = new Pen(Color.White))
            {
                g.DrawLine(p, rect.X + BorderWidth + 2, rect.Y - (BorderWidth / 2) - 1, rect.Width - (BorderWidth * 2) + 1, rect.Y - (BorderWidth / 2) - 1);
            }
            using (Pen p = new Pen(Color.DimGray))
            {
                g.DrawLine(p, rect.X + BorderWidth + 2, rect.Y + (BorderWidth / 2), rect.Width - (BorderWidth * 2) + 1, rect.Y + (BorderWidth / 2));
            }

        }

        /// <summary>
        /// Draws a BorderWidth thick line at rect.X with White just left of it and DimGray just
        /// right of it; the bevel lines stop short of each end by about BorderWidth plus two
        /// pixels.
        /// </summary>
        private void DrawVerticalDivider(Graphics g, Rectangle rect, Color color)
        {
            using (Pen p = new Pen(color, BorderWidth))
            {
                g.DrawLine(p, rect.X, rect.Y + 1, rect.X, (rect.Y + rect.Height) - 1);
            }
            using (Pen p = new Pen(Color.White))
            {
                g.DrawLine(p, rect.X - (BorderWidth / 2) - 1, rect.Y + BorderWidth + 1, rect.X - (BorderWidth / 2) - 1, (rect.Y + rect.Height) - BorderWidth - 2);
            }
            using (Pen p = new Pen(Color.DimGray))
            {
                g.DrawLine(p, rect.X + (BorderWidth / 2), rect.Y + BorderWidth + 1, rect.X + (BorderWidth / 2), (rect.Y + rect.Height) - BorderWidth - 2);
            }
        }

        /// <summary>
        /// Appends the given items in order and keeps duplicates; like every AddItem overload it
        /// does not repaint, so the change shows on the next paint.
        /// </summary>
        public void AddItems(System.Collections.Generic.List<ButtonBarItem> buttons)
        {
            foreach (ButtonBarItem item in buttons)
            {
                Items.Add(item);
            }
        }

        /// <summary>
        /// Gives an empty Tag and ImageIndex -1, so when drawn the item skips the image list and
        /// falls back to a caption icon.
        /// </summary>
        public ButtonBarItem AddItem(string Caption)
        {
            return AddItem(Caption, string.Empty, -1);
        }

        public ButtonBarItem AddItem(string Caption, int ImageIndex)
        {
            return AddItem(Caption, string.Empty, ImageIndex);
        }

        /// <summary>
        /// string.Empty is a string, so this binds to the Bitmap-and-string Tag overload rather
        /// than the object Value one.
        /// </summary>
        public ButtonBarItem AddItem(string Caption, Bitmap Image)
        {
            return AddItem(Caption, Image, string.Empty);
        }

        public ButtonBarItem AddItem(string Caption, string Tag)
        {
            return AddItem(Caption, Tag, -1);
        }

        public ButtonBarItem AddItem(string Caption, Bitmap Image, object Value)
        {
            ButtonBarItem bi = new ButtonBarItem();
            bi.Caption = Caption;
            bi.Image = Image;
            bi.Value = Value;
            Items.Add(bi);
            return bi;
        }

        /// <summary>
        /// Like the Bitmap and Value overload, this sets Value instead of Tag.
        /// </summary>
        public ButtonBarItem AddItem(string Caption, int ImageIndex, object Value)
        {
            ButtonBarItem bi = new ButtonBarItem();
            bi.Caption = Caption;
            bi.ImageIndex = ImageIndex;
            bi.Value = Value;
            Items.Add(bi);
            return bi;
        }

        public ButtonBarItem AddItem(string Caption, Bitmap Image, string Tag)
        {
            ButtonBarItem bi = new ButtonBarItem();
            bi.Caption = Caption;
            bi.Image = Image;
            bi.Tag = Tag;
            Items.Add(bi);
            return bi;
        }

        public ButtonBarItem AddItem(string Caption, string Tag, int ImageIndex)
        {
            ButtonBarItem bi = new ButtonBarItem();
            bi.Caption = Caption;
            bi.ImageIndex = ImageIndex;
            bi.Tag = Tag;
            Items.Add(bi);
            return bi;
        }

        /// <summary>
        /// ImageIndex is forced to -1 so GetImage skips the image list and DrawButtonImage can
        /// reach ImageName, though a caption with a known prefix still takes its built-in icon
        /// first.
        /// </summary>
        public ButtonBarItem AddItem(string Caption, string Tag, string ImageName)
        {
            ButtonBarItem bi = new ButtonBarItem();
            bi.Caption = Caption;
            bi.ImageName = ImageName;
            bi.ImageIndex = -1;
            bi.Tag = Tag;
            Items.Add(bi);
            return bi;
        }

        /// <summary>
        /// Linear search with ordinal, case-sensitive string equality; returns the first match or
        /// -1, so with duplicate captions only the earliest is found.
        /// </summary>
        public int IndexOfItem(string Caption)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Caption == Caption) return i;
            }
            return -1;
        }

        /// <summary>
        /// Removes only the first item with this caption and ignores an unknown one, without
        /// repainting. Example for the clamp below: 5 items, 3 per page, First 2; after removal 4
        /// items give First = min(2, 1) = 1.
        /// </summary>
        public void RemoveItem(string Caption)
        {
            if (IndexOfItem(Caption) == -1) return;
            Items.Remove(Items[IndexOfItem(Caption)]);
            // First stays between 0 and Items.Count - ButtonsPerPage, so no item is left before the
            // page without an arrow to reach it.
            First = Math.Min(First, Math.Max(0, Items.Count - ButtonsPerPage));
        }

        public delegate void ButtonClickEventHandler(ButtonBarItem item);

        /// <summary>
        /// Raised from OnClick with the item pressed in OnMouseDown; handlers run before that
        /// item's pressed flag is cleared.
        /// </summary>
        public event ButtonClickEventHandler ButtonClick;

        /// <summary>
        /// Each setter below stores its own field and repaints at once. While UseTheme is true the
        /// getter returns the Theme value, so a value set then only shows after theming is turned
        /// off.
        /// </summary>
        public Color ArrowColor
        {
            get
            {
                if (UseTheme) return Theme.ArrowColor; else return _ArrowColor;
            }
            set
            {
                _ArrowColor = value;
                Refresh();
            }
        }

        public Color ArrowColorDisabled
        {
            get
            {
                if (UseTheme) return Theme.ArrowColorDisabled; else return _ArrowColorDisabled;
            }
            set
            {
                _ArrowColorDisabled = value;
                Refresh();
            }
        }

        public Color ArrowColorPressed
        {
            get
            {
                if (UseTheme) return Theme.ArrowColorPressed; else return _ArrowColorPressed;
            }
            set
            {
                _ArrowColorPressed = value;
                Refresh();
            }
        }

        public Color BorderColor
        {
            get
            {
                if (UseTheme) return Theme.BorderColor; else return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                Refresh();
            }
        }

        public int BorderWidth
        {
            get
            {
                if (UseTheme) return Theme.BorderWidth; else return _BorderWidth;
            }
            set
            {
                _BorderWidth = value;
                Refresh();
            }
        }

        public Color ButtonColorPressed
        {
            get
            {
                if (UseTheme) return Theme.ButtonBar_ButtonPressed; else return _ButtonColorPressed;
            }
            set
            {
                _ButtonColorPressed = value;
                Refresh();
            }
        }

        /// <summary>
        /// Not themed. Changing it leaves First where it is and changes the slot arithmetic in
        /// GetButtonIndex and DrawButtons.
        /// </summary>
        public int ButtonsPerPage
        {
            get
            {
                return _ButtonsPerPage;
            }
            set
            {
                _ButtonsPerPage = value;
                Refresh();
            }
        }

        /// <summary>
        /// Hides Control.ForeColor with new, so code holding this control as a Control reads
        /// base.ForeColor, never the theme colour; DrawButtons reads this property.
        /// </summary>
        public new Color ForeColor
        {
            get
            {
                if (UseTheme) return Theme.Text_Color; else return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                Refresh();
            }
        }

        public Color GradientEnd
        {
            get
            {
                if (UseTheme) return Theme.ButtonBar_GradientEnd; else return _GradientEnd;
            }
            set
            {
                _GradientEnd = value;
                Refresh();
            }
        }

        public Color GradientStart
        {
            get
            {
                if (UseTheme) return Theme.ButtonBar_GradientStart; else return _GradientStart;
            }
            set
            {
                _GradientStart = value;
                Refresh();
            }
        }

        public Color HighlightColor
        {
            get
            {
                if (UseTheme) return Theme.Text_HighlightColor; else return _HighlightColor;
            }
            set
            {
                _HighlightColor = value;
                Refresh();
            }
        }

        /// <summary>
        /// Returns the live list with no setter; adding or removing through it directly bypasses
        /// the First clamp in RemoveItem and any repaint.
        /// </summary>
        public System.Collections.Generic.List<ButtonBarItem> Items
        {
            get
            {
                return _Items;
            }
        }

        public int Offset
        {
            get
            {
                if (UseTheme) return Theme.Text_Offset; else return _Offset;
            }
            set
            {
                _Offset = value;
                Refresh();
            }
        }

        /// <summary>
        /// Horizontal pages along x with arrows at left and right; Vertical pages along y with
        /// arrows at top and bottom.
        /// </summary>
        public enum ButtonBarOrientation
        {
            Horizontal,
            Vertical
        }

        public ButtonBarOrientation Orientation
        {
            get
            {
                return _Orientation;
            }
            set
            {
                _Orientation = value;
                Refresh();
            }
        }

        public Color ShadowColor
        {
            get
            {
                if (UseTheme) return Theme.Text_ShadowColor; else return _ShadowColor;
            }
            set
            {
                _ShadowColor = value;
                Refresh();
            }
        }

        /// <summary>
        /// Not themed, so the pressed caption colour is the same with or without UseTheme.
        /// </summary>
        public Color TextColorPressed
        {
            get
            {
                return _TextColorPressed;
            }
            set
            {
                _TextColorPressed = value;
                Refresh();
            }
        }

        public TextStyle TextStyle
        {
            get
            {
                if (UseTheme) return Theme.Text_TextStyle; else return _TextStyle;
            }
            set
            {
                _TextStyle = value;
                Refresh();
            }
        }

        /// <summary>
        /// Index of the item in the first visible slot; moved by the arrows in OnMouseUp, reset by
        /// Clear and clamped by RemoveItem.
        /// </summary>
        private int First;
        /// <summary>
        /// Set in OnMouseDown only when the arrow can move, then read and cleared in OnMouseUp.
        /// </summary>
        private bool Arrow1Down;
        private bool Arrow2Down;
        /// <summary>
        /// True from a press until its release and blocks any second press meanwhile.
        /// </summary>
        private bool IsDown;
        /// <summary>
        /// Item pressed in OnMouseDown, kept for OnClick.
        /// </summary>
        private ButtonBarItem clicked;

        /// <summary>
        /// Stays 0 until set, so without a theme the border and dividers use no width.
        /// </summary>
        private int _BorderWidth;
        private ButtonBarOrientation _Orientation;
        private TextStyle _TextStyle;
    }
}
