namespace SeltaTro.Controls
{
    partial class ucKeyboardCustom
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.AlphaKeypad = new CustomAlphaKeypad();
            this.TextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // AlphaKeypad
            // 
            this.AlphaKeypad.AlphaKeyboardTemplate = "\\NAND_FLASH\\EXTERN\\KEYBOARDS\\UC_KEYBOARD_UPPER_CASE.KB";
            this.AlphaKeypad.BackColor = System.Drawing.Color.Transparent;
            this.AlphaKeypad.Columns = 10;
            this.AlphaKeypad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlphaKeypad.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.AlphaKeypad.GradientStart = System.Drawing.Color.RoyalBlue;
            this.AlphaKeypad.KeyBorderColor = System.Drawing.Color.Black;
            this.AlphaKeypad.KeyBorderWidth = 0;
            this.AlphaKeypad.KeyColor = System.Drawing.Color.White;
            this.AlphaKeypad.KeyColorPressed = System.Drawing.Color.Black;
            this.AlphaKeypad.KeyTextColor = System.Drawing.Color.Black;
            this.AlphaKeypad.KeyTextColorPressed = System.Drawing.Color.White;
            this.AlphaKeypad.Location = new System.Drawing.Point(0, 82);
            this.AlphaKeypad.LowerCaseKeyboardTemplate = "\\NAND_FLASH\\EXTERN\\KEYBOARDS\\UC_KEYBOARD_LOWER_CASE.KB";
            this.AlphaKeypad.Mode = SeltaTro.Controls.AlphaKeypad.KeyboardMode.Shift;
            this.AlphaKeypad.Name = "AlphaKeypad";
            this.AlphaKeypad.Radius = 8;
            this.AlphaKeypad.Rows = 4;
            this.AlphaKeypad.Size = new System.Drawing.Size(640, 398);
            this.AlphaKeypad.Spacing = 2;
            this.AlphaKeypad.SymbolKeyboardTemplate = "\\NAND_FLASH\\EXTERN\\KEYBOARDS\\UC_KEYBOARD_SYMBOL_KEYS.KB";
            this.AlphaKeypad.TabIndex = 6;
            this.AlphaKeypad.TechPassword = null;
            this.AlphaKeypad.Text = "customAlphaKeypad1";
            this.AlphaKeypad.Timer = 0;
            this.AlphaKeypad.UseGradient = false;
            this.AlphaKeypad.UserPassword = null;
            this.AlphaKeypad.UseTheme = true;
            this.AlphaKeypad.OnKeyPreview += new CustomKeyboard.KeyPreviewHandler(this.AlphaKeypad_OnKeyPreview);
            this.AlphaKeypad.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AlphaKeypad_MouseDown);
            this.AlphaKeypad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucKeyboard_KeyDown);
            // 
            // TextBox
            // 
            this.TextBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.TextBox.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.TextBox.Location = new System.Drawing.Point(0, 43);
            this.TextBox.Name = "TextBox";
            this.TextBox.Size = new System.Drawing.Size(640, 39);
            this.TextBox.TabIndex = 5;
            this.TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucKeyboard_KeyDown);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(640, 43);
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ucKeyboardCustom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.AlphaKeypad);
            this.Controls.Add(this.TextBox);
            this.Controls.Add(this.label1);
            this.Name = "ucKeyboardCustom";
            this.Size = new System.Drawing.Size(640, 480);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucKeyboard_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion

        private CustomAlphaKeypad AlphaKeypad;
        private System.Windows.Forms.TextBox TextBox;
        private System.Windows.Forms.Label label1;
    }
}
