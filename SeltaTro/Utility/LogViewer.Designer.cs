namespace SeltaTro.Utility
{
    partial class LogViewer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewer));
            this.gradientPanel1 = new SeltaTro.Controls.GradientPanel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.imageButton1 = new SeltaTro.Controls.ImageButton();
            this.dataView1 = new SeltaTro.DataControls.DataView();
            this.gradientPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.BorderColor = System.Drawing.Color.Empty;
            this.gradientPanel1.BorderWidth = 0;
            this.gradientPanel1.Controls.Add(this.comboBox1);
            this.gradientPanel1.Controls.Add(this.dateTimePicker1);
            this.gradientPanel1.Controls.Add(this.imageButton1);
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.GradientEnd = System.Drawing.Color.DarkBlue;
            this.gradientPanel1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.ShadowColor = System.Drawing.Color.Empty;
            this.gradientPanel1.ShadowDepth = 0;
            this.gradientPanel1.Size = new System.Drawing.Size(519, 73);
            // 
            // comboBox1
            // 
            this.comboBox1.Items.Add("All");
            this.comboBox1.Items.Add("Error");
            this.comboBox1.Items.Add("Warning");
            this.comboBox1.Items.Add("Information");
            this.comboBox1.Items.Add("Debug");
            this.comboBox1.Location = new System.Drawing.Point(3, 33);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(200, 23);
            this.comboBox1.TabIndex = 2;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(3, 3);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(200, 24);
            this.dateTimePicker1.TabIndex = 1;
            // 
            // imageButton1
            // 
            this.imageButton1.BackColor = System.Drawing.Color.Transparent;
            this.imageButton1.BorderColor = System.Drawing.Color.Black;
            this.imageButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.imageButton1.ForeColor = System.Drawing.Color.White;
            this.imageButton1.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.imageButton1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.imageButton1.Image = null;
            this.imageButton1.ImageName = null;
            this.imageButton1.Location = new System.Drawing.Point(450, 3);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Radius = 16;
            this.imageButton1.ShadowColor = System.Drawing.Color.DimGray;
            this.imageButton1.ShadowDepth = 4;
            this.imageButton1.Size = new System.Drawing.Size(66, 67);
            this.imageButton1.TabIndex = 0;
            this.imageButton1.Text = "Apply";
            this.imageButton1.TextPosition = SeltaTro.TextAlignment.Center;
            this.imageButton1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.imageButton1.UseTheme = true;
            this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
            // 
            // dataView1
            // 
            this.dataView1.ColumnAutoWidth = true;
            this.dataView1.DataSource = null;
            this.dataView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataView1.Location = new System.Drawing.Point(0, 73);
            this.dataView1.Name = "dataView1";
            this.dataView1.ShowAdd = false;
            this.dataView1.ShowClear = true;
            this.dataView1.ShowDelete = false;
            this.dataView1.ShowEdit = false;
            this.dataView1.ShowExport = true;
            this.dataView1.Size = new System.Drawing.Size(519, 268);
            this.dataView1.TabIndex = 2;
            this.dataView1.ButtonClick += new SeltaTro.DataControls.DatabaseNavigator.NavigatorButtonClicked(this.dataView1_ButtonClick);
            // 
            // LogViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Event Log";
            this.Controls.Add(this.dataView1);
            this.Controls.Add(this.gradientPanel1);
            this.GroupName = "System";
            this.Hidden = true;
            this.Icon = ((System.Drawing.Image)(resources.GetObject("$this.Icon")));
            this.Name = "LogViewer";
            this.Size = new System.Drawing.Size(519, 341);
            this.gradientPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.GradientPanel gradientPanel1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private Controls.ImageButton imageButton1;
        private SeltaTro.DataControls.DataView dataView1;
        private System.Windows.Forms.ComboBox comboBox1;
    }
}
