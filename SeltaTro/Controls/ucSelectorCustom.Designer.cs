namespace SeltaTro.Controls
{
    partial class ucSelectorCustom
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSelectorCustom));
            this.ListBoxPanel = new System.Windows.Forms.Panel();
            this.ListBox = new System.Windows.Forms.ListBox();
            this.SearchBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBoxAdd = new System.Windows.Forms.PictureBox();
            this.pictureBoxCancel = new System.Windows.Forms.PictureBox();
            this.pictureBoxAccept = new System.Windows.Forms.PictureBox();
            this.Keyboard = new CustomKeyboard();
            this.ListBoxPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ListBoxPanel
            // 
            this.ListBoxPanel.BackColor = System.Drawing.Color.White;
            this.ListBoxPanel.Controls.Add(this.ListBox);
            this.ListBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListBoxPanel.Location = new System.Drawing.Point(0, 77);
            this.ListBoxPanel.Name = "ListBoxPanel";
            this.ListBoxPanel.Size = new System.Drawing.Size(440, 338);
            this.ListBoxPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Keyboard_MouseDown);
            // 
            // ListBox
            // 
            this.ListBox.BackColor = System.Drawing.Color.White;
            this.ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListBox.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.ListBox.Location = new System.Drawing.Point(0, 0);
            this.ListBox.Name = "ListBox";
            this.ListBox.Size = new System.Drawing.Size(440, 321);
            this.ListBox.TabIndex = 4;
            this.ListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            // 
            // SearchBox
            // 
            this.SearchBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.SearchBox.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.SearchBox.Location = new System.Drawing.Point(0, 42);
            this.SearchBox.Name = "SearchBox";
            this.SearchBox.Size = new System.Drawing.Size(440, 35);
            this.SearchBox.TabIndex = 3;
            this.SearchBox.TextChanged += new System.EventHandler(this.SearchBox_TextChanged);
            this.SearchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ListBoxPanel);
            this.panel1.Controls.Add(this.SearchBox);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(440, 480);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 42);
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.pictureBoxAdd);
            this.panel2.Controls.Add(this.pictureBoxCancel);
            this.panel2.Controls.Add(this.pictureBoxAccept);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 415);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(440, 65);
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Keyboard_MouseDown);
            // 
            // pictureBoxAdd
            // 
            this.pictureBoxAdd.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxAdd.Image")));
            this.pictureBoxAdd.Location = new System.Drawing.Point(295, 0);
            this.pictureBoxAdd.Name = "pictureBoxAdd";
            this.pictureBoxAdd.Size = new System.Drawing.Size(140, 60);
            this.pictureBoxAdd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureBoxCancel
            // 
            this.pictureBoxCancel.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCancel.Image")));
            this.pictureBoxCancel.Location = new System.Drawing.Point(150, 0);
            this.pictureBoxCancel.Name = "pictureBoxCancel";
            this.pictureBoxCancel.Size = new System.Drawing.Size(140, 60);
            this.pictureBoxCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureBoxAccept
            // 
            this.pictureBoxAccept.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxAccept.Image")));
            this.pictureBoxAccept.Location = new System.Drawing.Point(5, 0);
            this.pictureBoxAccept.Name = "pictureBoxAccept";
            this.pictureBoxAccept.Size = new System.Drawing.Size(140, 60);
            this.pictureBoxAccept.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Keyboard
            // 
            this.Keyboard.BackColor = System.Drawing.Color.White;
            this.Keyboard.Columns = 3;
            this.Keyboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Keyboard.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.Keyboard.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.Keyboard.GradientStart = System.Drawing.Color.RoyalBlue;
            this.Keyboard.Location = new System.Drawing.Point(440, 0);
            this.Keyboard.Name = "Keyboard";
            this.Keyboard.Radius = 8;
            this.Keyboard.Rows = 4;
            this.Keyboard.Size = new System.Drawing.Size(200, 480);
            this.Keyboard.Spacing = 2;
            this.Keyboard.TabIndex = 2;
            this.Keyboard.TechPassword = null;
            this.Keyboard.Text = "customKeyboard1";
            this.Keyboard.Timer = 0;
            this.Keyboard.UseGradient = false;
            this.Keyboard.UserPassword = null;
            this.Keyboard.UseTheme = true;
            this.Keyboard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Keyboard_MouseDown);
            this.Keyboard.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            // 
            // ucSelectorCustom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.Keyboard);
            this.Controls.Add(this.panel1);
            this.Name = "ucSelectorCustom";
            this.Size = new System.Drawing.Size(640, 480);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            this.ListBoxPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ListBoxPanel;
        private System.Windows.Forms.ListBox ListBox;
        private CustomKeyboard Keyboard;
        private System.Windows.Forms.TextBox SearchBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxAdd;
        private System.Windows.Forms.PictureBox pictureBoxCancel;
        private System.Windows.Forms.PictureBox pictureBoxAccept;
        private System.Drawing.Image AcceptImage;
        private System.Drawing.Image CancelImage;
        private System.Drawing.Image AddImage;

        private System.Drawing.Image AcceptImagePressed;
        private System.Drawing.Image CancelImagePressed;
        private System.Drawing.Image AddImagePressed;

        private System.Drawing.Image AddIncativeImage;
        
    }
}
