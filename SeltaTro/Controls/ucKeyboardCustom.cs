/*
 * On-screen text entry made of a header label, one text box and a keypad child, with pass-through
 * properties that style them. SetupKeyboard prepares one entry: it clears or preloads the text,
 * sets the header and picks the keypad mode. Key presses from the keypad, the text box and the
 * control itself reach one KeyDown handler. It keeps focus on the text box, turns Enter into
 * OnEnterPressed with the typed text, and turns Escape into OnCancelPressed. The keypad is
 * disabled while these steps run and re-enabled in finally blocks, so it comes back on even after
 * an error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro;


namespace SeltaTro.Controls
{
    public partial class ucKeyboardCustom : UserControl
    {
        public ucKeyboardCustom()
        {
            InitializeComponent();
        }

        #region "Events"

        /// <summary>
        /// Raised when Escape reaches the shared KeyDown handler.
        /// </summary>
        public delegate void CancelSelected();
        public event CancelSelected OnCancelPressed;

        /// <summary>
        /// Receives the text box contents as they are at the moment Enter is handled.
        /// </summary>
        public delegate void EnterSelected(string Text);
        public event EnterSelected OnEnterPressed;

        #endregion


        #region "Properties"
        /// <summary>
        /// Header properties go through label1 and tolerate it being null. Setters then do nothing
        /// and getters return a fallback: a null font, white colours or empty text.
        /// </summary>
        public Font HeaderFont
        {
            get
            {
                if (label1 != null)
                    return label1.Font;
                else
                    return null;
            }
            set
            {
                if (label1 != null)
                    label1.Font = value;
            }
        }

        public Color HeaderBackColor
        {
            get
            {
                if (label1 != null)
                    return label1.BackColor;
                else
                    return Color.White;
            }
            set
            {
                if (label1 != null)
                    label1.BackColor = value;
            }
        }

        /// <summary>
        /// Both gradient properties read and write the one header back colour. For example, setting
        /// Start to Red and then End to Blue leaves the header Blue, and both properties then read
        /// Blue.
        /// </summary>
        public Color HeaderGradiantStart
        {
            get
            {
                return HeaderBackColor;
            }
            set
            {
                HeaderBackColor = value;
            }
        }

        public Color HeaderGradiantEnd
        {
            get
            {
                return HeaderBackColor;
            }
            set
            {
                HeaderBackColor = value;
            }
        }

        public String HeaderText
        {
            get
            {
                if (label1 != null)
                    return label1.Text;
                else
                    return string.Empty;
            }
            set
            {
                if (label1 != null)
                    label1.Text = value;
            }
        }

        public Color HeaderTextColor
        {
            get
            {
                if (label1 != null)
                    return label1.ForeColor;
                else
                    return Color.White;
            }
            set
            {
                if (label1 != null)
                    label1.ForeColor = value;
            }
        }

        /// <summary>
        /// The text box and keypad properties below forward directly, with no null check.
        /// </summary>
        public Font TextBoxFont
        {
            get
            {
                return TextBox.Font;
            }
            set
            {
                TextBox.Font = value;
            }
        }

        public int TextBoxMaxLength
        {
            get
            {
                return TextBox.MaxLength;
            }
            set
            {
                TextBox.MaxLength = value;
            }
        }

        /// <summary>
        /// This is the same keypad setting that SetupKeyboard writes from its KeyboardMode
        /// argument.
        /// </summary>
        public AlphaKeypad.KeyboardMode Mode
        {
            get
            {
                return this.AlphaKeypad.Mode;
            }
            set
            {
                this.AlphaKeypad.Mode = value;
            }
        }

        public Color KeyBorderColor
        {
            get
            {
                return this.AlphaKeypad.KeyBorderColor;
            }
            set
            {
                this.AlphaKeypad.KeyBorderColor = value;
            }
        }

        /// <summary>
        /// Forwards to the keypad's KeyBorderWidth, which the designer sets to 0.
        /// </summary>
        public int KeyBoarderWidth
        {
            get
            {
                return this.AlphaKeypad.KeyBorderWidth;
            }
            set
            {
                this.AlphaKeypad.KeyBorderWidth = value;
            }
        }

        public Color KeyColor
        {
            get
            {
                return this.AlphaKeypad.KeyColor;
            }
            set
            {
                this.AlphaKeypad.KeyColor = value;
            }
        }
        public Color KeyColorPressed
        {
            get
            {
                return this.AlphaKeypad.KeyColorPressed;
            }
            set
            {
                this.AlphaKeypad.KeyColorPressed = value;
            }
        }
        public Color KeyTextColor
        {
            get
            {
                return this.AlphaKeypad.KeyTextColor;
            }
            set
            {
                this.AlphaKeypad.KeyTextColor = value;
            }
        }
        public Color KeyTextColorPressed
        {
            get
            {
                return this.AlphaKeypad.KeyTextColorPressed;
            }
            set
            {
                this.AlphaKeypad.KeyTextColorPressed = value;
            }
        }

        /// <summary>
        /// The three template properties forward to the keypad. The designer gives each one a path,
        /// for the upper-case, lower-case and symbol layouts.
        /// </summary>
        public string AlphaKeyboardTemplate
        {
            get
            {
                return this.AlphaKeypad.AlphaKeyboardTemplate;
            }
            set
            {
                this.AlphaKeypad.AlphaKeyboardTemplate = value;
            }
        }

        public string LowerCaseKeyboardTemplate
        {
            get
            {
                return this.AlphaKeypad.LowerCaseKeyboardTemplate;
            }
            set
            {
                this.AlphaKeypad.LowerCaseKeyboardTemplate = value;
            }
        }

        public string SymbolKeyboardTemplate
        {
            get
            {
                return this.AlphaKeypad.SymbolKeyboardTemplate;
            }
            set
            {
                this.AlphaKeypad.SymbolKeyboardTemplate = value;
            }
        }

        #endregion



        #region "Methods"

        /// <summary>
        /// Errors here are only written to the trace, never rethrown. Focus goes back to the text
        /// box so typed input lands there next.
        /// </summary>
        public void ClearText()
        {
            try
            {
                this.TextBox.Text = string.Empty;
                TextBox.Focus();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Resets the control for a new entry. The keypad stays disabled across the reset and is
        /// re-enabled in finally, even when a step throws.
        /// </summary>
        public void SetupKeyboard(string Header, AlphaKeypad.KeyboardMode KeyboardMode)
        {
            try
            {
                AlphaKeypad.Enabled = false;
                ClearText();
                this.label1.Text = Header;
                AlphaKeypad.Mode = KeyboardMode;
                this.TextBox.Focus();

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
            finally
            {
                AlphaKeypad.Enabled = true;
            }
        }

        /// <summary>
        /// Works like the two-argument overload, but leaves DefaultText in the box for editing.
        /// </summary>
        public void SetupKeyboard(string Header, AlphaKeypad.KeyboardMode KeyboardMode, string DefaultText)
        {
            try
            {
                AlphaKeypad.Enabled = false;
                ClearText();
                this.TextBox.Text = DefaultText;
                // Puts the caret at the end with nothing selected. For example, DefaultText "ABC"
                // gives SelectionStart 3 and SelectionLength 0, so typing appends instead of
                // replacing.
                this.TextBox.SelectionStart = this.TextBox.Text.Length;
                this.TextBox.SelectionLength = 0;
                this.label1.Text = Header;
                AlphaKeypad.Mode = KeyboardMode;
                this.TextBox.Focus();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
            finally
            {
                AlphaKeypad.Enabled = true;
            }
        }

        #endregion



        #region "Event Methods"
        /// <summary>
        /// A mouse press on the keypad pulls focus back to the text box if it has moved away.
        /// </summary>
        private void AlphaKeypad_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (!this.TextBox.Focused)
                    this.TextBox.Focus();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Keypad key previews only restore text box focus; args is not read.
        /// </summary>
        private void AlphaKeypad_OnKeyPreview(KeyPreviewArgs args)
        {
            try
            {
                if (!this.TextBox.Focused)
                    this.TextBox.Focus();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The designer wires this one KeyDown handler to the keypad, the text box and the control
        /// itself, so Enter or Escape from any of them is treated the same way.
        /// </summary>
        private void ucKeyboard_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Focus is restored for every key, not just Enter and Escape.
                if (!this.TextBox.Focused)
                    this.TextBox.Focus();
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        {
                            // The keypad is off while subscribers run. A subscriber's exception is
                            // traced, and the finally block re-enables the keypad after every key,
                            // handled or not.
                            AlphaKeypad.Enabled = false;
                            if (OnEnterPressed != null)
                            {
                                OnEnterPressed(this.TextBox.Text);
                            }

                            break;
                        }
                    case Keys.Escape:
                        {
                            AlphaKeypad.Enabled = false;
                            // With no subscriber, Escape only turns the keypad off and back on.
                            if (OnCancelPressed != null)
                            {
                                OnCancelPressed();
                            }
                            break;
                        }
                }


            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
            finally
            {
                AlphaKeypad.Enabled = true;
            }
        }
        #endregion

    }
}
