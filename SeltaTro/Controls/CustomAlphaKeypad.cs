/*
 * A three-layout touch keyboard (lower case, upper case and symbols) built on CustomKeyboard,
 * which holds the Keys collection, the grid size and file loading and saving. Whenever Mode
 * changes, InitializeKeyboard clears the keys and loads the layout file for the new mode. If that
 * file does not exist, it builds the layout from the arrays plus fixed special keys and saves it,
 * so later calls load the file instead. KeyPressed takes the mode-switch keys (SHIFT, ARROW_DOWN,
 * ARROW_UP) and changes Mode. Every other key is passed on to the base class.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SeltaTro.Controls
{
    /// <summary>
    /// Only the layout building and the mode-switch key handling are overridden; drawing and
    /// ordinary key output stay with CustomKeyboard.
    /// </summary>
    public class CustomAlphaKeypad : SeltaTro.Controls.CustomKeyboard
    {
        /// <summary>
        /// This directory is created if missing at the start of every InitializeKeyboard call. The
        /// three default template paths point inside it, so SaveToFile has a folder to write into
        /// on first use.
        /// </summary>
        private const string KeyboardPath = @"\NAND_FLASH\EXTERN\KEYBOARDS";
        private System.ComponentModel.IContainer components = default(System.ComponentModel.IContainer);
        /// <summary>
        /// Standard dispose pattern: the components container is released only on an explicit
        /// Dispose (disposing true), never from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //Always call the base form dispose
            if (disposing && components != null)
            {
                // The components null check matters because the field can be null between the
                // constructor's reset and InitializeComponent.
                components.Dispose();
            }
            // The base class must still run its own cleanup whether or not components existed.
            base.Dispose(disposing);
        }

        /// <summary>
        /// This only creates the container that Dispose later releases; no child controls are
        /// created here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// The lower-case grid is 3 rows by 10 columns. Empty strings mark cells that are skipped,
        /// so special keys can fill them. For example, row 2 columns 7 and 8 are left for the
        /// two-column BACKSPACE key.
        /// </summary>
        string[,] alpha_keys = new string[,]{{"q", "w", "e", "r", "t", "y", "u", "i", "o", "p"},
                       		{"a", "s", "d", "f", "g", "h", "j", "k", "l", ","},
                       		{"z", "x", "c", "v", "b", "n", "m", "", "", "."}};
        /// <summary>
        /// Same 3 by 10 shape and same empty cells as alpha_keys, so the same special-key positions
        /// fit both layouts.
        /// </summary>
        string[,] shift_keys = new string[,]{{"Q", "W", "E", "R", "T", "Y", "U", "I", "O", "P"},
                       		{"A", "S", "D", "F", "G", "H", "J", "K", "L", ","},
                       		{"Z", "X", "C", "V", "B", "N", "M", "", "", "."}};
        /// <summary>
        /// The symbol grid is 4 rows by 10 columns. Its empty cells at row 2 columns 6 and 7 take
        /// the brace keys. Its empty cells at row 3 columns 8 and 9 take BACKSPACE.
        /// </summary>
        string[,] symbol_keys = new string[,]{{"1","2","3","4","5","6","7","8","9","0"},
                       		{"!","@","#","$","%","^","&","*","(",")"},
                       		{"~",".","-","_","+","=","","",":",";"},
                       		{"|","\\","/","?","\"","'","<",">","",""}};

        /// <summary>
        /// The six key style fields are copied onto each generated key. They only affect layouts
        /// built in code, not layouts loaded from a template file.
        /// </summary>
        Color _KeyBorderColor = Color.Black;
        int _KeyBorderWidth = 0;
        Color _KeyColor = Color.White;
        Color _KeyColorPressed = Color.Black;
        Color _KeyTextColor = Color.Black;
        Color _KeyTextColorPressed = Color.White;
        /// <summary>
        /// Starting in Shift means the first layout built or loaded is the upper-case one. Because
        /// the Mode setter only rebuilds on a change, assigning Shift again does nothing.
        /// </summary>
        AlphaKeypad.KeyboardMode _Mode = AlphaKeypad.KeyboardMode.Shift;
        /// <summary>
        /// Default file for Shift mode, read through AlphaKeyboardTemplate.
        /// </summary>
        string _AlphaKeyboardTemplate = @"\NAND_FLASH\EXTERN\KEYBOARDS\UC_KEYBOARD_UPPER_CASE.KB";
        /// <summary>
        /// Default file for Alpha mode, read through LowerCaseKeyboardTemplate.
        /// </summary>
        string _LowerCaseKeyboardTemplate = @"\NAND_FLASH\EXTERN\KEYBOARDS\UC_KEYBOARD_LOWER_CASE.KB";
        string _SymbolKeyboardTemplate = @"\NAND_FLASH\EXTERN\KEYBOARDS\UC_KEYBOARD_SYMBOL_KEYS.KB";
        /// <summary>
        /// The constructor does not build any keys itself; the layout comes from InitializeKeyboard
        /// when Mode changes or when the base class calls it.
        /// </summary>
        public CustomAlphaKeypad()
        {
            // Resetting to null before InitializeComponent leaves a fresh Container as the only
            // one the control owns.
            this.components = null;
            this.InitializeComponent();
        }
        /// <summary>
        /// Painting is left entirely to CustomKeyboard; this override adds nothing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        /// <summary>
        /// Changing a style property does not rebuild the keys. A new colour only shows on the next
        /// rebuild, and only if that rebuild generates keys rather than loading a saved file.
        /// </summary>
        public Color KeyBorderColor { get { return _KeyBorderColor; } set { _KeyBorderColor = value; } }
        public int KeyBorderWidth { get { return _KeyBorderWidth; } set { _KeyBorderWidth = value; } }
        public Color KeyColor { get { return _KeyColor; } set { _KeyColor = value; } }
        public Color KeyColorPressed { get { return _KeyColorPressed; } set { _KeyColorPressed = value; } }
        public Color KeyTextColor { get { return _KeyTextColor; } set { _KeyTextColor = value; } }
        public Color KeyTextColorPressed { get { return _KeyTextColorPressed; } set { _KeyTextColorPressed = value; } }
        /// <summary>
        /// The layout is rebuilt and repainted only when the value actually changes. Setting the
        /// current mode skips both InitializeKeyboard and Refresh.
        /// </summary>
        public AlphaKeypad.KeyboardMode Mode { get { return _Mode; } set { if (_Mode != value) { _Mode = value; InitializeKeyboard(); Refresh(); } } }


        /// <summary>
        /// Mode-switch keys are handled here and are not forwarded to the base class, so they
        /// produce no key strokes.
        /// </summary>
        protected override void KeyPressed(SeltaTro.Controls.KeyboardKey key)
        {
            switch (key.SpecialKey)
            {
                // The "?123" key carries ARROW_DOWN and opens the symbol layout.
                case KeyboardKey.SpecialKeyCode.ARROW_DOWN:
                    this.Mode = AlphaKeypad.KeyboardMode.Symbols;
                    break;
                // The "ABC" key on the symbol layout carries ARROW_UP and always returns to lower
                // case (Alpha), not to Shift.
                case KeyboardKey.SpecialKeyCode.ARROW_UP:
                    this.Mode = AlphaKeypad.KeyboardMode.Alpha;
                    break;
                // SHIFT toggles between Alpha and Shift. From any mode other than Alpha, including
                // Symbols, it goes to Alpha.
                case KeyboardKey.SpecialKeyCode.SHIFT:
                    if (this.Mode == AlphaKeypad.KeyboardMode.Alpha)
                        this.Mode = AlphaKeypad.KeyboardMode.Shift;
                    else
                        this.Mode = AlphaKeypad.KeyboardMode.Alpha;
                    break;
                // Letters, symbols and the remaining special keys (SPACE, BACKSPACE, CLEAR,
                // ESCAPE, ENTER, braces) are handled by CustomKeyboard.
                default:
                    base.KeyPressed(key);
                    break;
            }
        }

        /// <summary>
        /// Template paths are read at the next rebuild only. Alpha mode uses
        /// LowerCaseKeyboardTemplate, and Shift mode uses AlphaKeyboardTemplate. Pointing a
        /// property at a file that does not yet exist causes a generated layout to be saved there.
        /// </summary>
        public string AlphaKeyboardTemplate { get { return _AlphaKeyboardTemplate; } set { _AlphaKeyboardTemplate = value; } }
        public string LowerCaseKeyboardTemplate { get { return _LowerCaseKeyboardTemplate; } set { _LowerCaseKeyboardTemplate = value; } }
        public string SymbolKeyboardTemplate { get { return _SymbolKeyboardTemplate; } set { _SymbolKeyboardTemplate = value; } }

        /// <summary>
        /// Exactly one of the three mode blocks runs. Each loads its template if the file exists,
        /// or generates and saves it. The file is therefore a cache: once written, later changes to
        /// the arrays or key colours have no effect until the file is removed.
        /// </summary>
        protected override void InitializeKeyboard()
        {
            try
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so the control leaves
                // update mode even if directory creation, loading or saving throws.
                this.BeginUpdate();
                //make sure our default path exists
                if (!System.IO.Directory.Exists(KeyboardPath)) System.IO.Directory.CreateDirectory(KeyboardPath);

                // Clearing before any branch ensures that a mode change never leaves keys from the
                // previous layout, both for LoadFromFile and for generated keys.
                this.Keys.Clear();
                KeyboardKey key;
                //generate alpha keyboard
                if (this.Mode == AlphaKeypad.KeyboardMode.Alpha)
                {
                    // A saved layout takes priority, and nothing below is generated in that case.
                    if (System.IO.File.Exists(this.LowerCaseKeyboardTemplate))
                        this.LoadFromFile(this.LowerCaseKeyboardTemplate);
                    else
                    {
                        // Rows = 3 array rows + 1 extra row for the special keys, giving 4.
                        // Columns = 10, so the bottom row holds five keys two columns wide
                        // (columns 0, 2, 4, 6 and 8).
                        this.Rows = alpha_keys.GetLength(0) + 1;
                        this.Columns = alpha_keys.GetLength(1);
                        // Each array cell maps directly to the key's grid position. For example,
                        // alpha_keys[1, 2] = "d" becomes a key at Row 1, Column 2.
                        for (int Row = 0; Row < alpha_keys.GetLength(0); Row++)
                        {
                            for (int Column = 0; Column < alpha_keys.GetLength(1); Column++)
                            {
                                string s = alpha_keys[Row, Column];
                                // Empty cells create no key, leaving the space for the special
                                // keys added below.
                                if (!String.IsNullOrEmpty(s))
                                {
                                    key = new KeyboardKey();
                                    key.BorderColor = this.KeyBorderColor;
                                    key.BorderWidth = this.KeyBorderWidth;
                                    key.ButtonColor = this.KeyColor;
                                    key.ButtonColorPressed = this.KeyColorPressed;
                                    key.TextColor = this.KeyTextColor;
                                    key.TextColorPressed = this.KeyTextColorPressed;
                                    key.KeyStrokes = s;
                                    key.Row = Row;
                                    key.Column = Column;
                                    if (s == " ")
                                        key.Width = 2;
                                    this.Keys.Add(key);
                                }
                            }
                        }
                        // The bottom row (Row 3) is filled left to right as CANCEL at column 0,
                        // SHIFT at 2, SPACE at 4, ?123 at 6 and ENTER at 8. Each has Width 2, so
                        // together they cover all 10 columns.
                        key = new KeyboardKey();
                        key.Caption = "SHIFT";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.SHIFT;
                        key.Row = 3;
                        key.Column = 2;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        // BACKSPACE fills the two empty cells at the end of row 2 (columns 7 and
                        // 8), next to the "." at column 9.
                        key = new KeyboardKey();
                        key.Caption = "BACKSPACE";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
                        key.Row = 2;
                        key.Column = 7;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "SPACE";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.SPACE;
                        key.Row = 3;
                        key.Column = 4;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "?123";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ARROW_DOWN;
                        key.Row = 3;
                        key.Column = 6;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);
			
                        // CANCEL and ENTER use fixed red and green colours and white text instead
                        // of the configurable key colours. Only their border settings follow the
                        // properties.
                        key = new KeyboardKey();
                        key.Caption = "CANCEL";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
                        key.Row = 3;
                        key.Column = 0;
                        key.Width = 2;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = Color.DarkRed;
                        key.ButtonColorPressed = Color.Red;
                        key.BorderColor = this.KeyBorderColor;
                        key.TextColor = Color.White;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "ENTER";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
                        key.Row = 3;
                        key.Column = 8;
                        key.Width = 2;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = Color.DarkGreen;
                        key.ButtonColorPressed = Color.Lime;
                        key.BorderColor = this.KeyBorderColor;
                        key.TextColor = Color.White;
                        // This is the last key added before the layout is saved, so the saved file
                        // contains the full 4-row layout.
                        this.Keys.Add(key);

                        //save our new keyboard
                        this.SaveToFile(this.LowerCaseKeyboardTemplate);
                    }
                }
                //generate shift keyboard
                if (this.Mode == AlphaKeypad.KeyboardMode.Shift)
                {
                    // Same load-or-generate pattern as the Alpha block, but using
                    // AlphaKeyboardTemplate and the upper-case grid.
                    if(System.IO.File.Exists(this.AlphaKeyboardTemplate))
                        this.LoadFromFile(this.AlphaKeyboardTemplate);
                    else
                    {
                        // Same 4 by 10 result as the Alpha layout, since shift_keys has the same
                        // shape.
                        this.Rows = shift_keys.GetLength(0) + 1;
                        this.Columns = shift_keys.GetLength(1);
                        for (int Row = 0; Row < shift_keys.GetLength(0); Row++)
                        {
                            for (int Column = 0; Column < shift_keys.GetLength(1); Column++)
                            {
                                string s = shift_keys[Row, Column];
                                if (!String.IsNullOrEmpty(s))
                                {
                                    key = new KeyboardKey();
                                    key.BorderColor = this.KeyBorderColor;
                                    key.BorderWidth = this.KeyBorderWidth;
                                    key.ButtonColor = this.KeyColor;
                                    key.ButtonColorPressed = this.KeyColorPressed;
                                    key.TextColor = this.KeyTextColor;
                                    key.TextColorPressed = this.KeyTextColorPressed;
                                    key.KeyStrokes = s;
                                    key.Row = Row;
                                    key.Column = Column;
                                    if (s == " ")
                                        key.Width = 2;
                                    this.Keys.Add(key);
                                }
                            }
                        }
                        // The special keys here have the same positions, sizes and colours as in
                        // the Alpha layout, so switching with SHIFT only changes the letters.
                        key = new KeyboardKey();
                        key.Caption = "SHIFT";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.SHIFT;
                        key.Row = 3;
                        key.Column = 2;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "BACKSPACE";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
                        key.Row = 2;
                        key.Column = 7;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "SPACE";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.SPACE;
                        key.Row = 3;
                        key.Column = 4;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "?123";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ARROW_DOWN;
                        key.Row = 3;
                        key.Column = 6;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);
			
                        key = new KeyboardKey();
                        key.Caption = "CANCEL";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
                        key.Row = 3;
                        key.Column = 0;
                        key.Width = 2;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = Color.DarkRed;
                        key.ButtonColorPressed = Color.Red;
                        key.BorderColor = this.KeyBorderColor;
                        key.TextColor = Color.White;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "ENTER";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
                        key.Row = 3;
                        key.Column = 8;
                        key.Width = 2;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = Color.DarkGreen;
                        key.ButtonColorPressed = Color.Lime;
                        key.BorderColor = this.KeyBorderColor;
                        key.TextColor = Color.White;
                        this.Keys.Add(key);

                        //save our new keyboard
                        this.SaveToFile(this.AlphaKeyboardTemplate);
                    }
                }
                //generate symbols keyboard
                if (this.Mode == AlphaKeypad.KeyboardMode.Symbols)
                {
                    // The symbol layout is loaded from SymbolKeyboardTemplate when it exists;
                    // otherwise it is generated from symbol_keys.
                    if(System.IO.File.Exists(this.SymbolKeyboardTemplate))
                        this.LoadFromFile(this.SymbolKeyboardTemplate);
                    else
                    {
                        // Rows = 4 symbol rows + 1 special row, giving 5, with 10 columns. The
                        // special row is Row 4, not Row 3 as in the letter layouts.
                        this.Rows = symbol_keys.GetLength(0) + 1;
                        this.Columns = symbol_keys.GetLength(1);
                        for (int Row = 0; Row < symbol_keys.GetLength(0); Row++)
                        {
                            for (int Column = 0; Column < symbol_keys.GetLength(1); Column++)
                            {
                                string s = symbol_keys[Row, Column];
                                if (!String.IsNullOrEmpty(s))
                                {
                                    key = new KeyboardKey();
                                    key.BorderColor = this.KeyBorderColor;
                                    key.BorderWidth = this.KeyBorderWidth;
                                    key.ButtonColor = this.KeyColor;
                                    key.ButtonColorPressed = this.KeyColorPressed;
                                    key.TextColor = this.KeyTextColor;
                                    key.TextColorPressed = this.KeyTextColorPressed;
                                    key.KeyStrokes = s;
                                    key.Row = Row;
                                    key.Column = Column;
                                    if (s == " ")
                                        key.Width = 2;
                                    this.Keys.Add(key);
                                }
                            }
                        }
                        // ABC sits at row 4 column 6, the same column as ?123 on the letter
                        // layouts, so the switch key stays in place between modes.
                        key = new KeyboardKey();
                        key.Caption = "ABC";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ARROW_UP;
                        key.Row = 4;
                        key.Column = 6;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        // The bottom row is CANCEL at 0, CLEAR at 2, SPACE at 4, ABC at 6 and
                        // ENTER at 8, each two columns wide. CLEAR takes the place SHIFT has on
                        // the letter layouts, so this layout has no SHIFT key.
                        key = new KeyboardKey();
                        key.Caption = "CLEAR";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.CLEAR;
                        key.Row = 4;
                        key.Column = 2;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        // BACKSPACE here fills the empty cells at the end of row 3 (columns 8 and
                        // 9).
                        key = new KeyboardKey();
                        key.Caption = "BACKSPACE";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
                        key.Row = 3;
                        key.Column = 8;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "SPACE";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.SPACE;
                        key.Row = 4;
                        key.Column = 4;
                        key.Width = 2;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);
			
                        key = new KeyboardKey();
                        key.Caption = "CANCEL";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
                        key.Row = 4;
                        key.Column = 0;
                        key.Width = 2;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = Color.DarkRed;
                        key.ButtonColorPressed = Color.Red;
                        key.BorderColor = this.KeyBorderColor;
                        key.TextColor = Color.White;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "ENTER";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
                        key.Row = 4;
                        key.Column = 8;
                        key.Width = 2;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = Color.DarkGreen;
                        key.ButtonColorPressed = Color.Lime;
                        key.BorderColor = this.KeyBorderColor;
                        key.TextColor = Color.White;
                        this.Keys.Add(key);

                        // The braces use special key codes rather than KeyStrokes and are one
                        // column wide. They fill the two empty cells at row 2, columns 6 and 7.
                        key = new KeyboardKey();
                        key.Caption = "{";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.LEFT_BRACE;
                        key.Row = 2;
                        key.Column = 6;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        key = new KeyboardKey();
                        key.Caption = "}";
                        key.SpecialKey = KeyboardKey.SpecialKeyCode.RIGHT_BRACE;
                        key.Row = 2;
                        key.Column = 7;
                        key.BorderColor = this.KeyBorderColor;
                        key.BorderWidth = this.KeyBorderWidth;
                        key.ButtonColor = this.KeyColor;
                        key.ButtonColorPressed = this.KeyColorPressed;
                        key.TextColor = this.KeyTextColor;
                        key.TextColorPressed = this.KeyTextColorPressed;
                        this.Keys.Add(key);

                        //save our new keyboard
                        this.SaveToFile(this.SymbolKeyboardTemplate);
                    }
                }
            }
            finally
            {
                // EndUpdate runs on both the success and the failure path.
                this.EndUpdate();
            }
            // The base initialisation runs after the keys are in place and update mode has ended.
            // If anything above threw, it is skipped because the exception leaves the method
            // first.
            base.InitializeKeyboard();
        }
    }
}
