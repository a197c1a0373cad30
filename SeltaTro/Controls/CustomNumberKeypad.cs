/*
 * Builds a numeric entry keypad on CustomKeyboard as a four-column grid. Twelve character keys
 * fill columns 0 to 2, and four command keys fill column 3. The Key* properties only hold colors;
 * InitializeKeyboard copies them into each KeyboardKey as it builds the set and then hands over to
 * the base keyboard.
 */
#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SeltaTro.Controls
{
    public class CustomNumberKeypad : CustomKeyboard
    {
        #region Private Fields

        private IContainer components = null;
        private Color _KeyBorderColor = Color.Black;
        private int _KeyBorderWidth = 0;
        private Color _KeyColor = Color.White;
        private Color _KeyColorPressed = Color.Black;
        private Color _KeyTextColor = Color.Black;
        private Color _KeyTextColorPressed = Color.White;
        /// <summary>
        /// The characters the keys send, in reading order. The loop places them three per row, so
        /// rows 0 to 3 read "1 2 3", "4 5 6", "7 8 9" and "- 0 .". A thirteenth entry would start
        /// row 4, below the four command keys.
        /// </summary>
        private string[] keys = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "-", "0", "." };

        #endregion

        #region Constructor

        public CustomNumberKeypad()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// These colors are read only in InitializeKeyboard, so setting them after it has run does
        /// not restyle keys already in Keys.
        /// </summary>
        public Color KeyBorderColor
        {
            get { return _KeyBorderColor; }
            set { _KeyBorderColor = value; }
        }

        public int KeyBorderWidth
        {
            get { return _KeyBorderWidth; }
            set { _KeyBorderWidth = value; }
        }

        public Color KeyColor
        {
            get { return _KeyColor; }
            set { _KeyColor = value; }
        }

        public Color KeyColorPressed
        {
            get { return _KeyColorPressed; }
            set { _KeyColorPressed = value; }
        }

        public Color KeyTextColor
        {
            get { return _KeyTextColor; }
            set { _KeyTextColor = value; }
        }

        public Color KeyTextColorPressed
        {
            get { return _KeyTextColorPressed; }
            set { _KeyTextColorPressed = value; }
        }

        #endregion

        #region Overridden Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// All sixteen keys are added to the inherited Keys collection before
        /// base.InitializeKeyboard runs.
        /// </summary>
        protected override void InitializeKeyboard()
        {
            // set number of columns
            Columns = 4;

            // create a set of keys
            int col = 0;
            int row = 0;

            KeyboardKey key;

            for (int i = 0; i < keys.Length; i++)
            {
                key = new KeyboardKey();

                key.KeyStrokes = keys[i];
                key.Row = row;
                // Post-increment: the key takes the current column, then col advances, and
                // reaching 3 wraps back to column 0 on the next row. For example, "3" (i = 2) gets
                // column 2, col becomes 3, and "4" starts row 1.
                key.Column = col++;
                key.BorderColor = KeyBorderColor;
                key.BorderWidth = KeyBorderWidth;
                key.ButtonColor = KeyColor;
                key.ButtonColorPressed = KeyColorPressed;
                key.TextColor = KeyTextColor;
                key.TextColorPressed = KeyTextColorPressed;

                if (col == 3)
                {
                    col = 0;
                    row++;
                }

                Keys.Add(key);
            }

            // set clear key
            key = new KeyboardKey();

            // Command keys use column 3, which the digit loop never fills, one per row from 0 to
            // 3.
            key.Caption = "CLEAR";
            key.SpecialKey = KeyboardKey.SpecialKeyCode.CLEAR;
            key.Row = 0;
            key.Column = 3;
            key.BorderColor = KeyBorderColor;
            key.BorderWidth = KeyBorderWidth;
            key.ButtonColor = KeyColor;
            key.ButtonColorPressed = KeyColorPressed;
            key.TextColor = KeyTextColor;
            key.TextColorPressed = KeyTextColorPressed;

            Keys.Add(key);

            // set delete key
            key = new KeyboardKey();

            key.Caption = "BACKSPACE";
            key.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
            key.Row = 1;
            key.Column = 3;
            key.BorderColor = KeyBorderColor;
            key.BorderWidth = KeyBorderWidth;
            key.ButtonColor = KeyColor;
            key.ButtonColorPressed = KeyColorPressed;
            key.TextColor = KeyTextColor;
            key.TextColorPressed = KeyTextColorPressed;

            Keys.Add(key);

            // set cancel key
            key = new KeyboardKey();

            key.Caption = "CANCEL";
            key.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
            key.Row = 2;
            key.Column = 3;
            // CANCEL and ENTER use fixed red and green button colors with white text.
            // TextColorPressed is not set for them, so it keeps whatever KeyboardKey starts with.
            key.BorderWidth = KeyBorderWidth;
            key.ButtonColor = Color.DarkRed;
            key.ButtonColorPressed = Color.Red;
            key.BorderColor = KeyBorderColor;
            key.TextColor = Color.White;

            Keys.Add(key);

            // set enter key
            key = new KeyboardKey();

            key.Caption = "ENTER";
            key.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
            key.Row = 3;
            key.Column = 3;
            key.BorderWidth = KeyBorderWidth;
            key.ButtonColor = Color.DarkGreen;
            key.ButtonColorPressed = Color.Lime;
            key.BorderColor = KeyBorderColor;
            key.TextColor = Color.White;

            Keys.Add(key);

            // continue with base method
            base.InitializeKeyboard();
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
