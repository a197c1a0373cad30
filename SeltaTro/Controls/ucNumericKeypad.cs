/*
 * Numeric entry panel made of a header caption, a text box and an on-screen keypad. One KeyPress
 * filter lets only digits, backspace, minus and at most one decimal point into the text. Enter
 * parses the text and raises the numeric event, then the string event; Escape raises the cancel
 * event. Callers prepare the panel through SetupKeyboard, which sets the caption, the mode and
 * optional starting text, and then wait for one of the three events. Keypad input is routed back
 * into the text box by focusing it again before each key is handled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;

namespace SeltaTro.Controls
{
    /// <summary>
    /// A control which replicates a Numeric Keyboard for dealing with numbers
    /// </summary>
    public class ucNumericKeypad : UserControl
    {
        /// <summary>
        /// Function used to pass the one parameter, the numeric string typed
        /// </summary>
        /// <param name="Number"></param>
        public delegate void EnterSelected(double Number);
        /// <summary>
        /// Delgate used to pass the string to the selected object
        /// </summary>
        /// <param name="Number"></param>
        public delegate void EnterSelectedString(string Number);
        /// <summary>
        /// Function used to pass the cancel event up to the calling application
        /// </summary>
        public delegate void CancelSelected();
        /// <summary>
        /// The type of number to calculate
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// Process an Integer
            /// </summary>
            Integer,
            /// <summary>
            /// Process a Numeric Number
            /// </summary>
            Numeric
        }

        private System.Windows.Forms.TextBox TextBox;
        private HeaderControl HeaderControl;
        /// <summary>
        /// Disabled while setup runs and while the Enter or Escape events are raised, so its
        /// buttons cannot feed more keys until the handlers return; a finally block turns it back
        /// on.
        /// </summary>
        private CustomNumberKeypad NumberKeypad;
        private System.ComponentModel.IContainer components = null;

        public ucNumericKeypad()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The entered event
        /// </summary>
        public event EnterSelected OnEnterPressed;
        /// <summary>
        /// The string entered event
        /// </summary>
        public event EnterSelectedString OnEnterPressedString;
        /// <summary>
        /// THe cancelled event
        /// </summary>
        public event CancelSelected OnCancelPressed;
        /// <summary>
        /// Get Or Set the Header Font
        /// </summary>
        public Font HeaderFont
        {
            get { return HeaderControl.Font; }
            set { HeaderControl.Font = value; }
        }
        /// <summary>
        /// Get or Set the Gradient Start Color
        /// </summary>
        public Color HeaderGradiantStart
        {
            get
            {
                return this.HeaderControl.GradientStart;
            }
            set
            {
                this.HeaderControl.GradientStart = value;
            }
        }
        /// <summary>
        /// Get or Set the Gradient End Color
        /// </summary>
        public Color HeaderGradiantEnd
        {
            get
            {
                return this.HeaderControl.GradientEnd;
            }
            set
            {
                this.HeaderControl.GradientEnd = value;
            }
        }
        /// <summary>
        /// Get or Set the Header Text Caption
        /// </summary>
        public string HeaderText
        {
            get
            {
                return this.HeaderControl.Text;
            }
            set
            {
                this.HeaderControl.Text = value;
            }
        }
        /// <summary>
        /// Get or Set the Header Text Color
        /// </summary>
        public Color HeaderTextColor
        {
            get
            {
                return this.HeaderControl.HighlightColor;
            }
            set
            {
                this.HeaderControl.HighlightColor = value;
            }
        }
        /// <summary>
        /// Get or Set the Text box text
        /// </summary>
        public string TextBoxText
        {
            get { return this.TextBox.Text; }
            set { this.TextBox.Text = value; }
        }
        /// <summary>
        /// Get or Set the Text Box Font
        /// </summary>
        public Font TextBoxFont
        {
            get { return this.TextBox.Font; }
            set { this.TextBox.Font = value; }
        }
        /// <summary>
        /// Get or Set the Text Box MaxLength
        /// </summary>
        public int TextBoxMaxLength
        {
            get { return this.TextBox.MaxLength; }
            set { this.TextBox.MaxLength = value; }
        }
        /// <summary>
        /// Get or Set the Text Box PasswordCharacter
        /// </summary>
        public char PasswordChar
        {
            get
            {
                // When no text box exists yet this returns '\0', the TextBox value that means no
                // masking.
                if (this.TextBox != null)
                {
                    return this.TextBox.PasswordChar;
                }
                else return '\0';
            }
            set
            {
                if (this.TextBox != null)
                {
                    this.TextBox.PasswordChar = value;
                }
            }
        }
        /// <summary>
        /// Get or Set the Keypad Mode
        /// </summary>
        public Mode KeypadMode
        {
            // Auto property with no initializer, so it starts as Integer, the first enum member,
            // until SetupKeyboard or a caller sets it; only the '.' rule in the KeyPress filter
            // reads it.
            get;
            set;
        }
        /// <summary>
        /// Clear the contents of the textbox
        /// </summary>
        public void ClearText()
        {
            // Any exception is traced instead of raised, so callers such as SetupKeyboard carry on
            // with their remaining steps.
            try
            {
                this.TextBox.Text = String.Empty;
                this.TextBox.Focus();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Setup the Keyboard
        /// </summary>
        /// <param name="Header">What Caption Does the header show</param>
        /// <param name="Mode">What Mode is the Keypad</param>
        public void SetupKeyboard(string Header, ucNumericKeypad.Mode Mode)
        {
            try
            {
                // The keypad stays disabled while the text, caption and mode change, and the
                // finally block turns it back on even when a step throws.
                this.NumberKeypad.Enabled = false;
                ClearText();
                this.HeaderControl.Text = Header;
                this.KeypadMode = Mode;
                this.TextBox.Focus();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                this.NumberKeypad.Enabled = true;
            }
        }
        /// <summary>
        /// Setup the Keyboard
        /// </summary>
        /// <param name="Header">What Caption Does the header show</param>
        /// <param name="Mode">What Mode is the Keypad</param>
        /// <param name="DefaultText">What Value should the Textbox begin with</param>
        public void SetupKeyboard(string Header, ucNumericKeypad.Mode Mode, string DefaultText)
        {
            try
            {
                this.NumberKeypad.Enabled = false;
                ClearText();
                this.TextBox.Text = DefaultText;
                // Puts the caret at the end of the default text so typed digits are appended; for
                // example, default "25" gives SelectionStart 2, and typing 0 yields "250".
                this.TextBox.SelectionStart = this.TextBox.Text.Length;
                this.TextBox.SelectionLength = 0;
                this.HeaderControl.Text = Header;
                this.KeypadMode = Mode;
                this.TextBox.Focus();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                this.NumberKeypad.Enabled = true;
            }
        }
        /// <summary>
        /// Mouse Down Event on Keyboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumberKeypad_MouseDown(object sender, MouseEventArgs e)
        {
            // Keeps focus on the text box when a keypad button is pressed, so typing continues to
            // land there.
            if (!this.TextBox.Focused)
            {
                this.TextBox.Focus();
            }
        }
        /// <summary>
        /// On Key Preview Event for Keyboard
        /// </summary>
        /// <param name="args"></param>
        private void NumberKeypad_OnKeyPreview(KeyPreviewArgs args)
        {
            if (!this.TextBox.Focused)
            {
                this.TextBox.Focus();
            }
            // The keypad's CLEAR key empties the text directly instead of going through the
            // KeyPress filter.
            if (args.key.SpecialKey == KeyboardKey.SpecialKeyCode.CLEAR)
            {
                this.TextBox.Text = String.Empty;
            }
        }
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            Trace.WriteLine("test");
        }
        private void ucNumericKeypad_KeyPress(object sender, KeyPressEventArgs e)
        {
            // One filter serves the text box, the keypad, the header and this control, all wired
            // in InitializeComponent; setting e.Handled blocks the character, and leaving it false
            // lets it through.
            try
            {
                if (!this.TextBox.Focused)
                {
                    this.TextBox.Focus();
                }
                // Digits always pass, in both modes and at any position.
                if (Char.IsDigit(e.KeyChar))
                {
                    return;
                }
                switch (e.KeyChar)
                {
                    // Backspace (8) passes unfiltered so editing keeps working.
                    case (char)08:
                        break;
                    case (char)13:
                        // Disabled before the events fire, so handlers (for example ones that open
                        // another form) run while the keypad ignores input; the finally at the end
                        // turns it back on, also after the return on a parse error.
                        this.NumberKeypad.Enabled = false;
                        double result = 0;
                        try
                        {
                            // Parses with the invariant number format, matching the '.' the
                            // keypad accepts. Empty text or a
                            // lone "-" or "." throws here, shows the error dialog and raises no
                            // event.
                            result = Convert.ToDouble(this.TextBox.Text, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            SeltaTro.Forms.MessageDialog.ShowMessage("Error", "Invalid Character In Text Box");
                            return;
                        }
                        // Numeric subscribers run first, and string subscribers then get the raw
                        // text; for example, "007" gives 7.0 and then "007".
                        if (OnEnterPressed != null)
                        {
                            OnEnterPressed(result);
                        }
                        if (OnEnterPressedString != null)
                        {
                            OnEnterPressedString(this.TextBox.Text);
                        }
                        break;
                    // Escape (27) raises only the cancel event and leaves the text as it was.
                    case (char)27:
                        this.NumberKeypad.Enabled = false;
                        if (this.OnCancelPressed != null)
                        {
                            this.OnCancelPressed();
                        }
                        break;
                    // Minus is accepted anywhere and any number of times; text like "1-2" is only
                    // rejected by the parse when Enter is pressed.
                    case '-':
                        break;
                    case '.':
                        // A second point is blocked, and Integer mode blocks every point: in
                        // Numeric mode, "3.1" followed by '.' is refused, and in Integer mode even
                        // "3" followed by '.' is refused.
                        if (this.TextBox.Text.IndexOf('.') >= 0 || this.KeypadMode == Mode.Integer)
                        {
                            e.Handled = true;
                        }
                        break;
                    // Letters, spaces and all other symbols are swallowed.
                    default:
                        e.Handled = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                // Runs after every character, not only Enter and Escape, so the keypad is also
                // turned back on after digit keys and after any traced exception.
                this.NumberKeypad.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added fill-first because WinForms docks from the back of the z-order:
        /// HeaderControl takes the top strip, TextBox sits under it, and NumberKeypad fills what is
        /// left, matching the designer locations 0, 43 and 82.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextBox = new System.Windows.Forms.TextBox();
            this.NumberKeypad = new CustomNumberKeypad();
            this.HeaderControl = new HeaderControl();
            this.SuspendLayout();
            // 
            // TextBox
            // 
            this.TextBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.TextBox.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.TextBox.Location = new System.Drawing.Point(0, 43);
            this.TextBox.Name = "TextBox";
            this.TextBox.Size = new System.Drawing.Size(640, 39);
            this.TextBox.TabIndex = 4;
            this.TextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyUp);
            this.TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ucNumericKeypad_KeyPress);
            // 
            // NumberKeypad
            // 
            this.NumberKeypad.BackColor = System.Drawing.Color.Transparent;
            this.NumberKeypad.Columns = 4;
            this.NumberKeypad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumberKeypad.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.NumberKeypad.GradientStart = System.Drawing.Color.RoyalBlue;
            this.NumberKeypad.Location = new System.Drawing.Point(0, 82);
            this.NumberKeypad.Name = "NumberKeypad";
            this.NumberKeypad.Radius = 8;
            this.NumberKeypad.Rows = 4;
            this.NumberKeypad.Size = new System.Drawing.Size(640, 398);
            this.NumberKeypad.Spacing = 2;
            this.NumberKeypad.TabIndex = 5;
            this.NumberKeypad.TechPassword = null;
            this.NumberKeypad.Text = "numberKeypad1";
            this.NumberKeypad.Timer = 0;
            this.NumberKeypad.UseGradient = false;
            this.NumberKeypad.UserPassword = null;
            this.NumberKeypad.UseTheme = true;
            this.NumberKeypad.OnKeyPreview += new CustomKeyboard.KeyPreviewHandler(this.NumberKeypad_OnKeyPreview);
            this.NumberKeypad.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberKeypad_MouseDown);
            this.NumberKeypad.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ucNumericKeypad_KeyPress);
            // 
            // HeaderControl
            // 
            this.HeaderControl.ArrowColor = System.Drawing.Color.Green;
            this.HeaderControl.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.HeaderControl.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.HeaderControl.BorderColor = System.Drawing.Color.Black;
            this.HeaderControl.BorderWidth = 2;
            this.HeaderControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderControl.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
            this.HeaderControl.ForeColor = System.Drawing.Color.White;
            this.HeaderControl.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.HeaderControl.GradientStart = System.Drawing.Color.RoyalBlue;
            this.HeaderControl.HighlightColor = System.Drawing.Color.White;
            this.HeaderControl.Icon = null;
            this.HeaderControl.Location = new System.Drawing.Point(0, 0);
            this.HeaderControl.Name = "HeaderControl";
            this.HeaderControl.Offset = 1;
            this.HeaderControl.Orientation = SeltaTro.Controls.HeaderControl.ButtonBarOrientation.Horizontal;
            this.HeaderControl.SelectedItemIndex = 0;
            this.HeaderControl.ShadowColor = System.Drawing.Color.DimGray;
            this.HeaderControl.ShowCloseButton = false;
            this.HeaderControl.Size = new System.Drawing.Size(640, 43);
            this.HeaderControl.TabIndex = 3;
            this.HeaderControl.Text = "Header";
            this.HeaderControl.TextStyle = SeltaTro.TextStyle.Shadow;
            this.HeaderControl.UseTheme = false;
            this.HeaderControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ucNumericKeypad_KeyPress);
            // 
            // ucNumericKeypad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.NumberKeypad);
            this.Controls.Add(this.TextBox);
            this.Controls.Add(this.HeaderControl);
            this.Name = "ucNumericKeypad";
            this.Size = new System.Drawing.Size(640, 480);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ucNumericKeypad_KeyPress);
            this.ResumeLayout(false);
        }
    }
}
