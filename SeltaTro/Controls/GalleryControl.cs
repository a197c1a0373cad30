/*
 * Shows a collection of GalleryItem objects as a paged grid of Rows × Columns cells, with left and
 * right arrow buttons and a "Page n of m" label when the items fill more than one page. OnPaint
 * draws into an off-screen bitmap and, while doing so, recomputes the bottom, left, right and
 * center rectangles. The mouse handlers and GetItemAtCoordinates hit-test against those stored
 * rectangles, so clicks map correctly only after a paint has laid them out. Pressing an arrow
 * changes SelectedPage at once and starts timer1, which keeps stepping pages while the button is
 * held. Pressing an item either toggles it in SelectedItems (MultiSelect) or marks it down so that
 * OnMouseUp can raise SelectedIndexChanged and ItemClicked and then release it. Most appearance
 * properties return Theme values instead of their own fields while UseTheme is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;


namespace SeltaTro.Controls
{
    public class GalleryControl : ThemedControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Width in pixels of each arrow column; left_rectangle and right_rectangle take it as
        /// their width in OnPaint, so it also sets the size of the arrow hit areas.
        /// </summary>
        private const int ArrowSize = 64;
        /// <summary>
        /// Guards OnMouseUp so its body does not run again while an earlier call is still inside
        /// it, for example if an event handler it raises causes another mouse-up; a finally block
        /// resets it.
        /// </summary>
        private bool canclick = true;

        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Layout rectangles written by OnPaint on every paint and read by the mouse handlers;
        /// until the first paint they are all empty.
        /// </summary>
        private Rectangle bottom_rectangle = new Rectangle();
        private Rectangle center_rectangle = new Rectangle();
        private Rectangle left_rectangle = new Rectangle();
        private Rectangle right_rectangle = new Rectangle();
        private SizeF lblSize;
        private int button_height;
        /// <summary>
        /// Set while the left or right arrow is held; OnPaint draws that arrow in
        /// ArrowColorPressed, and timer1_Tick keeps stepping pages in that direction.
        /// </summary>
        private bool leftDown, rightDown;
        /// <summary>
        /// Earliest time at which the held arrow takes its next automatic step: first 1.5 seconds
        /// after the press, then every 250 ms.
        /// </summary>
        private DateTime StepTime;

        private List<GalleryItem> _Items = new List<GalleryItem>();
        /// <summary>
        /// Receives items only through MultiSelect presses and the SelectItem methods;
        /// single-select presses use IsDown instead.
        /// </summary>
        private List<GalleryItem> _SelectedItems = new List<GalleryItem>();

        private Color _ArrowColor = Color.Black;
        private Color _ArrowColorDisabled = Color.DarkGray;
        private Color _ArrowColorPressed = Color.Green;
        private Color _BorderColor = Color.Black;

        private int _BorderWidth;
        private Color _ButtonBorderColor = Color.Transparent;
        private int _ButtonBorderWidth = 1;
        private Color _ButtonColor = Color.Transparent;
        private Color _ButtonColorPressed = Color.White;
        /// <summary>
        /// Columns and Rows default to a 3 × 2 grid, which gives six items per page.
        /// </summary>
        private int _Columns = 3;
        private Color _GradientEnd = Color.DarkBlue;
        private Color _GradientStart = Color.RoyalBlue;
        private ImageList _Images;
        private Color _HighlightColor = Color.White;
        private bool _MultiSelect = false;
        private int _Rows = 2;
        private int _SelectedPage;
        private Color _ShadowColor;
        private int _ShadowDepth;
        /// <summary>
        /// Inset in pixels between a cell edge and its button; caption wrapping and arrow geometry
        /// also use it.
        /// </summary>
        private int _Spacing = 4;
        private Color _TextColor = Color.Black;
        private Color _TextColorPressed = Color.Black;
        private TextStyle _TextStyle;

        public GalleryControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the paging timer and wires its Tick handler; a Windows Forms timer starts
        /// disabled, so nothing ticks until OnMouseDown enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.timer1 = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Steps one page back, wrapping from the first page to the last: with pageCount 3, page 0
        /// becomes 2. Each assignment goes through SelectedPage, so PageChanged fires; the caller
        /// repaints.
        /// </summary>
        protected void PreviousPage()
        {
            if (SelectedPage > 0) 
                SelectedPage -= 1;
            else
                SelectedPage = pageCount - 1;
        }
        /// <summary>
        /// Steps one page forward, wrapping from the last page back to 0; with a single page it
        /// stays on 0.
        /// </summary>
        protected void NextPage()
        {
            if (SelectedPage < pageCount - 1) 
                SelectedPage += 1;
            else
                SelectedPage = 0;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Presses above or below the grid band, including on the page label, are ignored.
            if ((e.Y < center_rectangle.Y) || (e.Y > (center_rectangle.Y + center_rectangle.Height))) return;
            // The left arrow area reacts only when there is more than one page, which is also the
            // only case in which OnPaint draws the arrows and narrows the grid between them.
            if ((pageCount > 1) && (e.X <= left_rectangle.X + left_rectangle.Width))
            {
                leftDown = true;
                // The press steps one page immediately; auto-repeat from timer1 waits 1.5 seconds
                // before continuing.
                StepTime = DateTime.Now.AddSeconds(1.5);
                timer1.Enabled = true;
                PreviousPage();
            }

            if ((pageCount > 0) && (e.X >= right_rectangle.X))
            {
                rightDown = true;
                StepTime = DateTime.Now.AddSeconds(1.5);
                timer1.Enabled = true;
                NextPage();
            }

            // The same press is also tested against the grid, using the page that is selected
            // after any arrow step above.
            GalleryItem item = GetItemAtCoordinates(e.X, e.Y);
            if (item != null)
            {
                // With MultiSelect, each press toggles the item: it is either added to
                // SelectedItems and shown pressed, or removed and shown normal. No click events
                // are raised for these toggles.
                if (MultiSelect == true)
                {
                    if (SelectedItems.IndexOf(item) == -1)
                    {
                        SelectedItems.Add(item);
                        item.IsDown = true;
                    }
                    else
                    {
                        SelectedItems.Remove(item);
                        item.IsDown = false;
                    }
                }
                else
                    item.IsDown = true;
            }
            // Repaints at once so the pressed arrow or item shows before the button is released.
            Refresh();
        }

        /// <summary>
        /// Maps a point to the item in that cell of the selected page, or returns null when the
        /// point is outside the grid. Cells are numbered row by row. Example: a grid at X 66, Y 2,
        /// sized 268 × 273 with 3 columns and 2 rows, has cells of 89 × 136; the point (250, 200)
        /// gives col 2 and row 1, and on page 1 with six items per page the index is 6 + 3 + 2 =
        /// 11.
        /// </summary>
        private GalleryItem GetItemAtCoordinates(int x, int y)
        {
            if ((x < center_rectangle.X) || (x > center_rectangle.X + center_rectangle.Width) ||
                (y < center_rectangle.Y) || (y > center_rectangle.Y + center_rectangle.Height)) return null;
            int col = (x - center_rectangle.X) / columnWidth;
            int row = (y - center_rectangle.Y) / rowHeight;
            int i = (itemsPerPage * SelectedPage) + (Columns * row) + col;
            // An index past the end of Items, as on a partly filled last page, returns null.
            if ((i >= 0) && (i < Items.Count)) return Items[i];
            return null;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (canclick == true)
            {
                canclick = false;
                try {
                    Rectangle rr = new Rectangle(ClientRectangle.X+BorderWidth+4, (ClientRectangle.Height / 2) - (ArrowSize / 4), ArrowSize / 2, ArrowSize / 2);

                    // Releasing the mouse anywhere stops auto-repeat and clears the held-arrow
                    // state, whichever arrow was pressed.
                    if (leftDown == true)
                    {
                        timer1.Enabled = false;
                        leftDown = false;
                    }

                    rr.X = ClientRectangle.Width - BorderWidth - (ArrowSize / 2 + 4);
                    if (rightDown == true)
                    {
                        timer1.Enabled = false;
                        rightDown = false;
                    }

                    // In single-select mode, every item with IsDown set is reported:
                    // SelectedIndexChanged gets its index in Items, ItemClicked gets the item, and
                    // the item is then released. In MultiSelect mode items stay down and nothing
                    // is raised here.
                    for (var i = 0; i < Items.Count; i++)
                    {
                        GalleryItem item = Items[i];
                        if (item.IsDown == true)
                        {
                            if (!MultiSelect)
                            {
                                if (SelectedIndexChanged != null)
                                    SelectedIndexChanged(this, i);
                                if (ItemClicked != null)
                                    ItemClicked(this, item);
                                item.IsDown = false;
                            }
                        }
                    }

                    Refresh();
                }
                finally {
                    canclick = true;
                }
            }
        }

        // Background is painted in OnPaint to avoid flicker
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// The Rows and Columns setters reject values below 1, so these divisors are never zero.
        /// </summary>
        protected int itemsPerPage { get { return Rows * Columns; } }
        /// <summary>
        /// Number of pages, rounded up: 7 items with 6 per page give 2 pages, and no items give 0.
        /// </summary>
        protected int pageCount { get { return (int)Math.Ceiling((double)Items.Count / (double)itemsPerPage); } }
        /// <summary>
        /// Cell size comes from the grid rectangle of the last paint using integer division;
        /// leftover pixels stay unused at the right and bottom.
        /// </summary>
        protected int rowHeight { get { return center_rectangle.Height / Rows; } }
        protected int columnWidth { get { return center_rectangle.Width / Columns; } }

        /// <summary>
        /// Draws the cells of the selected page row by row, starting at that page's first index,
        /// and stops drawing once Items runs out, so the last page may be partly empty.
        /// </summary>
        private void DrawItems(Graphics g)
        {
            int i = (itemsPerPage * SelectedPage);
            int w = center_rectangle.Width / Columns;
            int h = center_rectangle.Height / Rows;
            Rectangle r = new Rectangle(0, 0, w, h);

            Font text_font;

            // A themed font is created here and disposed at the end; the control's own Font is
            // only borrowed and must not be disposed, which the final check enforces.
            if (UseTheme)
                text_font = new Font(Theme.Gallery_FontName, (float)Theme.Gallery_FontSize, FontStyle.Bold);
            else
                text_font = this.Font;

            for (var yy = 0; yy < Rows; yy++)
            {
                for (var xx = 0; xx < Columns; xx++)
                {
                    if (i < Items.Count)
                    {
                        GalleryItem item = Items[i++];
                        // A spacer still takes up its cell and its index, but nothing is drawn
                        // there.
                        if (!item.IsSpacer)
                        {
                            r.X = xx * w + center_rectangle.X;
                            r.Y = yy * h + center_rectangle.Y;
                            DrawItem(g, item, r, text_font);
                        }
                    }
                }
            }
            if (text_font != this.Font)
                text_font.Dispose();
        }
        /// <summary>
        /// Paints everything into a bitmap and copies it to the screen in one call, which together
        /// with the empty OnPaintBackground avoids flicker. It also recomputes every layout
        /// rectangle the mouse handlers use, so changing the arithmetic here changes hit-testing
        /// too.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Bitmap b = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            Font text_font;

            if (UseTheme)
                text_font = new Font(Theme.Gallery_FontName, (float)Theme.Gallery_FontSize, FontStyle.Bold);
            else
            {
                // A copy of the control font is made so that the finally block can dispose
                // text_font in both branches without disposing the control's own Font.
                text_font = new Font(this.Font.Name, this.Font.Size, this.Font.Style);
            }
            try
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.GradientFill(ClientRectangle, GradientStart, GradientEnd, GraphicsExtension.FillDirection.TopToBottom);

                    string text = string.Format("Page {0} of {1}", SelectedPage + 1, pageCount);
                    // The label is measured with the control Font, though it is drawn with
                    // text_font; this measurement sets the height of the bottom band.
                    lblSize = g.MeasureString(text, Font);
                    bottom_rectangle.X = BorderWidth;
                    // Example: a 400 × 300 client, border 2 and label height 15 give a bottom band
                    // at Y 276 that is 23 high, arrow columns 273 high, the right arrow at X 334
                    // and, with several pages, a grid from X 66 that is 268 wide.
                    bottom_rectangle.Y = ClientRectangle.Height - (int)lblSize.Height - 9;
                    bottom_rectangle.Height = (int)lblSize.Height + 8;
                    bottom_rectangle.Width = ClientRectangle.Width - (BorderWidth * 2);

                    left_rectangle.X = BorderWidth;
                    left_rectangle.Y = BorderWidth;
                    left_rectangle.Width = ArrowSize;
                    left_rectangle.Height = ClientRectangle.Height - (BorderWidth * 2) - bottom_rectangle.Height;

                    right_rectangle.X = ClientRectangle.Width - ArrowSize - BorderWidth;
                    right_rectangle.Y = left_rectangle.Y;
                    right_rectangle.Width = left_rectangle.Width;
                    right_rectangle.Height = left_rectangle.Height;

                    // The arrows and the page label appear only when there is more than one page.
                    if (pageCount > 1)
                    {
                        center_rectangle.X = BorderWidth + ArrowSize;
                        center_rectangle.Y = BorderWidth;
                        center_rectangle.Width = right_rectangle.X - center_rectangle.X;
                        center_rectangle.Height = right_rectangle.Height;

                        if (leftDown == true) 
                            DrawArrow(g, left_rectangle, 0, ArrowColorPressed);
                        else
                            DrawArrow(g, left_rectangle, 0, ArrowColor);
                        if (rightDown == true) 
                            DrawArrow(g, right_rectangle, 1, ArrowColorPressed);
                        else
                            DrawArrow(g, right_rectangle, 1, ArrowColor);

                        using (Brush brush = new SolidBrush(ForeColor))
                        {
                            g.Draw3DText(text, text_font, brush, bottom_rectangle, SeltaTro.TextAlignment.BottomCenter, TextStyle, ShadowDepth, HighlightColor, ShadowColor, 0);
                        }

                    }
                    else
                    {
                        // With one page or none, the grid fills the whole area inside the border,
                        // including the band where the label would otherwise be.
                        center_rectangle.X = BorderWidth;
                        center_rectangle.Y = BorderWidth;
                        center_rectangle.Width = ClientRectangle.Width - (BorderWidth * 2);
                        center_rectangle.Height = ClientRectangle.Height - (BorderWidth * 2);

                    }
                    // Items are drawn after the arrows and label and before the border, so the
                    // border is painted over everything else.
                    if (Items.Count > 0)
                        DrawItems(g);

                    g.Draw3DBorder(ClientRectangle, BorderWidth, BorderColor);

                }
                pe.Graphics.DrawImage(b, 0, 0);
            }
            finally
            {
                b.Dispose();
                text_font.Dispose();
            }
        }

        /// <summary>
        /// Splits a caption into display lines. It breaks first at explicit '\n' characters, then
        /// word-wraps at spaces any line wider than the cell minus twice Spacing and 4 pixels.
        /// Example: with a 100-pixel cell and Spacing 4, the limit is 88 pixels. A single word
        /// wider than the limit stays whole on its own line.
        /// </summary>
        private List<string> FormatCaption(Graphics g, string Caption, Rectangle rect, Font text_font)
        {
            var items = new List<string>();
            int max_width = rect.Width - (Spacing * 2) - 4;
            string[] s = Caption.Split('\n');

            foreach (string S in s)
            {
                int w = (int)g.MeasureString(S, text_font).Width;
                if (w > max_width)
                {
                    // Carriage returns left over from CR-LF line endings become spaces so they do
                    // not stick to words.
                    string[] s2 = S.Replace('\r', ' ').Split(' ');
                    string line = string.Empty;
                    foreach (string s3 in s2)
                    {
                        if (string.IsNullOrEmpty(line))
                            line = s3;
                        else
                        {
                            w = (int)g.MeasureString(line + s3, text_font).Width;
                            if (w > max_width)
                            {
                                items.Add(line.Trim());
                                line = s3;
                            }
                            else
                            {
                                line += " " + s3;
                            }
                        }
                    }
                    // The last partial line is added after the loop; unlike the earlier lines, it
                    // is not trimmed.
                    if (!string.IsNullOrEmpty(line))
                        items.Add(line);
                }
                else
                {
                    items.Add(S.Trim());
                }
            }

            return items;
        }

        /// <summary>
        /// Draws the wrapped caption centred horizontally and either centred vertically or near the
        /// bottom of rect. It returns the height of the caption measured as a single string, or 0
        /// when the caption is null or empty; DrawItem uses that height to size the image.
        /// </summary>
        private int DrawCaption(Graphics g, string Caption, Rectangle rect, Font text_font, Color text_color, SeltaTro.TextAlignment position)
        {
            if (string.IsNullOrEmpty(Caption)) return 0;

            using (SolidBrush brush = new SolidBrush(text_color))
            {
                // h counts the explicit '\n' lines only; lines added by word wrapping are not
                // included in it or in the vertical placement.
                int h = (int)g.MeasureString(Caption, text_font).Height;

                string[] lines = FormatCaption(g, Caption, rect, text_font).ToArray();

                // Every placement starts 2 × Spacing above rect. Center then adds half the free
                // height, and any other position leaves h + ButtonBorderWidth + 2 pixels above the
                // bottom edge.
                rect.Y -= (Spacing * 2);
                if (position == SeltaTro.TextAlignment.Center)
                    rect.Y += (rect.Height / 2) - (h / 2);
                else
                    rect.Y += rect.Height - (h + ButtonBorderWidth + 2);

                foreach (string line in lines)
                {
                    g.Draw3DText(line, text_font, brush, rect, SeltaTro.TextAlignment.TopCenter, TextStyle, ShadowDepth, HighlightColor, ShadowColor, 0);
                    // Each line is drawn top-centred, and the next line starts one measured line
                    // height lower.
                    rect.Y += (int)g.MeasureString(line, text_font).Height;
                }
                return h;
            }
        }

        /// <summary>
        /// Draws one cell: first a rounded button background (always when pressed, otherwise only
        /// if ButtonColor is not Transparent), then either a centred caption alone or an image
        /// above a bottom caption. DrawItems passes the full cell, and this method insets it by
        /// Spacing; subclasses can override it.
        /// </summary>
        protected virtual void DrawItem(Graphics g, GalleryItem item, Rectangle rect, Font text_font)
        {
            Pen pen=null;
            Color textColor;
            Bitmap bmp=null;
            Rectangle rect2 = new Rectangle(rect.X + Spacing, rect.Y + Spacing, rect.Width - (Spacing * 2), rect.Height - (Spacing * 2));
            try
            {
                if (item.IsDown)
                {
                    textColor = TextColorPressed;
                    // When ButtonBorderColor is set, the outline uses the control's BorderColor;
                    // when it is Transparent, the outline takes the fill colour.
                    if (ButtonBorderColor == Color.Transparent)
                        pen = new Pen(ButtonColorPressed);
                    else
                        pen = new Pen(BorderColor);
                    g.FillRoundedRectangle(pen, ButtonColorPressed, rect2, new Size(16, 16));
                }
                else
                {
                    textColor = TextColor;
                    if (ButtonColor != Color.Transparent)
                    {
                        if (ButtonBorderColor == Color.Transparent)
                            pen = new Pen(ButtonColor);
                        else
                            pen = new Pen(BorderColor);
                        g.FillRoundedRectangle(pen, ButtonColor, rect2, new Size(16, 16));
                    }
                }

                // An item's own Image takes precedence and is copied into a new Bitmap before
                // drawing. Otherwise ImageIndex is used, but only if Images is set and the index
                // is in range.
                if (item.Image == null)
                {
                    if ((Images != null) && (item.ImageIndex >= 0) && (item.ImageIndex < Images.Images.Count))
                        bmp = (Bitmap)(Images.Images[item.ImageIndex]);
                }
                else
                    bmp = new Bitmap(item.Image);

                if (bmp == null)
                {
                    DrawCaption(g, item.Caption, rect2, text_font, textColor, SeltaTro.TextAlignment.Center);
                }
                else
                {
                    // The caption is drawn first only to learn its height; it is drawn again after
                    // the image so that the text ends up on top.
                    int TextHeight = DrawCaption(g, item.Caption, rect2, text_font, textColor, SeltaTro.TextAlignment.BottomCenter);
                    Rectangle r;
                    r=new Rectangle();
                    r.X = rect2.X + ((rect2.Width / 2) - (bmp.Width / 2));
                    // Example: rect2 at Y 10 and 100 high, a caption height of 20 and a 48 × 48
                    // image give r.Y = 10 + 40 − 14 = 36 and a drawn height of 28, centred
                    // horizontally at the image's own width.
                    r.Y = rect2.Y + ((rect2.Height - TextHeight) / 2) - ((bmp.Height - TextHeight) / 2);
                    r.Width = bmp.Width;
                    r.Height = bmp.Height - TextHeight;
                    g.DrawImageWithTransparency(bmp, r);
                    DrawCaption(g, item.Caption, rect2, text_font, textColor, SeltaTro.TextAlignment.BottomCenter);
                    bmp.Dispose();
                }
            }
            finally
            {
                if (pen != null)
                    pen.Dispose();
            }
        }

        /// <summary>
        /// Draws an arrow button: a rounded background inset by Spacing and outlined in
        /// BorderColor, then a filled triangle pointing left when direction is 0 and right
        /// otherwise, edged in DimGray and White for a bevelled look.
        /// </summary>
        private void DrawArrow(Graphics g, Rectangle rect, int direction, Color color)
        {
            using(Pen p = new Pen(BorderColor))
            {
                g.FillRoundedRectangle(p, ButtonColor, new Rectangle(rect.X + Spacing, rect.Y + Spacing, rect.Width - (Spacing * 2), rect.Height - (Spacing * 2)), new Size(16, 16));

                Point[] points = new Point[4];
                // The fourth point repeats the first, so the polygon and the edge lines close at
                // the tip.
                if (direction == 0)
                {
                    points[0] = new Point(rect.X + Spacing + 4, rect.Y + (rect.Height / 2));
                    points[1] = new Point(rect.X + rect.Width - Spacing - 4, rect.Y + Spacing + 4);
                    points[2] = new Point(rect.X + rect.Width - Spacing - 4, rect.Y + rect.Height - Spacing - 4);
                    points[3] = new Point(rect.X + Spacing + 4, rect.Y + (rect.Height / 2));
                }
                else
                {
                    points[0] = new Point(rect.X + rect.Width - Spacing - 4, rect.Y + (rect.Height / 2));
                    points[1] = new Point(rect.X + Spacing + 4, rect.Y + Spacing + 4);
                    points[2] = new Point(rect.X + Spacing + 4, rect.Y + rect.Height - Spacing - 4);
                    points[3] = new Point(rect.X + rect.Width - Spacing - 4, rect.Y + (rect.Height / 2));
                }

                using (SolidBrush b = new SolidBrush(color))
                    g.FillPolygon(b, points);

                using (Pen pen = new Pen(Color.DimGray))
                    g.DrawLine(pen, points[1], points[2]);
                using (Pen pen = new Pen(Color.White))
                {
                    g.DrawLine(pen, points[2], points[3]);
                    g.DrawLine(pen, points[0], points[1]);
                }

            }
        }
        /// <summary>
        /// Runs while an arrow is held: once StepTime has passed, it steps one page, repaints and
        /// schedules the next step 250 ms later. Exceptions are caught and ignored, so a failure in
        /// a PageChanged handler or in painting during auto-repeat is dropped silently.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try {
                if (leftDown == true) {    
                    if (DateTime.Now > StepTime)
                    {
                        StepTime = DateTime.Now.AddMilliseconds(250);
                        PreviousPage();
                        Refresh();
                    }
                }

                if (rightDown == true) {
                    if (DateTime.Now > StepTime)
                    {
                        StepTime = DateTime.Now.AddMilliseconds(250);
                        NextPage();
                        Refresh();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends an item whose picture comes from Images at imageIndex. The control is not
        /// repainted, so callers should refresh once they are done adding.
        /// </summary>
        public GalleryItem AddItem(string caption, int imageIndex, object Value)
        {
            GalleryItem item = new GalleryItem();
            item.Caption = caption;
            item.ImageIndex = imageIndex;
            item.Value = Value;
            Items.Add(item);
            return item;
        }
        /// <summary>
        /// Appends an item with its own Image, which DrawItem copies on each paint.
        /// </summary>
        public GalleryItem AddItem(string caption, Image image, object Value)
        {
            GalleryItem item = new GalleryItem();
            item.Caption = caption;
            item.Image = image;
            item.Value = Value;
            Items.Add(item);
            return item;
        }

        public void AddItems(List<string> items)
        {
            AddItems(items.ToArray());
        }

        /// <summary>
        /// Each string becomes both the caption and the Value of a new item with no image.
        /// </summary>
        public void AddItems(string[] items)
        {
            foreach (string item in items)
                AddItem(item, null, item);
        }
        public void AddItems<T>(List<T> items, string CaptionMember)
        {
            AddItems<T>(items, CaptionMember, string.Empty);
        }
        /// <summary>
        /// Passing string.Empty as ValueMember makes each source object its own Value.
        /// </summary>
        public void AddItems<T>(List<T> items, string CaptionMember, string ImageMember)
        {
            AddItems<T>(items, CaptionMember, string.Empty, ImageMember);
        }

        /// <summary>
        /// Builds one item per element by reading the named properties through GetProperty, which
        /// throws if an element is null or lacks a property. The caption is the property value's
        /// ToString(), so a null caption value throws. An int image value becomes ImageIndex, and
        /// any other value is cast to Image, so a value of another type throws
        /// InvalidCastException.
        /// </summary>
        public void AddItems<T>(List<T> items, string CaptionMember, string ValueMember, string ImageMember)
        {
            GalleryItem item;
            object o;

            foreach (T it in items)
            {
                item = new GalleryItem();

                if (!string.IsNullOrEmpty(CaptionMember))
                    item.Caption = GetProperty(it, CaptionMember).ToString();
                if (!string.IsNullOrEmpty(ImageMember))
                {
                    o = GetProperty(it, ImageMember);
                    if ((o is int) || (o is Int32))
                        item.ImageIndex = (int)o;
                    else
                        item.Image = (Image)o;
                }
                // Without ValueMember, the element itself is stored as Value, so
                // SelectItem(object) can later find it by Equals.
                if (!string.IsNullOrEmpty(ValueMember))
                    item.Value = GetProperty(it, ValueMember);
                else
                    item.Value = it;
                Items.Add(item);
            }
        }

        public void AddItems(object[] items, string CaptionMember, string ImageMember)
        {
            AddItems(items, CaptionMember, string.Empty, ImageMember);
        }

        /// <summary>
        /// Works like the generic overload, except that the caption property must hold a string,
        /// because it is cast rather than converted, and Value is left unset when ValueMember is
        /// empty.
        /// </summary>
        public void AddItems(object[] items, string CaptionMember, string ValueMember, string ImageMember)
        {
            GalleryItem item;
            object o;
            object image;
            for (int i = 0; i < items.Length; i++)
            {
                o = items[i];
                item = new GalleryItem();
                if (!string.IsNullOrEmpty(CaptionMember))
                    item.Caption = (string)GetProperty(o, CaptionMember);
                if (!string.IsNullOrEmpty(ImageMember))
                {
                    image = GetProperty(o, ImageMember);
                    if ((image is int) || (image is Int32))
                        item.ImageIndex = (int)image;
                    else
                        item.Image = (Image)image;
                }
                if (!string.IsNullOrEmpty(ValueMember))
                    item.Value = GetProperty(o, ValueMember);
                Items.Add(item);
            }
        }

        /// <summary>
        /// Reads a property by name from the element's runtime type using reflection. A null
        /// element, an empty name or an unknown name raises a plain Exception with a message.
        /// Subclasses can override this to read captions, images and values another way.
        /// </summary>
        protected virtual object GetProperty(object item, string Name)
        {
            if (item == null) throw new Exception("Null item");
            if (string.IsNullOrEmpty(Name)) throw new Exception("Missing property name");
            PropertyInfo p = item.GetType().GetProperty(Name);
            if (p == null) throw new Exception(string.Format("Property {0} not found", Name));
            return p.GetValue(item, null);
        }
        /// <summary>
        /// Empties both lists and returns to page 0, which raises PageChanged; it does not repaint.
        /// </summary>
        public void ClearAll()
        {
            Items.Clear();
            SelectedItems.Clear();
            SelectedPage = 0;
        }

        /// <summary>
        /// Marks an item as selected by reference and adds it to SelectedItems only once; it
        /// neither checks that the item is in Items nor repaints.
        /// </summary>
        public void SelectItem(GalleryItem Value)
        {
            var item = SelectedItems.Where(item1 => item1 == Value).FirstOrDefault();
            if (item == null)
            {
                SelectedItems.Add(Value);
                Value.IsDown = true;
            }
        }
        public void SelectItem(object Value)
        {
            // Values are compared with Equals, so equal boxed numbers and strings match. Every
            // matching item is selected.
            var items = Items.Where(item => object.Equals(item.Value, Value)).ToList();
            // Items already in SelectedItems are skipped, so repeating the call adds no
            // duplicates.
            foreach (GalleryItem item in items)
            {
                GalleryItem item2 = SelectedItems.Where(item1 => item1 == item).FirstOrDefault();
                if (item2 == null)
                {
                    SelectedItems.Add(item);
                    item.IsDown = true;
                }
            }
        }
        /// <summary>
        /// Returns the live list; adding or removing through it does not repaint, and the page
        /// layout is recomputed only on the next paint.
        /// </summary>
        public List<GalleryItem> Items
        {
            get
            {
                return _Items;
            }
        }
        public List<GalleryItem> SelectedItems
        {
            get
            {
                return _SelectedItems;
            }
        }
        /// <summary>
        /// Signatures for SelectedIndexChanged (which receives an index into Items), ItemClicked
        /// and PageChanged.
        /// </summary>
        public delegate void IndexChangedHandler(object sender, int index);
        public delegate void ItemClickedHandler(object sender, GalleryItem item);
        public delegate void PageChangeHandler(object sender);

        /// <summary>
        /// Theme-backed properties like this one return the Theme value while UseTheme is set. The
        /// setter still stores its own value and repaints, and that value takes effect once
        /// UseTheme is cleared.
        /// </summary>
        public Color ArrowColor
        {
            get
            {
                if (UseTheme)
                    return Theme.ArrowColor;
                else
                    return _ArrowColor;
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

        public Color ButtonBorderColor
        {
            get
            {
                if (UseTheme)
                    return Theme.Gallery_ButtonBorderColor;
                else
                    return _ButtonBorderColor;
            }
            set
            {
                _ButtonBorderColor = value;
                Refresh();
            }
        }

        /// <summary>
        /// Not theme-backed; DrawCaption uses it to keep bottom captions clear of the button edge.
        /// </summary>
        public int ButtonBorderWidth
        {
            get
            {
                return _ButtonBorderWidth;
            }
            set
            {
                _ButtonBorderWidth = value;
                Refresh();
            }
        }

        public Color ButtonColor
        {
            get
            {
                if (UseTheme)
                    return Theme.Gallery_ButtonColor;
                else
                    return _ButtonColor;
            }
            set
            {
                _ButtonColor = value;
                Refresh();
            }
        }

        public Color ButtonColorPressed
        {
            get
            {
                if (UseTheme)
                    return Theme.Gallery_ButtonPressed;
                else
                    return _ButtonColorPressed;
            }
            set
            {
                _ButtonColorPressed = value;
                Refresh();
            }
        }

        /// <summary>
        /// Values below 1 are ignored without error, which keeps pageCount and columnWidth from
        /// dividing by zero.
        /// </summary>
        public int Columns
        {
            get
            {
                return _Columns;
            }
            set
            {
                if (value > 0)
                {
                    _Columns = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Hides the base ForeColor so that the themed colour can be returned; OnPaint uses it for
        /// the page label. Code that goes through a Control reference reaches the base property and
        /// never sees the theme value.
        /// </summary>
        public new Color ForeColor
        {
            get
            {
                if (UseTheme)
                    return Theme.Gallery_ForeColor;
                else
                    return base.ForeColor;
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
                if (UseTheme)
                    return Theme.Gallery_GradientEnd;
                else
                    return _GradientEnd;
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
                if (UseTheme)
                    return Theme.Gallery_GradientStart;
                else
                    return _GradientStart;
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

        /// <summary>
        /// Unlike the other setters, this one does not repaint.
        /// </summary>
        public ImageList Images
        {
            get
            {
                return _Images;
            }
            set
            {
                _Images = value;
            }
        }

        /// <summary>
        /// Switching modes does not clear SelectedItems or any item's pressed state.
        /// </summary>
        public bool MultiSelect
        {
            get
            {
                return _MultiSelect;
            }
            set
            {
                _MultiSelect = value;
                Refresh();
            }
        }

        public int Rows
        {
            get
            {
                return _Rows;
            }
            set
            {
                if (value > 0)
                {
                    _Rows = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Not range-checked and not repainted; every assignment, even of the same value, raises
        /// PageChanged. PreviousPage, NextPage and ClearAll all go through this setter.
        /// </summary>
        public int SelectedPage
        {
            get
            {
                return _SelectedPage;
            }
            set
            {
                _SelectedPage = value;
                if (PageChanged != null)
                    PageChanged(this);
            }
        }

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

        public int ShadowDepth
        {
            get
            {
                if (UseTheme)
                    return Theme.Text_Offset;
                else
                    return _ShadowDepth;
            }
            set
            {
                _ShadowDepth = value;
                Refresh();
            }
        }

        public int Spacing
        {
            get
            {
                return _Spacing;
            }
            set
            {
                _Spacing = value;
                Refresh();
            }
        }

        /// <summary>
        /// Not theme-backed, unlike TextColorPressed.
        /// </summary>
        public Color TextColor
        {
            get
            {
                return _TextColor;
            }
            set
            {
                _TextColor = value;
                Refresh();
            }
        }

        public Color TextColorPressed
        {
            get
            {
                if (UseTheme)
                    return Theme.Gallery_TextColorPressed;
                else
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
        /// <summary>
        /// ItemClicked and SelectedIndexChanged are raised only from OnMouseUp in single-select
        /// mode; PageChanged is raised by the SelectedPage setter.
        /// </summary>
        public event ItemClickedHandler ItemClicked;
        public event PageChangeHandler PageChanged;
        public event IndexChangedHandler SelectedIndexChanged;
    }
}
