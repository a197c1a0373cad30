/*
 * Combines a caption header, a text entry box and an on-screen CustomKeyboard into one input
 * control. Keys tapped on screen, and keys passed in from a physical keyboard through ProcessKey
 * or ProcessSpecialKey, all go through customKeyboard1_OnKeyPreview. That handler edits Entry
 * itself and raises OnEnter or OnCancel. An optional Mask restricts each position: '#' takes a
 * digit, '@' an uppercase letter and '*' either, while any other character is a literal that
 * FillMask inserts. Mode picks a QWERTY or a numeric layout, which UpdateKeyboard rebuilds from
 * the key arrays.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using SeltaTro.Controls;
using SeltaTro;
namespace SolleNia
{
    public class ucKeyboard : UserControl
    {
        /* Events */
        public delegate void KeyPressDelegate(object sender);
        /// <summary>
        /// Both events pass only the sender, and handlers read Entry for the typed text. OnCancel
        /// comes from the on-screen CANCEL key; OnEnter comes from ENTER, on screen or from a
        /// physical Enter or carriage return.
        /// </summary>
        public event KeyPressDelegate OnCancel;
        public event KeyPressDelegate OnEnter;

        /* Variables */
        private string _Mask;
        private KeyboardMode _Mode;        

        /* Public Properties */
        public enum KeyboardMode
        {
            Qwerty,
            Numeric,
        };
        public string Caption
        {
            get { return headerControl1.Text; }
            set { headerControl1.Text = value; }
        }
        public string Entry
        {
            get { return editBox1.Text; }
            set { editBox1.Text = value; }
        }
        /// <summary>
        /// Setting a mask clears Entry. A non-empty mask then sets MaxLength to its length and
        /// prefills leading literals; for example, "(###)" leaves Entry as "(". Clearing the mask
        /// leaves MaxLength at its last value.
        /// </summary>
        public string Mask
        {
            get { return _Mask; }
            set
            {
                _Mask = value;
                // clear the entry value
                Entry = string.Empty;

                if (!string.IsNullOrEmpty(value))
                {
                    // Mask overrides the fixed max length
                    MaxLength = Mask.Length;

                    // automatically fill the mask using defined mask chars
                    FillMask();
                }
            }
        }
        /// <summary>
        /// Zero or less means no length limit for ordinary keystrokes.
        /// </summary>
        public int MaxLength
        {
            get;
            set;
        }
        /// <summary>
        /// The setter rebuilds the layout only on a real change, so assigning the current mode does
        /// nothing.
        /// </summary>
        public KeyboardMode Mode
        {
            get { return _Mode; }
            set
            {
                if (_Mode != value)
                {
                    _Mode = value;
                    UpdateKeyboard();
                }
            }
        }

        /* Private members */
        private string[] NumberKeys = { 
                                            "1","2","3","4","5","6","7","8","9",
                                        "","0","."};

        /// <summary>
        /// UpdateKeyboard lays these out ten per row, giving three full rows and a nine-key bottom
        /// row.
        /// </summary>
        private string[] AlphaKeys = { 
            "1","2","3","4","5","6","7","8","9","0",
            "Q","W","E","R","T","Y","U","I","O","P",
            "A","S","D","F","G","H","J","K","L","-",
            "Z","X","C","V","B","N","M",",","."
        };

        /* Public Class members */
        public ucKeyboard()
        {
            // set defaults
            InitializeComponent();
            Entry = string.Empty;
            // _Mode already defaults to Qwerty, so this assignment does not call UpdateKeyboard;
            // the explicit call below builds the first layout.
            Mode = KeyboardMode.Qwerty;

            // setup keyboard
            UpdateKeyboard();
        }

        /* Public methods */
        public void LoadCustomKeyboard(string Filename)
        {
            // A missing file is ignored and the current layout stays.
            if (File.Exists(Filename))
            {
                customKeyboard1.LoadFromFile(Filename);
            }
        }

        private void customKeyboard1_MouseDown(object sender, MouseEventArgs e)
        {
            editBox1.Focus();
        }
        /// <summary>
        /// Maps physical Enter and Backspace onto the on-screen special keys and routes them
        /// through the same handler as on-screen taps.
        /// </summary>
        public void ProcessSpecialKey(KeyEventArgs e)
        {
            KeyboardKey key = new KeyboardKey();
            if (e.KeyCode == Keys.Enter)
            {
                key.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
            }
            if (e.KeyCode == Keys.Back)
            {
                key.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
            }
            KeyPreviewArgs args = new KeyPreviewArgs(key);
            customKeyboard1_OnKeyPreview(args);
        }

        /// <summary>
        /// Carriage return and backspace become ENTER and BACKSPACE; any other character becomes a
        /// one-character keystroke. Lowercase letters therefore arrive unchanged and do not match
        /// '@' or '*' mask positions.
        /// </summary>
        public void ProcessKey(KeyPressEventArgs e)
        {
            KeyboardKey key = new  KeyboardKey();
            if (e.KeyChar == '\r')
            {
                key.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
            }
            else if (e.KeyChar == '\b')
            {
                key.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
            }
            else
            {
                key.KeyStrokes = string.Format("{0}", e.KeyChar);
            }
            KeyPreviewArgs args = new KeyPreviewArgs(key);
            customKeyboard1_OnKeyPreview(args);
        }

        /// <summary>
        /// Ignore is set so CustomKeyboard does not apply the key itself. Enter, Cancel, Clear and
        /// Backspace are handled before the length check, so they still work when the entry is full.
        /// </summary>
        void customKeyboard1_OnKeyPreview(KeyPreviewArgs args)
        {
            // Ignore all actions on the keyboard
            args.Ignore = true;

            // Enter key (send command)
            if (args.key.SpecialKey == KeyboardKey.SpecialKeyCode.ENTER)
            {
                // enter key fired
                if (OnEnter != null)
                    OnEnter(this);
                return;
            }

            if (args.key.SpecialKey == KeyboardKey.SpecialKeyCode.ESCAPE)
            {
                // cancel key fired
                if (OnCancel != null)
                    OnCancel(this);
                return;
            }

            if (args.key.SpecialKey == KeyboardKey.SpecialKeyCode.CLEAR)
            {
                // clear the entry field
                Entry = string.Empty;

                // re-fill mask
                FillMask();

                return;
            }

            // Backspace removes trailing mask literals, then the last typed character
            if (args.key.SpecialKey == KeyboardKey.SpecialKeyCode.BACKSPACE)
            {
                // Trailing literals are stripped first, so one press removes a typed character and
                // not just a separator. With mask "##-##" and Entry "12-", the '-' is dropped,
                // then the '2', leaving "1"; FillMask then adds nothing because Mask[1] is '#'.
                while (!string.IsNullOrEmpty(Mask) && Entry.Length > 0 && Entry.Length <= Mask.Length
                    && Mask[Entry.Length - 1] != '#' && Mask[Entry.Length - 1] != '@' && Mask[Entry.Length - 1] != '*')
                {
                    Entry = Entry.Substring(0, Entry.Length - 1);
                }
                if (Entry.Length > 0)
                    Entry = Entry.Substring(0, Entry.Length - 1);

                // re-fill mask
                FillMask();

                return;
            }

            // Check if MaxLength has been set and ignore excess characters
            if (MaxLength > 0 && Entry.Length >= MaxLength)
            {
                // Reached only by ordinary keystrokes. Setting a mask sets MaxLength to the mask
                // length, so this also stops masked input at the end of the mask.
                return;
            }

            // Append character if no mask has been defined
            if (string.IsNullOrEmpty(Mask))
            {
                // decimal point available in numeric keyboard mode
                if (args.key.KeyStrokes == "." && Mode == KeyboardMode.Numeric)
                {
                    // A point after the first character blocks another point, and an empty entry
                    // gets "0." instead of a bare point.
                    if (Entry.IndexOf('.') > 0)
                        return;

                    if (Entry.Length == 0)
                    {
                        // start with decimal point
                        Entry += "0.";
                        return;
                    }

                    // append
                    Entry += '.';
                    return;
                }

                // Any other keystroke, including SPACE, is appended as it is; a key with no
                // keystrokes appends nothing.
                Entry += args.key.KeyStrokes;

                return;
            }

#region Using Masks

            // Guards the Mask[Entry.Length] lookup below, since MaxLength can be changed apart
            // from the mask.
            if (Entry.Length >= Mask.Length)
            {
                // at the end of the mask, cant add any more characters
                return;
            }

            // get next mask char
            char mask = Mask[Entry.Length];
            Trace.WriteLine(string.Format("Mask character: {0}", mask));

            // get keypress char
            if (string.IsNullOrEmpty(args.key.KeyStrokes))
                return;
            // Only the first character of a multi-character keystroke is checked against the mask
            // position.
            char key = args.key.KeyStrokes[0];
            Trace.WriteLine(string.Format("Key pressed: {0}", key));

            // compare masks
            if (mask == '#' && key >= '0' && key <= '9')
            {
                // valid key on mask, append
                Entry += key;
            }

            if (mask == '@' && key >= 'A' && key <= 'Z')
            {
                // valid char on mask, append
                Entry += key;
            }

            // A key that fits no placeholder is dropped and Entry stays unchanged; for example,
            // '@' rejects digits and lowercase letters.
            if (mask == '*')
            {
                // Either a letter or number can be appended
                if ((key >= '0' && key <= '9') || (key >= 'A' && key <= 'Z'))
                {
                    Entry += key;
                }
            }


            // check next mask, if its a non mask character, append it
            FillMask();

#endregion

        }
        /// <summary>
        /// Appends mask literals from the current position up to the next placeholder or the end of
        /// the mask. It does nothing without a mask, or when Entry is already as long as the mask.
        /// With mask "##-##" and Entry "12", it appends '-' and stops at the next '#'.
        /// </summary>
        public void FillMask()
        {
            if (string.IsNullOrEmpty(Mask))
                return;

            if (Entry.Length < Mask.Length)
            {
                Trace.WriteLine("Fill mask");
                // get next mask char
                char mask = Mask[Entry.Length];
                Trace.WriteLine(string.Format("Mask character: {0}", mask));

                // compare masks
                while (mask != '#' && mask != '@' && mask != '*' && Mask.Length > Entry.Length)
                {
                    // append mask char
                    Entry += mask;

                    // get next mask char
                    if (Mask.Length > Entry.Length)
                        mask = Mask[Entry.Length];
                }
            }
        }

        /* Private Methods */
        private void UpdateKeyboard()
        {
            // clear previous setup
            customKeyboard1.Keys.Clear();

            KeyboardKey key;
            int row = 0;
            int column = 0;

            if (Mode == KeyboardMode.Numeric)
            {
                // Five columns wrap at three. Keys 1-9 fill rows 0-2; on row 3 the empty entry
                // skips column 0, so 0 and '.' sit in columns 1 and 2, and columns 3-4 hold the
                // special keys.
                customKeyboard1.Columns = 5;
                customKeyboard1.Rows = 4;

                // create buttons on numeric mode
                for (int i = 0; i < NumberKeys.Length; i++)
                {
                    if (string.IsNullOrEmpty(NumberKeys[i]))
                    {
                        column++;
                    }
                    else
                    {
                        key = new KeyboardKey();
                        key.KeyStrokes = NumberKeys[i];
                        key.Row = row;
                        key.Column = column++;
                        customKeyboard1.Keys.Add(key);
                    }
                    // keep within column limit
                    if (column >= customKeyboard1.Columns - 2)
                    {
                        // on next row
                        column = 0;
                        row++;
                    }
                }
                
            }
            else
            {
                // Twelve columns wrap at ten, which leaves the last two columns free for CLEAR,
                // CANCEL, ENTER and, on row 3, SPACE.
                customKeyboard1.Columns = 12;
                customKeyboard1.Rows = 4;

                // create buttons on qwerty mode
                for (int i = 0; i < AlphaKeys.Length; i++)
                {
                    if (string.IsNullOrEmpty(AlphaKeys[i]))
                    {
                        column++;
                    }
                    else
                    {
                        key = new KeyboardKey();
                        key.KeyStrokes = AlphaKeys[i];
                        key.Row = row;
                        key.Column = column++;
                        customKeyboard1.Keys.Add(key);
                    }
                    // keep within column limit
                    if (column >= customKeyboard1.Columns - 2)
                    {
                        // on next row
                        column = 0;
                        row++;
                    }
                }

                /* Add Spacebar */
                key = new KeyboardKey();
                key.Caption = "SPACE";
                key.KeyStrokes = " ";
                // Row 3 holds only nine letter keys, in columns 0-8, so SPACE fits in columns
                // 10-11.
                key.Row = 3;
                key.Column = customKeyboard1.Columns - 2;
                key.Width = 2;

                customKeyboard1.Keys.Add(key);
            }


            /* Add Cancel, Enter and Clear keys */

            /* ROW 0 -> Clear */
            key = new KeyboardKey();
            key.Caption = "CLEAR";
            key.SpecialKey = KeyboardKey.SpecialKeyCode.CLEAR;
            key.Row = 0;
            // Columns - 2 is the same boundary used for wrapping, so in either mode the
            // double-width special keys never overlap the character keys.
            key.Column = customKeyboard1.Columns - 2;
            key.Width = 2;
            customKeyboard1.Keys.Add(key);

            /* ROW 1 -> Cancel */
            key = new KeyboardKey();
            key.Caption = "CANCEL";
            key.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
            key.Row = 1;
            key.Column = customKeyboard1.Columns - 2;
            key.ButtonColor = Color.DarkRed;
            key.ButtonColorPressed = Color.Red;
            key.BorderColor = Color.White;
            key.TextColor = Color.White;
            key.Width = 2;
            customKeyboard1.Keys.Add(key);

            /* ROW 2 -> Enter */
            key = new KeyboardKey();
            key.Caption = "ENTER";
            key.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
            key.Row = 2;
            key.Column = customKeyboard1.Columns - 2;
            key.ButtonColor = Color.DarkGreen;
            key.ButtonColorPressed = Color.Lime;
            key.BorderColor = Color.White;
            key.TextColor = Color.White;
            key.Width = 2;
            customKeyboard1.Keys.Add(key);

            // Redraw buttons
            customKeyboard1.Init();
        }
        public void FocusEditor()
        {
            if (!editBox1.Focused)
            {
                editBox1.Focus();
            }
        }

        /* Designer */
        private IContainer components;
        private HeaderControl headerControl1;
        private EditBox editBox1;
        private CustomKeyboard customKeyboard1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires OnKeyPreview, the single entry point for on-screen key presses; UpdateKeyboard
        /// replaces the Columns value set here during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.headerControl1 = new HeaderControl();
            this.editBox1 = new EditBox();
            this.customKeyboard1 = new CustomKeyboard();
            this.SuspendLayout();
            // 
            // headerControl1
            // 
            this.headerControl1.ArrowColor = Color.Green;
            this.headerControl1.ArrowColorDisabled = Color.DarkGray;
            this.headerControl1.ArrowColorPressed = Color.Chartreuse;
            this.headerControl1.BorderColor = Color.Black;
            this.headerControl1.BorderWidth = 2;
            this.headerControl1.Dock = DockStyle.Top;
            this.headerControl1.ForeColor = Color.White;
            this.headerControl1.GradientEnd = Color.DodgerBlue;
            this.headerControl1.GradientStart = Color.RoyalBlue;
            this.headerControl1.HighlightColor = Color.White;
            this.headerControl1.Icon = null;
            this.headerControl1.Location = new Point(0, 0);
            this.headerControl1.Name = "headerControl1";
            this.headerControl1.Offset = 1;
            this.headerControl1.Orientation = HeaderControl.ButtonBarOrientation.Horizontal;
            this.headerControl1.SelectedItemIndex = 0;
            this.headerControl1.ShadowColor = Color.DimGray;
            this.headerControl1.ShowCloseButton = false;
            this.headerControl1.Size = new Size(547, 62);
            this.headerControl1.TabIndex = 0;
            this.headerControl1.Text = "headerControl1";
            this.headerControl1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.headerControl1.UseTheme = true;
            // 
            // editBox1
            // 
            this.editBox1.BackColor = Color.White;
            this.editBox1.BorderColor = Color.Black;
            this.editBox1.BorderWidth = 1;
            this.editBox1.Caption = null;
            this.editBox1.CursorStyle = SeltaTro.CursorStyle.Caret;
            this.editBox1.DataType = SeltaTro.EditValueType.String;
            this.editBox1.Dock = DockStyle.Top;
            this.editBox1.Font = new Font("Arial", 18f, FontStyle.Regular);
            this.editBox1.Keyboard = SeltaTro.KeypoardType.None;
            this.editBox1.Location = new Point(0, 62);
            this.editBox1.Name = "editBox1";
            this.editBox1.PasswordChar = '\0';
            this.editBox1.SelectionLength = 0;
            this.editBox1.SelectionStart = 0;
            this.editBox1.Size = new Size(547, 54);
            this.editBox1.TabIndex = 1;
            this.editBox1.UseTheme = false;
            // 
            // customKeyboard1
            // 
            this.customKeyboard1.BackColor = Color.White;
            this.customKeyboard1.Columns = 3;
            this.customKeyboard1.Dock = DockStyle.Fill;
            this.customKeyboard1.GradientEnd = Color.DodgerBlue;
            this.customKeyboard1.GradientStart = Color.RoyalBlue;
            this.customKeyboard1.Location = new Point(0, 116);
            this.customKeyboard1.Name = "customKeyboard1";
            this.customKeyboard1.Radius = 8;
            this.customKeyboard1.Rows = 4;
            this.customKeyboard1.Size = new Size(547, 258);
            this.customKeyboard1.Spacing = 2;
            this.customKeyboard1.TabIndex = 4;
            this.customKeyboard1.TechPassword = null;
            this.customKeyboard1.Text = "customKeyboard1";
            this.customKeyboard1.UseGradient = false;
            this.customKeyboard1.UserPassword = null;
            this.customKeyboard1.UseTheme = false;
            this.customKeyboard1.OnKeyPreview += new CustomKeyboard.KeyPreviewHandler(this.customKeyboard1_OnKeyPreview);
            // 
            // ucKeyboard
            // 
            this.AutoScaleDimensions = new SizeF(120f, 120f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.Controls.Add(this.customKeyboard1);
            this.Controls.Add(this.editBox1);
            this.Controls.Add(this.headerControl1);
            this.Name = "ucKeyboard";
            this.Size = new Size(547, 374);
            this.ResumeLayout(false);
        }
    }
}
