/*
 * Draws a text box by hand and builds its text from key-up events, filtering keys by DataType so
 * that Integer and Double boxes take only numeric input. GetKeyChar turns key codes into
 * characters, applying Shift and Caps Lock. OnKeyUp edits Text, and the Text setter repaints and
 * raises OnValueChanged. A click in the rightmost 52 pixels either raises OnButtonClick or opens a
 * text or numeric keyboard dialog. OnPaint renders into an off-screen bitmap: the border, an
 * optional keyboard image, shadowed text, and a cursor that a one-second timer blinks on Windows
 * CE.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

using SeltaTro.Forms;

namespace SeltaTro.Controls
{
    public class EditBox : ThemedControl
    {
        public delegate void ButtonClickHandler(object sender);
        public delegate void ValueChangedHandler(string value);

        /// <summary>
        /// Toggles DrawCursor once a second. The constructor enables it only on Windows CE, so on
        /// other platforms DrawCursor stays false.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Recorded on mouse down because OnClick receives no position; OnClick tests its X against
        /// the button area.
        /// </summary>
        private Point ClickPoint = new Point();
        /// <summary>
        /// CursorX is recomputed from the text width on each DrawText. CursorY stays 4 and only
        /// places the vertical and cube cursors.
        /// </summary>
        private int CursorX = 4;
        private int CursorY = 4;
        private bool DrawCursor = false;
        private Color _BorderColor = Color.Black;
        private int _BorderWidth;
        private CursorStyle _CursorStyle = CursorStyle.None;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is stopped before disposal so that no further tick repaints a disposed
            // control.
            if (disposing && (timer1 != null))
            {
                timer1.Enabled = false;
                timer1.Dispose();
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
            timer1 = new System.Windows.Forms.Timer();
            SuspendLayout();
            // 
            // timer1
            // 
            timer1.Interval = 1000;
            timer1.Tick += new System.EventHandler( timer1_Tick );
            // 
            //EditBox
            // 
            ResumeLayout( false );

        }
        #endregion

        public EditBox()
        {
            InitializeComponent();

            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                timer1.Enabled = true;
        }

        private string _Caption;
        private KeypoardType _Keyboard;

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        private ButtonClickHandler _ButtonClick;

        public KeypoardType Keyboard
        {
            get { return _Keyboard; }
            set { _Keyboard = value; }
        }

        public event ButtonClickHandler OnButtonClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _ButtonClick += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _ButtonClick -= value; }
        }

        private ValueChangedHandler _ValueChanged;

        public event ValueChangedHandler OnValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _ValueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _ValueChanged -= value; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ClickPoint.X = e.X;
            ClickPoint.Y = e.Y;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Maps a key code to the character a US keyboard produces, or to 0 when the key has no
        /// mapping, which makes OnKeyUp ignore it. With Shift held, letters are always upper case;
        /// Caps Lock matters only without Shift.
        /// </summary>
        protected virtual char GetKeyChar(KeyEventArgs e)
        {
            // The key code without the modifier bits, which Mono's KeyValue keeps.
            int keyCode = (int)e.KeyCode;

            if (e.Shift)
            {
                // Letter codes 65..90 already equal the upper-case characters, so the code is
                // returned unchanged.
                if ((keyCode > 64) && (keyCode < 91))
                    return (char)keyCode;

                switch (keyCode)
                {
                    case 32:
                        return ' ';

                    case 48:
                        return ')';

                    case 49:
                        return '!';

                    case 50:
                        return '@';

                    case 51:
                        return '#';

                    case 52:
                        return '$';

                    case 53:
                        return '%';

                    case 54:
                        return '^';

                    case 55:
                        return '&';

                    case 56:
                        return '*';

                    case 57:
                        return '(';

                    case 186:
                        return ':';

                    case 188:
                        return '<';

                    case 189:
                        return '_';

                    case 190:
                        return '>';

                    case 191:
                        return '?';

                    case 192:
                        return '~';

                    case 219:
                        return '{';

                    case 220:
                        return '|';

                    case 221:
                        return '}';

                    case 222:
                        return '"';
                }
            }
            else
            {
                //A..Z
                if ((keyCode > 64) && (keyCode < 91))
                {
                    // Adding 32 turns an upper-case code into its lower-case letter: 65 becomes
                    // 97, 'a'.
                    if (ControlExtension.IsKeyLocked(this, Keys.CapsLock))
                        return (char)keyCode;
                    else
                        return (char)(keyCode + 32);
                }

                //0..9
                if ((keyCode > 47) && (keyCode < 58))
                    return (char)keyCode;

                //Numpad0..NumpadDevide
                if ((keyCode > 95) && (keyCode < 106))
                    return (char)(keyCode - 48);

                // Reached only for keys outside the letter, digit and number-pad ranges above;
                // number-pad codes 96..105 were shifted down by 48 there, so 96 gives '0'. Clear
                // (12) and Back (8) pass through as control characters for OnKeyUp.
                switch (keyCode)
                {
                    case 12:                //Clear
                    case 08:                //Back
                        return (char)keyCode;

                    case 32:                //Space
                        return ' ';

                    case 107: // num_Plus
                        return '+';

                    case 186:
                        //OemSemiColon
                        return ';';

                    case 187:
                        //OemEquals
                        return '=';

                    case 188:
                        //Comma
                        return ',';

                    case 189:
                        //OemMinus,
                        return '-';

                    case 190:
                        //OemPeriod,
                        return '.';

                    case 191:
                        //OemForwardSlash,
                        return '/';

                    case 220:
                        //OemBackSlash,
                        return '\\';

                    case 222:
                        //OemQuote
                        return '\'';

                    // This code has no mapping and falls through to the 0 result, like any
                    // unlisted key.
                    case 221:
                        break;
                }
            }

            return (char) 0;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Characters are taken on key-up, not key-down. The finally block repaints after every
        /// key, including the early returns.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            try
            {
                base.OnKeyUp(e);

                char keyChar = GetKeyChar(e);

                // 0 means GetKeyChar found no mapping for the key.
                if (keyChar == 0)
                    return;

                // Clear (12) empties the text and Back (8) removes the last character. Both run
                // before the DataType filters, so they work in numeric boxes too.
                if (keyChar == 12)
                {
                    Text = string.Empty;
                    return;
                }

                if ((keyChar == 08) || (keyChar == (char)Keys.Back))
                {
                    if (!string.IsNullOrEmpty(Text))
                        Text = Text.Remove(Text.Length - 1, 1);

                    return;
                }

                // Integer boxes take digits and a leading minus. A minus on empty text sets Text
                // to "-", and the digit check below then returns, so the sign is not added twice;
                // a minus on non-empty text is dropped.
                if (DataType == EditValueType.Integer)
                {
                    if (keyChar == '.')
                        return;

                    if (keyChar == '-')
                    {
                        if (string.IsNullOrEmpty(Text))
                            Text = "-";
                        else
                            return;
                    }

                    if ((keyChar < '0') || (keyChar > '9'))
                        return;
                }

                if (DataType == EditValueType.Double)
                {
                    if (keyChar == '-')
                    {
                        if (string.IsNullOrEmpty(Text))
                            Text = "-";
                        else
                            return;
                    }

                    // A second decimal point is refused once the text holds one. A point on empty
                    // text gives "0.", and otherwise "." is appended, so "12" becomes "12."; the
                    // digit check then returns so the point is not added again.
                    if (keyChar == '.')
                    {
                        if (Text.IndexOf('.') > 0)
                            return;

                        if (Text.Length == 0)
                            Text += "0.";
                        else
                            Text += '.';
                    }

                    if ((keyChar < '0') || (keyChar > '9'))
                        return;
                }

                // Reached by digits in numeric boxes and by any mapped character for other
                // DataType values. Each append goes through the Text setter, so it repaints and
                // raises OnValueChanged.
                Text += keyChar;
            }
            finally
            {
                Refresh();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Only a click whose mouse-down X lay in the rightmost 52 pixels counts as a button
            // press; with Width 200, X must be above 148.
            if (ClickPoint.X > (Width - 52))
            {
                try
                {
                    // An attached OnButtonClick handler replaces the built-in dialogs, and the
                    // early return also skips base.OnClick.
                    if (_ButtonClick != null)
                    {
                        _ButtonClick(this);
                        return;
                    }
                    else
                    {
                        if (Keyboard == KeypoardType.Alpha)
                        {
                            string value = Text;

                            if (KeyboardDialog.GetStringValue(Caption, ref value) == DialogResult.OK)
                                Text = value;
                        }
                        else
                        {
                            double value = 0;

                            if (!string.IsNullOrEmpty(Text))
                                value = Convert.ToDouble(Text);

                            // Text changes only when the dialog returns OK, and the result is
                            // written with double.ToString in the current culture.
                            if (KeyboardDialog.GetNumericValue(Caption, ref value) == DialogResult.OK)
                                Text = value.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole control from its off-screen bitmap, starting
        /// with BackColor.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {   
            //Set the transparent *Buffer Bitmap
            Bitmap EditBoxBitmap = new Bitmap(Width, Height);

            try
            {
                using (Graphics g = Graphics.FromImage(EditBoxBitmap))
                {
                    g.Clear(BackColor);

                    // The text area is inset from the edges; its Width shrinks further when the
                    // keyboard image is drawn.
                    Rectangle DisplayRect = new Rectangle(7, 4, Width - 8, Height - 8);

                    // The cursor is drawn before the text, using CursorX from the previous
                    // DrawText, so it sits just after the text as it was last painted.
                    if (DrawCursor)
                    {
                        Rectangle CursorRect = new Rectangle(CursorX, CursorY, 2, DisplayRect.Height);

                        // Horizontal turns the bar into a 2-pixel underline along the bottom of
                        // the text area, as wide as that area is high; Cube instead makes the
                        // vertical bar square.
                        if( CursorStyle == CursorStyle.Horizontal )
                        {
                            CursorRect.Y = DisplayRect.Y + DisplayRect.Height - 2;
                            CursorRect.Height = 2;
                            CursorRect.Width = DisplayRect.Height;
                        }

                        if( CursorStyle == CursorStyle.Cube )
                        {
                            CursorRect.Width = CursorRect.Height;
                        }

                        g.FillRectangle(new SolidBrush(Color.Black), CursorRect);
                    }

                    // With no keyboard there is no button area, only the border.
                    if (Keyboard == KeypoardType.None)
                        g.Draw3DBorder(ClientRectangle, BorderWidth, BorderColor);
                    else
                    {
                        // On platforms other than the Windows desktop, the keyboard image is
                        // loaded from the assembly resources and drawn at the right, and the text
                        // area loses 45 pixels to make room for it.
                        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                        {
                            Assembly _Assembly = GetType().Assembly;
                            // Path.ChangeExtension with "" keeps the trailing dot, so a module
                            // named SeltaTroLib.dll gives "SeltaTroLib.Images.keyboard_48.png".
                            // The image must be embedded under exactly that name.
                            string resourceName = string.Format("{0}{1}.{2}", Path.ChangeExtension(_Assembly.ManifestModule.Name, ""), "Images","keyboard_48.png");

                            using (Stream ms = _Assembly.GetManifestResourceStream(resourceName))
                            {
                                // Reads the whole embedded image into memory for DrawPNGImage.
                                byte[] data = new BinaryReader(ms).ReadBytes((int)ms.Length);

                                g.DrawPNGImage(data, ClientRectangle, ImageAlignmant.Right);
                            }

                            DisplayRect.Width = DisplayRect.Width - 45;
                        }

                        // A white line and a border-coloured line just right of the text area
                        // separate it from the button.
                        if (BorderWidth > 0)
                        {
                            g.Draw3DBorder(ClientRectangle, BorderWidth, BorderColor);
                            g.DrawLine(new Pen(Color.White), DisplayRect.Width + 1, 2, DisplayRect.Width + 1, ClientRectangle.Height - 3);
                            g.DrawLine(new Pen(BorderColor), DisplayRect.Width + 2, 2, DisplayRect.Width + 2, ClientRectangle.Height - 2);
                        }
                    }

                    DrawText(g, DisplayRect);
                }

                // Copying the finished bitmap in one step keeps a half-drawn control from being
                // shown.
                pe.Graphics.DrawImage(EditBoxBitmap, 0, 0);
            }
            finally
            {
                EditBoxBitmap.Dispose();
            }
        }

        private void DrawText(Graphics g, Rectangle DisplayRect)
        {
            string TextValue = string.Empty;

            // Any non-zero PasswordChar hides the text behind one '*' per character; the character
            // itself is not used.
            if (PasswordChar != 0)
            {
                for (int m = 0; m < Text.Length; m++)
                {
                    TextValue += '*';
                }
            }
            else
                TextValue = Text;

            g.Draw3DText(TextValue, Font, new SolidBrush(ForeColor), DisplayRect, TextAlignment.CenterLeft, TextStyle.Shadow, 2, Color.White, Color.DarkGray, 0);

            SizeF FontSize = g.MeasureString(TextValue, Font);
            // Measured on the displayed text, so in password mode the cursor follows the stars. A
            // text width of 30 with BorderWidth 2 puts CursorX at 30 + 2 + 9 = 41.
            CursorX = (int)FontSize.Width + BorderWidth + 9;
        }

        public Color BorderColor
        {
            get
            {
                // With UseTheme on, the theme's value wins. The setter still stores its value,
                // which shows again once UseTheme is turned off.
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

        public CursorStyle CursorStyle
        {
            get
            {
                return _CursorStyle;
            }
            set
            {
                _CursorStyle = value;
                Refresh();
            }
        }

        private EditValueType _DataType;

        /// <summary>
        /// Unlike the border and cursor properties, changing this does not repaint; it takes effect
        /// on the next key or paint.
        /// </summary>
        public EditValueType DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        private char _PasswordChar;

        public char PasswordChar
        {
            get { return _PasswordChar; }
            set { _PasswordChar = value; }
        }

        private int _SelectionLength;

        public int SelectionLength
        {
            get { return _SelectionLength; }
            set { _SelectionLength = value; }
        }

        private int _SelectionStart;

        public int SelectionStart
        {
            get { return _SelectionStart; }
            set { _SelectionStart = value; }
        }

        /// <summary>
        /// Every assignment, including those from key handling and the dialogs, repaints and then
        /// raises OnValueChanged with the new value.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                Refresh();

                if (_ValueChanged != null)
                    _ValueChanged(value);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each tick flips the cursor on or off, so it blinks with a two-second period;
                // with no cursor style it stays hidden. Errors during the repaint are swallowed.
                if (CursorStyle != SeltaTro.CursorStyle.None)
                    DrawCursor = !DrawCursor;
                else
                    DrawCursor = false;

                Refresh();
            }
            catch
            {
            }
        }
    }
}
