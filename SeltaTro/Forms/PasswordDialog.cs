/*
 * A full-screen, borderless modal dialog collects a numeric password from an on-screen keypad or
 * the physical keyboard. GetPassword creates the dialog, sets the keypad timeout from local
 * settings, shows it modally and reads Password from the masked edit box before the dialog is
 * disposed. The constructor builds the controls first and then fills the keypad. When the dialog
 * is shown, theme colors are applied if themes are enabled, and a one-shot timer moves focus to
 * the edit box. The Enter and Escape keys set DialogResult, which ends the modal loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Themes;
using SeltaTro.Utility;

namespace SeltaTro.Forms
{
	/// <summary>
	/// Summary description for PasswordDialog.
	/// </summary>
	public class PasswordDialog : BaseDialog
	{
        private System.Windows.Forms.Timer timer1;
		private HeaderControl headerControl1;
		/// <summary>
		/// Holds the typed text, masks it with '*' and backs the Password property, so whatever it
		/// contains at close is the result.
		/// </summary>
		private EditBox textBox1;
		/// <summary>
		/// Keypad whose Keys collection is filled by InitializeKeyboard; its designer column count
		/// of 3 is replaced with 6 there.
		/// </summary>
		private CustomKeyboard customKeyboard1;
		/// <summary>
		/// Stays null in the initialization shown, which is why Dispose checks it before use.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Read in row-major order, three per row. The empty strings leave blank cells on either
        /// side of "0" in the bottom row.
        /// </summary>
        string[] keys = { "1", "2", "3", 
                          "4", "5", "6", 
                          "7", "8", "9",
                          "",  "0",  "" };

		public PasswordDialog()
		{
			// Must run before InitializeKeyboard, because that method uses customKeyboard1, which
			// only exists after this call.
			InitializeComponent();
            InitializeKeyboard();
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit dispose; the base class is
			// disposed in both cases.
			if (disposing)
			{
				#region components
				if (components != null)
				{
					components.Dispose();
				}
				#endregion
			}
			base.Dispose(disposing);
		}
		#endregion

        #region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.timer1 = new System.Windows.Forms.Timer();
            this.headerControl1 = new HeaderControl();
            this.textBox1 = new EditBox();
            this.customKeyboard1 = new SeltaTro.Controls.CustomKeyboard();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // headerControl1
            // 
            this.headerControl1.ArrowColor = System.Drawing.Color.Black;
            this.headerControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.headerControl1.ArrowColorPressed = System.Drawing.Color.Green;
            this.headerControl1.BorderColor = System.Drawing.Color.Black;
            this.headerControl1.BorderWidth = 0;
            this.headerControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerControl1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
            this.headerControl1.ForeColor = System.Drawing.Color.White;
            this.headerControl1.GradientEnd = System.Drawing.Color.Navy;
            this.headerControl1.GradientStart = System.Drawing.Color.PowderBlue;
            this.headerControl1.HighlightColor = System.Drawing.Color.White;
            this.headerControl1.Icon = null;
            this.headerControl1.Location = new System.Drawing.Point(0, 0);
            this.headerControl1.Name = "headerControl1";
            this.headerControl1.Offset = 2;
            this.headerControl1.Orientation = HeaderControl.ButtonBarOrientation.Horizontal;
            this.headerControl1.SelectedItemIndex = 0;
            this.headerControl1.ShadowColor = System.Drawing.Color.DarkGray;
            this.headerControl1.ShowCloseButton = false;
            this.headerControl1.Size = new System.Drawing.Size(640, 50);
            this.headerControl1.TabIndex = 1;
            this.headerControl1.Text = "Password";
            this.headerControl1.TextStyle = SeltaTro.TextStyle.Flat;
            this.headerControl1.UseTheme = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderColor = System.Drawing.Color.Black;
            this.textBox1.BorderWidth = 0;
            this.textBox1.Caption = null;
            this.textBox1.CursorStyle = SeltaTro.CursorStyle.Vertical;
            this.textBox1.DataType = SeltaTro.EditValueType.Integer;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
            this.textBox1.Keyboard = SeltaTro.KeypoardType.None;
            this.textBox1.Location = new System.Drawing.Point(0, 50);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.SelectionLength = 0;
            this.textBox1.SelectionStart = 0;
            this.textBox1.Size = new System.Drawing.Size(640, 53);
            this.textBox1.TabIndex = 2;
            this.textBox1.UseTheme = false;
            // 
            // customKeyboard1
            // 
            this.customKeyboard1.BackColor = System.Drawing.Color.Transparent;
            this.customKeyboard1.Columns = 3;
            this.customKeyboard1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.customKeyboard1.GradientEnd = System.Drawing.Color.Maroon;
            this.customKeyboard1.GradientStart = System.Drawing.Color.LightCoral;
            this.customKeyboard1.Location = new System.Drawing.Point(0, 103);
            this.customKeyboard1.Name = "customKeyboard1";
            this.customKeyboard1.Radius = 8;
            this.customKeyboard1.Rows = 4;
            this.customKeyboard1.Size = new System.Drawing.Size(640, 377);
            this.customKeyboard1.Spacing = 2;
            this.customKeyboard1.TabIndex = 3;
            this.customKeyboard1.TechPassword = null;
            this.customKeyboard1.Text = "customKeyboard1";
            this.customKeyboard1.Timer = 30;
            this.customKeyboard1.UseGradient = true;
            this.customKeyboard1.UserPassword = null;
            this.customKeyboard1.UseTheme = false;
            // 
            // PasswordDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.customKeyboard1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.headerControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "PasswordDialog";
            this.Text = "PasswordDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.OnShown += new SeltaTro.Forms.BaseDialog.OnShownEventHandler(this.PasswordDialog_OnShown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PasswordDialog_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PasswordDialog_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        public string Password
        {
            // Read inside the using block in GetPassword, after the dialog closes but before it is
            // disposed.
            get { return textBox1.Text; }
            // Assigning replaces any text already typed, since it writes straight to the edit box.
            set { textBox1.Text = value; }
        }
        #endregion

        #region InitializeKeyboard
        /// <summary>
        /// The keypad uses 4 rows, matching the designer's Rows value. Digit cells come from a
        /// running row and column counter, while each special key is placed at a fixed cell in
        /// column 4, one per row from 0 to 3.
        /// </summary>
        protected void InitializeKeyboard()
        {
            // Replaces the designer's 3 columns. Digits take columns 1 to 3 and the special keys
            // take column 4, so columns 0 and 5 stay empty.
            customKeyboard1.Columns = 6;
            
            // Initialize first column
            int x = 1;

            // Initialize first row
            int y = 0;

            KeyboardKey k;

            for (int i = 0; i < keys.Length; i++)
            {
                // Blank entries create no key. Traced through the loop, index 9 is left empty at
                // row 3, column 1, "0" lands at row 3, column 2, and index 11 is left empty at row
                // 3, column 3.
                if (!string.IsNullOrEmpty(keys[i]))
                {
                    k = new KeyboardKey();
                    k.KeyStrokes = keys[i];
                    k.Row = y;
                    k.Column = x;
                    customKeyboard1.Keys.Add(k);
                }

                // Advances for blank entries too, so each gap keeps its cell. Wraps after column
                // 3; for example index 3 ("4") lands at row 1, column 1.
                x += 1;
                if (x == 4)
                {
                    x = 1;
                    y += 1;
                }
            }

            k = new KeyboardKey();
            k.Caption = "CLEAR";
            k.SpecialKey = KeyboardKey.SpecialKeyCode.CLEAR;
            k.Row = 0;
            k.Column = 4;
            customKeyboard1.Keys.Add(k);

            k = new KeyboardKey();
            k.Caption = "BACKSPACE";
            k.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
            k.Row = 1;
            k.Column = 4;
            customKeyboard1.Keys.Add(k);

            k = new KeyboardKey();
            k.Caption = "CANCEL";
            k.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
            k.Row = 2;
            k.Column = 4;
            // Only CANCEL and ENTER get their own colors; CLEAR and BACKSPACE set none.
            k.ButtonColor = Color.DarkRed;
            k.ButtonColorPressed = Color.Red;
            k.BorderColor = Color.White;
            k.TextColor = Color.White;
            customKeyboard1.Keys.Add(k);

            k = new KeyboardKey();
            k.Caption = "ENTER";
            k.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
            k.Row = 3;
            k.Column = 4;
            k.ButtonColor = Color.DarkGreen;
            k.ButtonColorPressed = Color.Lime;
            k.BorderColor = Color.White;
            k.TextColor = Color.White;
            customKeyboard1.Keys.Add(k);

            // Redraws the keypad so the keys just added are painted.
            customKeyboard1.Refresh();
        }
        #endregion

        #region GetPassword
        public static string GetPassword()
        {
            // The return statements sit inside the using block, so Password is read before the
            // dialog is disposed.
            using (PasswordDialog dlg = new PasswordDialog())
            {
                // Overrides the designer value before the dialog is shown. Defaults to 30 when the
                // setting is absent.
                dlg.customKeyboard1.Timer = LocalSettings.ReadInt("Keyboard", "TimeOut", 30);
                // Blocks until DialogResult is set, for example by the Enter or Escape handling in
                // KeyPress.
                DialogResult result = dlg.ShowDialog();
                // Any non-OK result returns an empty string, so callers cannot tell a cancel from
                // an empty entry.
                if (result == DialogResult.OK)
                    return dlg.Password;
                else
                    return string.Empty;
            }
        }
        #endregion
        
        #region PasswordDialog_OnShown
        private void PasswordDialog_OnShown(object sender)
        {
            // When themes are disabled, the designer's gradient colors stay in place.
            if (!ThemeManager.DisableThemes)
            {
                headerControl1.GradientEnd = ThemeManager.CurrentTheme.PasswordDlg_HeaderEnd;
                headerControl1.GradientStart = ThemeManager.CurrentTheme.PasswordDlg_HeaderStart;
                customKeyboard1.GradientEnd = ThemeManager.CurrentTheme.PasswordDlg_GradientEnd;
                customKeyboard1.GradientStart = ThemeManager.CurrentTheme.PasswordDlg_GradientStart;
            }
            
            // Focus is moved on the first tick after showing, and the tick disables the timer so
            // it fires only once. No Interval is set, so the Timer default applies.
            timer1.Enabled = true;
        }
        #endregion

        #region timer1_Tick
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            textBox1.Focus();
        }
        #endregion

        #region PasswordDialog_KeyDown
        private void PasswordDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // The Clear key empties the whole entry at once, unlike a backspace.
            if (e.KeyCode == Keys.Clear)
                textBox1.Text = string.Empty;
        }
        #endregion

        #region PasswordDialog_KeyPress
        private void PasswordDialog_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview lets the form see these keys before the edit box. Setting DialogResult
            // closes the modal dialog: Enter gives OK and Escape gives Cancel.
            if (e.KeyChar == '\r')
                this.DialogResult = DialogResult.OK;
            // Uses a separate check from the Enter test; because one key press carries one
            // character, at most one of the two applies.
            if (e.KeyChar == '\x1B') //ESCAPE
                this.DialogResult = DialogResult.Cancel;
        }
        #endregion
	}
}
