/*
 * Shows a modal, borderless, always-on-top message box with a header caption, a wrapped message
 * and a bar of buttons, and returns the button the user picked. The static ShowMessage overloads
 * reuse one shared instance: they reset its caption, message, timer and items, pick a default item
 * by index, call ShowDialog and return SelectedItem. When the dialog is shown, InitializeDialog
 * passes Items to the button bar, sizes the form from the measured message with GetTextSize and
 * centers it. A positive Timer starts a per-second countdown on the default button that ends the
 * dialog at zero, while a click, Enter or Escape can choose a button earlier.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using SeltaTro.Controls;

using SeltaTro.Utility;
using SeltaTro.Themes;

#endregion

namespace SeltaTro.Forms
{
    public class MessageDialog : BaseDialog
    {
        #region Events
        /// <summary>
        /// Backing delegate for OnDialogComplete; it is raised from the Closing handler with the
        /// dialog that is closing.
        /// </summary>
        private static event MessageDialogEventHandler _OnDialogComplete;
        /// <summary>
        /// Static, so one subscription receives every dialog; Synchronized on static accessors
        /// locks on the type and serializes concurrent add and remove calls.
        /// </summary>
        public static event MessageDialogEventHandler OnDialogComplete
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _OnDialogComplete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _OnDialogComplete -= value;
            }
        }

        /// <summary>
        /// Raised from ShowDialog just before the modal loop starts.
        /// </summary>
        private static event MessageDialogEventHandler _OnDialogShown;
        public static event MessageDialogEventHandler OnDialogShown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _OnDialogShown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _OnDialogShown -= value;
            }
        }

        #endregion
        #region Declarations

        public delegate void MessageDialogEventHandler(MessageDialog dialog);

        /// <summary>
        /// The single shared instance used by every static ShowMessage overload and by FontSize and
        /// MessageFont; state left from one call stays on it until the next call resets it.
        /// </summary>
        private static MessageDialog dialog = new MessageDialog();
        #endregion

        #region Static Methods

        /// <summary>
        /// Reads or replaces the shared dialog's message font size while keeping the font name and
        /// style; 10 is returned only when the shared instance is null.
        /// </summary>
        public static float FontSize
        {
            get
            {
                if (dialog == null)
                {
                    return 10f;
                }
                else
                {
                    return dialog.label3D1.Font.Size;
                }
            }
            set
            {
                if (dialog != null)
                {
                    dialog.label3D1.Font = new Font(dialog.label3D1.Font.Name, value, dialog.label3D1.Font.Style);
                }
            }
        }

        /// <summary>
        /// Gets or sets the shared dialog's message font; GetTextSize measures with this font, so
        /// it changes the dialog size as well as the drawing.
        /// </summary>
        public static Font MessageFont
        {
            get
            {
                if (dialog == null)
                {
                    return null;
                }
                else
                {
                    return dialog.label3D1.Font;
                }
            }
            set
            {
                if (dialog != null)
                {
                    dialog.label3D1.Font = value;
                }
            }
        }
        #endregion

        #region Fields

        private System.ComponentModel.IContainer components = null;

        private Timer timer1;
        private GradientPanel gradientPanel1;
        private Label3D label3D1;
        private ButtonBar buttonBar1;
        private HeaderControl headerControl1;
        private System.Windows.Forms.Timer timer2;

        /// <summary>
        /// Seconds left in the countdown; set from Timer in InitializeDialog and lowered by one on
        /// each timer1 tick.
        /// </summary>
        private int Counter;
        /// <summary>
        /// Original caption of the default item, kept so the countdown suffix can be added and
        /// later removed again.
        /// </summary>
        private string ButtonText;

        /// <summary>
        /// Items the dialog will show; InitializeDialog hands them to buttonBar1 each time the
        /// dialog is shown.
        /// </summary>
        private List<ButtonBarItem> _Items = new List<ButtonBarItem>();
        private bool _UseTheme = true;
        #endregion

        #region Constructors

        /// <summary>
        /// Limits the size GetTextSize may choose to between half and all of the primary screen in
        /// each dimension.
        /// </summary>
        public MessageDialog()
        {
            InitializeComponent();

            // With a 1024 x 768 screen this gives a minimum of 512 x 384 and a maximum of 1024 x
            // 768.
            this.MinHeight = Screen.PrimaryScreen.Bounds.Height / 2;
            this.MinWidth = Screen.PrimaryScreen.Bounds.Width / 2;
            this.MaxHeight = Screen.PrimaryScreen.Bounds.Height;
            this.MaxWidth = Screen.PrimaryScreen.Bounds.Width;
        }
        #endregion
        #region Overrides

        protected override void Dispose(bool disposing)
        {
            Trace.WriteLine("Disposing");
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The base background is painted only when IsDesignMode() returns true; at run time
        /// OnPaint draws over ClientRectangle instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if ( !this.IsDesignMode() )
                return;

            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Fills ClientRectangle with the rounded RoyalBlue to DarkBlue gradient and a black pen;
        /// the pen is disposed after each paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Black))
            {
                e.Graphics.FillRoundedRectangle(
                    pen,
                    Color.RoyalBlue,
                    Color.DarkBlue,
                    this.ClientRectangle,
                    16);
            }
        }
        #endregion

        #region Private Methods

        #region Declarations
        public List<ButtonBarItem> Items
        {
            get
            {
                return this._Items;
            }
        }

        /// <summary>
        /// Caption and Message read and write the header and label controls directly, so their text
        /// stays between shows until it is changed.
        /// </summary>
        public string Caption
        {
            get
            {
                return headerControl1.Text;
            }
            set
            {
                headerControl1.Text = value;
            }
        }

        public int MaxHeight { get; set; }
        public int MaxWidth { get; set; }

        public string Message
        {
            get
            {
                return label3D1.Text;
            }
            set
            {
                label3D1.Text = value;
            }
        }

        public int MinHeight { get; set; }
        public int MinWidth { get; set; }

        /// <summary>
        /// Countdown length in seconds; zero or a negative value shows no countdown, and the static
        /// overloads pass -1 when none is wanted.
        /// </summary>
        public int Timer { get; set; }
        /// <summary>
        /// The button chosen so far: the default before the user acts, the clicked or key-selected
        /// item afterwards, and null if no default was given and nothing was chosen.
        /// </summary>
        public ButtonBarItem SelectedItem { get; set; }

        /// <summary>
        /// Returns false whenever ThemeManager.DisableThemes is set, whatever value was stored.
        /// </summary>
        public bool UseTheme
        {
            get
            {
                if (ThemeManager.DisableThemes)
                    return false;

                return this._UseTheme;
            }
            set
            {
                this._UseTheme = value;
            }
        }
        #endregion

        #region Initialization
        #region Definitions

        /// <summary>
        /// This method was generated by Visual Studio
        /// 
        /// It is part of initializing the component (visual interface element)
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer();
            this.gradientPanel1 = new GradientPanel();
            this.label3D1 = new Label3D();
            this.buttonBar1 = new ButtonBar();
            this.headerControl1 = new HeaderControl();
            this.timer2 = new System.Windows.Forms.Timer();
            this.gradientPanel1.SuspendLayout();
            this.SuspendLayout();
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.BorderColor = System.Drawing.Color.Black;
            this.gradientPanel1.BorderWidth = 1;
            this.gradientPanel1.Controls.Add(this.label3D1);
            this.gradientPanel1.Controls.Add(this.buttonBar1);
            this.gradientPanel1.Controls.Add(this.headerControl1);
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradientPanel1.GradientEnd = System.Drawing.Color.DarkBlue;
            this.gradientPanel1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.ShadowColor = System.Drawing.Color.Empty;
            this.gradientPanel1.ShadowDepth = 0;
            this.gradientPanel1.Size = new System.Drawing.Size(390, 190);
            this.gradientPanel1.TabIndex = 0;
            // 
            // label3D1
            // 
            this.label3D1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.label3D1.BorderColor = System.Drawing.Color.Transparent;
            this.label3D1.BorderWidth = 0;
            this.label3D1.ForeColor = System.Drawing.Color.White;
            this.label3D1.HighlightColor = System.Drawing.Color.White;
            this.label3D1.Location = new System.Drawing.Point(3, 48);
            this.label3D1.Name = "label3D1";
            this.label3D1.Offset = 2;
            this.label3D1.Rotation = 0;
            this.label3D1.ShadowColor = System.Drawing.Color.DarkGray;
            this.label3D1.Size = new System.Drawing.Size(384, 75);
            this.label3D1.TabIndex = 5;
            this.label3D1.Text = "label3D1";
            this.label3D1.TextPosition = SeltaTro.TextAlignment.TopLeft;
            this.label3D1.TextStyle = SeltaTro.TextStyle.Flat;
            this.label3D1.UseTheme = false;
            this.label3D1.KeyUp += new KeyEventHandler(this.MessageDialog_KeyUp);
            this.label3D1.KeyPress += new KeyPressEventHandler(this.MessageDialog_KeyPress);
            // 
            // buttonBar1
            // 
            this.buttonBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBar1.ArrowColor = System.Drawing.Color.Green;
            this.buttonBar1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.buttonBar1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.buttonBar1.BorderColor = System.Drawing.Color.Black;
            this.buttonBar1.BorderWidth = 0;
            this.buttonBar1.ButtonColorPressed = System.Drawing.Color.White;
            this.buttonBar1.ButtonsPerPage = 3;
            this.buttonBar1.ForeColor = System.Drawing.Color.White;
            this.buttonBar1.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.buttonBar1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.buttonBar1.HighlightColor = System.Drawing.Color.White;
            this.buttonBar1.Images = null;
            this.buttonBar1.Location = new System.Drawing.Point(3, 123);
            this.buttonBar1.Name = "buttonBar1";
            this.buttonBar1.Offset = 2;
            this.buttonBar1.Orientation = SeltaTro.Controls.ButtonBar.ButtonBarOrientation.Horizontal;
            this.buttonBar1.ShadowColor = System.Drawing.Color.DimGray;
            this.buttonBar1.Size = new System.Drawing.Size(384, 64);
            this.buttonBar1.TabIndex = 4;
            this.buttonBar1.Text = "buttonBar1";
            this.buttonBar1.TextColorPressed = System.Drawing.Color.Black;
            this.buttonBar1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.buttonBar1.UseTheme = false;
            this.buttonBar1.ButtonClick += new SeltaTro.Controls.ButtonBar.ButtonClickEventHandler(this.buttonBar1_ButtonClick);
            this.buttonBar1.KeyUp += new KeyEventHandler(this.MessageDialog_KeyUp);
            this.buttonBar1.KeyPress += new KeyPressEventHandler(this.MessageDialog_KeyPress);
            // 
            // headerControl1
            // 
            this.headerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.headerControl1.ArrowColor = System.Drawing.Color.Green;
            this.headerControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.headerControl1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.headerControl1.BorderColor = System.Drawing.Color.Black;
            this.headerControl1.BorderWidth = 0;
            this.headerControl1.Font = new System.Drawing.Font("Arial", 20f, FontStyle.Regular);
            this.headerControl1.ForeColor = System.Drawing.Color.White;
            this.headerControl1.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.headerControl1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.headerControl1.HighlightColor = System.Drawing.Color.White;
            this.headerControl1.Icon = null;
            this.headerControl1.Location = new System.Drawing.Point(3, 4);
            this.headerControl1.Name = "headerControl1";
            this.headerControl1.Offset = 2;
            this.headerControl1.Orientation = SeltaTro.Controls.HeaderControl.ButtonBarOrientation.Horizontal;
            this.headerControl1.SelectedItemIndex = 0;
            this.headerControl1.ShadowColor = System.Drawing.Color.DimGray;
            this.headerControl1.ShowCloseButton = false;
            this.headerControl1.Size = new System.Drawing.Size(384, 44);
            this.headerControl1.TabIndex = 3;
            this.headerControl1.Text = "Caption";
            this.headerControl1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.headerControl1.UseTheme = false;
            this.headerControl1.KeyUp += new KeyEventHandler(this.MessageDialog_KeyUp);
            this.headerControl1.KeyPress += new KeyPressEventHandler(this.MessageDialog_KeyPress);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // MessageDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(390, 190);
            this.Controls.Add(this.gradientPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MessageDialog";
            this.TopMost = true;
            this.OnShown += new BaseDialog.OnShownEventHandler(this.MessageDialog_OnShown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MessageDialog_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MessageDialog_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MessageDialog_KeyUp);
            this.gradientPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Runs InitializeDialog on each showing, so the reused instance is rebuilt from its
        /// current properties every time.
        /// </summary>
        private void MessageDialog_OnShown(object sender)
        {
            this.InitializeDialog();
        }

        #endregion

        private void InitializeDialog()
        {
            // Fallback texts keep the dialog from appearing blank when caption or message is null
            // or empty; the static overloads clear Caption after each show, so a later call
            // without a caption gets this text.
            if (string.IsNullOrEmpty(this.Caption))
                this.Caption = "Did you forget something?";

            if (string.IsNullOrEmpty(this.Message))
                this.Message = "OK, now this is just sad...";

            // Ensures there is at least one button to click.
            if (this.Items.Count == 0)
                this.AddItem("OK");

            // The bar is emptied before adding, so items from an earlier show of the shared
            // instance are not repeated.
            this.buttonBar1.Items.Clear();

            #region Adding items

			buttonBar1.AddItems(this.Items);

			#endregion

            // At most three buttons per page; with fewer items the page shrinks to match, e.g. two
            // items give two buttons per page.
            if (this.buttonBar1.Items.Count < 3)
                this.buttonBar1.ButtonsPerPage = this.buttonBar1.Items.Count;
            else
                this.buttonBar1.ButtonsPerPage = 3;

            if (this.UseTheme)
            {
            }

            #region Calculate Text Size.
            // Sizes the form from the measured message; GetTextSize also clamps the result to the
            // Min and Max properties.
            Size size = this.GetTextSize();

            this.Width = size.Width;
            this.Height = size.Height;
            #endregion

            // Centers on the primary screen: a 512 x 384 dialog on a 1024 x 768 screen gets Left
            // 256 and Top 192.
            this.Left = Screen.PrimaryScreen.Bounds.Width / 2 - this.Width / 2;
            this.Top = Screen.PrimaryScreen.Bounds.Height / 2 - this.Height / 2;

            this.buttonBar1.Refresh();

            // The countdown only starts for a positive Timer; ButtonText keeps the default item's
            // caption before ShowCounter appends the seconds, or is empty when there is no
            // default.
            if (this.Timer > 0)
            {
                this.Counter = this.Timer;
                if (this.SelectedItem == null)
                    this.ButtonText = string.Empty;
                else
                    this.ButtonText = this.SelectedItem.Caption;
                this.timer1.Enabled = true;
                this.ShowCounter();
            }
        }
        #endregion

        #region Theming
        /// <summary>
        /// Copies the theme's message-dialog colors, font, offset and text style onto the child
        /// controls, unless ThemeManager.DisableThemes is set; the new font is also the one
        /// GetTextSize measures with.
        /// </summary>
        public void LoadTheme(Theme theme)
        {
            if ( !ThemeManager.DisableThemes )
            {
                this.buttonBar1.ArrowColor = theme.MsgDlg_ArrowColor;
                this.buttonBar1.ArrowColorDisabled = theme.MsgDlg_ArrowColorDisabled;
                this.buttonBar1.ArrowColorPressed = theme.MsgDlg_ArrowColorPressed;
                this.buttonBar1.GradientEnd = theme.MsgDlg_ToolbarEnd;
                this.buttonBar1.GradientStart = theme.MsgDlg_ToolbarStart;

                this.gradientPanel1.BorderColor = theme.MsgDlg_BorderColor;
                this.gradientPanel1.GradientEnd = theme.MsgDlg_MessageEnd;
                this.gradientPanel1.GradientStart = theme.MsgDlg_MessageStart;

                this.headerControl1.GradientEnd = theme.MsgDlg_HeaderEnd;
                this.headerControl1.GradientStart = theme.MsgDlg_HeaderStart;

                this.label3D1.Font = new Font(theme.MsgDlg_FontName, (float)theme.MsgDlg_FontSize, FontStyle.Regular);
                this.label3D1.HighlightColor = theme.MsgDlg_HighlightColor;
                this.label3D1.Offset = theme.MsgDlg_Offset;
                this.label3D1.ShadowColor = theme.MsgDlg_ShadowColor;
                this.label3D1.ForeColor = theme.MsgDlg_TextColor;
                this.label3D1.TextStyle = theme.MsgDlg_TextStyle;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Appends the given items after any existing ones without checking for duplicates.
        /// </summary>
        public void AddItems(List<ButtonBarItem> buttons)
        {
            foreach (ButtonBarItem item in buttons)
            {
                this.Items.Add(item);
            }
        }

        /// <summary>
        /// Adds a captioned item with ImageIndex -1.
        /// </summary>
        public ButtonBarItem AddItem(string Caption)
        {
            return AddItem(Caption, -1);
        }

        /// <summary>
        /// Creates, appends and returns the item, so the caller can keep a reference and compare it
        /// with SelectedItem afterwards.
        /// </summary>
        public ButtonBarItem AddItem(string Caption, int ImageIndex)
        {
            ButtonBarItem item = new ButtonBarItem();
            item.Caption = Caption;
            item.ImageIndex = ImageIndex;
            Items.Add(item);
            return item;
        }

        public ButtonBarItem AddItem(string Caption, string ImageName)
        {
            ButtonBarItem item = new ButtonBarItem();
            item.Caption = Caption;
            item.ImageName = ImageName;
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// Returns the index of the first item whose caption matches exactly, case included, or -1
        /// when none does.
        /// </summary>
        public int IndexOfItem(string Caption)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Caption == Caption)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Removes only the first item with that caption; a caption that is not present is ignored.
        /// </summary>
        public void RemoveItem(string Caption)
        {
            if (IndexOfItem(Caption) == -1)
            {
                return;
            }

            Items.Remove(Items[IndexOfItem(Caption)]);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// A click stops the countdown so it cannot end the dialog on its own, records the item and
        /// closes with OK at once.
        /// </summary>
        private void buttonBar1_ButtonClick(ButtonBarItem item)
        {
            this.timer1.Enabled = false;
            this.SelectedItem = item;
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        /// <summary>
        /// Writes the remaining seconds onto the default button, e.g. ButtonText "OK" and Counter 5
        /// give "OK (5)"; at zero the plain caption is put back. Nothing happens when there is no
        /// default item.
        /// </summary>
        private void ShowCounter()
        {
            if ( this.SelectedItem != null )
            {
                if (this.Counter > 0)
                {
                    this.SelectedItem.Caption = String.Format("{0} ({1})", this.ButtonText, this.Counter);
                }
                else
                {
                    this.SelectedItem.Caption = this.ButtonText;
                }
                this.buttonBar1.Refresh();
            }
        }

        /// <summary>
        /// Runs every 1000 ms while the countdown is on. With Timer 3 the ticks show "(2)", "(1)",
        /// then the plain caption, and the dialog ends after about three seconds: OK if a default
        /// item exists, which is then the result, otherwise Cancel. Any exception in a tick is
        /// swallowed.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                this.Counter--;
                ShowCounter();
                if (this.Counter == 0)
                {
                    this.timer1.Enabled = false;
                    if (this.SelectedItem == null)
                        this.DialogResult = DialogResult.Cancel;
                    else
                        this.DialogResult = DialogResult.OK;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works out the form size from the message. A short message gets its measured width plus 8
        /// and a height of text plus header plus button bar plus 8. A longer one is laid out word
        /// by word within the minimum width, adding one line's height each time the next word would
        /// not fit. The result is then clamped to the Min and Max sizes where these are positive.
        /// </summary>
        private Size GetTextSize()
        {
            Size temp = new Size(this.MinWidth, this.MinHeight);

            // The bitmap only supplies a Graphics for MeasureString and is disposed in the finally
            // block.
            Bitmap bmp = new Bitmap(temp.Width, temp.Height);
            try
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    SizeF size = g.MeasureString(this.Message, this.label3D1.Font);

                    if (size.Width < temp.Width)
                    {
                        //one line.
                        temp.Width = (int)size.Width + 8;
                        // Example: text measuring 300 x 20 gives 308 wide and 20 + 44 + 64 + 8 =
                        // 136 high with the designer heights of header and bar; the clamps below
                        // then raise both to the minimum size.
                        temp.Height = (int)size.Height + headerControl1.Height + buttonBar1.Height + 8;
                    }
                    else
                    {
                        // Splitting on single spaces means runs of spaces yield empty words, which
                        // are still measured as a lone space.
                        string[] words = this.Message.Split(' ');
                        float height = 4;
                        // Usable line width, e.g. MinWidth 512 with a 1-pixel border gives 512 - 2
                        // - 4 = 506.
                        int width = temp.Width - (gradientPanel1.BorderWidth * 2) - 4;
                        string s = string.Empty;

                        for (int i = 0; i < words.Length; i++)
                        {
                            SizeF temp1 = g.MeasureString(s, this.label3D1.Font);
                            SizeF temp2 = g.MeasureString(words[i] + " ", this.label3D1.Font);
                            // The word joins the current line only if the line plus the word and a
                            // space stays narrower than width; otherwise the current line's height
                            // is counted and the word starts a new line.
                            if (width > (int)(temp1.Width + temp2.Width))
                            {
                                if (string.IsNullOrEmpty(s))
                                    s = words[i];
                                else
                                    s = string.Format("{0} {1}", s, words[i]);
                            }
                            else
                            {
                                height += (int)temp1.Height;
                                s = words[i];
                            }
                        }

                        // The last, unfinished line is counted here, because the loop adds a
                        // line's height only when a word overflows it.
                        if ( !string.IsNullOrEmpty ( s ) )
                        {
                            size = g.MeasureString(s, this.label3D1.Font);
                            height += size.Height;
                        }

                        // Adds header, button bar, both border sides and 10 pixels to the wrapped
                        // text height; the width stays at the minimum.
                        temp.Height = (int)height + this.headerControl1.Height + this.buttonBar1.Height +
                            (gradientPanel1.BorderWidth * 2) + 10;
                    }
                }

                // Minimum clamps run before maximum clamps, so when a minimum exceeds a maximum
                // the maximum wins.
                if (this.MinWidth > 0 && temp.Width < this.MinWidth)
                    temp.Width = this.MinWidth;
                if (this.MinHeight > 0 && temp.Height < this.MinHeight)
                    temp.Height = this.MinHeight;
                if (this.MaxHeight > 0 && temp.Height > this.MaxHeight)
                    temp.Height = this.MaxHeight;
                if (this.MaxWidth > 0 && temp.Width > this.MaxWidth)
                    temp.Width = this.MaxWidth;

                return temp;
            }
            finally
            {
                bmp.Dispose();
            }
        }

        #region Overrides

        /// <summary>
        /// Hides the base ShowDialog, so OnDialogShown fires only when the call is made through a
        /// MessageDialog-typed reference; a failing handler is logged and the dialog is still
        /// shown.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            try
            {
                if (_OnDialogShown != null)
                    _OnDialogShown(this);
            }
            catch (Exception ex)
            {
                Utility.EventLog.LogError(ex);
            }
            return base.ShowDialog();
        }
        #endregion
        /// <summary>
        /// Fires once, about a second after SelectItem, and closes with OK whichever item was
        /// chosen; callers tell Cancel from OK by SelectedItem.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            this.timer2.Enabled = false;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Used by the Enter and Escape keys: it stops the countdown, records the item and lets
        /// timer2 close the dialog on its next tick. A null item does nothing.
        /// </summary>
        public void SelectItem(ButtonBarItem item)
        {
            if (item != null)
            {
                Trace.WriteLine(item.Caption);
                this.timer1.Enabled = false;
                this.SelectedItem = item;
                this.timer2.Enabled = true;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Escape chooses the first bar item whose caption, without any countdown suffix and
        /// ignoring case, is CANCEL or NO; with no such item the key does nothing.
        /// </summary>
        private void MessageDialog_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                foreach (ButtonBarItem item in this.buttonBar1.Items)
                {
                    String value = GetCaption(item).ToUpper();
                    if (value == "CANCEL" || value == "NO")
                    {
                        this.SelectItem(item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Enter arrives as '\r' in KeyPress and chooses the first item captioned OK or YES,
        /// matched as for Escape. The handler is attached to the form, header, label and bar, so
        /// the key is seen from each of them.
        /// </summary>
        private void MessageDialog_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Trace.WriteLine("Enter!");
                foreach (ButtonBarItem item in this.buttonBar1.Items)
                {
                    String value = GetCaption(item).ToUpper();
                    if (value == "OK" || value == "YES")
                    {
                        this.SelectItem(item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes a countdown suffix so "OK (5)" becomes "OK"; a '(' at position 0 is left in
        /// place.
        /// </summary>
        private string GetCaption(ButtonBarItem item)
        {
            if (item == null)
                return string.Empty;

            int index = item.Caption.IndexOf('(');
            if (index > 0)
                return item.Caption.Substring(0, index).Trim();

            return item.Caption;
        }

        /// <summary>
        /// Puts the default item's caption back if it still shows the current countdown suffix,
        /// e.g. closing at Counter 2 turns "OK (2)" into "OK", then raises OnDialogComplete. Errors
        /// are only traced and do not cancel the close.
        /// </summary>
        private void MessageDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Trace.WriteLine("Closing");
                if (this.SelectedItem != null && this.Timer > 0 &&
                    this.SelectedItem.Caption == String.Format("{0} ({1})", this.ButtonText, this.Counter))
                {
                    this.SelectedItem.Caption = this.ButtonText;
                }
                if (_OnDialogComplete != null)
                    _OnDialogComplete(this);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                
            }
        }

        #endregion

        #region Static Usage Examples
        #region ShowException

        /// <summary>
        /// Shows the inner exception's message when there is one, otherwise the exception's own
        /// message, under the caption ERROR; only one level of nesting is unwrapped.
        /// </summary>
        public static void ShowException(Exception ex)
        {
            if ( ex.InnerException == null )
                MessageDialog.ShowMessage ( "ERROR", ex.Message );
            else
                MessageDialog.ShowMessage ( "ERROR", ex.InnerException.Message );
        }
        #endregion

        #region ShowMessage

        /// <summary>
        /// A single OK button with no countdown.
        /// </summary>
        public static void ShowMessage(string caption, string msg)
        {
            MessageDialog.ShowMessage(caption, msg, new string[] { "OK" });
        }
        #endregion

        #region ShowMessage x3

        /// <summary>
        /// Counts down on an OK button that is the default at index 0, so the dialog closes by
        /// itself with OK when the time runs out.
        /// </summary>
        public static void ShowMessage ( String caption, String msg, int timer )
        {
            MessageDialog.ShowMessage(caption, msg, timer, 0, new string[] { "OK" });
        }
        #endregion

        #region ShowMessage x4a

        /// <summary>
        /// Passes -1 as the timer, so no countdown runs; index 0 makes the first button the initial
        /// SelectedItem.
        /// </summary>
        public static ButtonBarItem ShowMessage ( String caption, String msg, string[] buttons )
        {
             return MessageDialog.ShowMessage(caption, msg, -1, 0, buttons);
        }
        #endregion

        #region ShowMessage x4b
        /// <summary>
        /// Uses ThemeManager.CurrentTheme as the theme argument.
        /// </summary>
        public static ButtonBarItem ShowMessage(String caption, String msg, int timer, int defaultindex, string[] buttons)
        {
             return MessageDialog.ShowMessage(caption, msg, timer, defaultindex, buttons, SeltaTro.Themes.ThemeManager.CurrentTheme);
        }
        #endregion

        #region ShowMessage x5a

        public static ButtonBarItem ShowMessage(String caption, String msg, int timer, int defaultindex, Controls.ButtonBarItem[] buttons)
        {
            return MessageDialog.ShowMessage(caption, msg, timer, defaultindex, buttons, SeltaTro.Themes.ThemeManager.CurrentTheme);
        }
        #endregion

        #region ShowMessage x6a

        /// <summary>
        /// Resets the shared dialog, creates one item per caption and makes the item at
        /// defaultindex the default; an index outside the array leaves no default, so a countdown
        /// then ends with Cancel and null is returned.
        /// </summary>
        public static ButtonBarItem ShowMessage 
            ( 
            String caption, 
            String msg, 
            int timer, 
            int defaultindex, 
            string[] buttons, 
            Theme theme 
            )
        {
            try
            {
                dialog.Caption = caption;
                dialog.Message = msg;
                dialog.Timer = timer;
                // Counter, SelectedItem and timer1 are reset first so nothing from the previous
                // call carries over.
                dialog.Counter = 0;
                dialog.SelectedItem = null;
                dialog.timer1.Enabled = false;
                dialog.Items.Clear();
                // Both the item list and the bar are emptied; InitializeDialog fills the bar again
                // from Items when the dialog is shown.
                dialog.buttonBar1.Clear();
                for (int i = 0; i < buttons.Length; i++)
                {
                    ButtonBarItem item = dialog.AddItem(buttons[i]);
                    if (defaultindex == i)
                        dialog.SelectedItem = item;
                }

				dialog.UseTheme = false;
                // Blocks until a click, a key or the countdown sets DialogResult.
                dialog.ShowDialog();

                return dialog.SelectedItem;
            }
            finally
            {
                // Runs even when showing throws; the message, timer and items stay on the shared
                // instance.
                dialog.Caption = string.Empty;
            }
        }

        #endregion

        #region ShowMessage x6b
        /// <summary>
        /// Same as the string version but adds the caller's own items, so the countdown suffix is
        /// written onto and later removed from those objects, and the default item, if any, is one
        /// of them.
        /// </summary>
        public static ButtonBarItem ShowMessage(String caption, String msg, int timer, int defaultindex, Controls.ButtonBarItem[] buttons, Theme theme)
        {
            try
            {
                dialog.Caption = caption;
                dialog.Message = msg;
                dialog.Timer = timer;
                dialog.Counter = 0;
                dialog.timer1.Enabled = false;
                dialog.Items.Clear();
                dialog.buttonBar1.Clear();
                // SelectedItem is cleared after the lists here rather than before; either way it
                // is null when the loop starts.
                dialog.SelectedItem = null;
                for (int i = 0; i < buttons.Length; i++)
                {
                    ButtonBarItem item = buttons[i];
                    dialog.Items.Add(item);
                    if (defaultindex == i)
                        dialog.SelectedItem = item;
                }

				dialog.UseTheme = false;
                dialog.ShowDialog();

                return dialog.SelectedItem;
            }
            finally
            {
                dialog.Caption = string.Empty;
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
