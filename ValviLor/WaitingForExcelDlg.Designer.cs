namespace ValviLor
{
    partial class WaitingForExcelDlg
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel3D1 = new SeltaTro.Controls.Panel3D();
            this.label3D1 = new SeltaTro.Controls.Label3D();
            this.panel3D1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3D1
            // 
            this.panel3D1.BackColor = System.Drawing.Color.White;
            this.panel3D1.Controls.Add(this.label3D1);
            this.panel3D1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3D1.Location = new System.Drawing.Point(0, 0);
            this.panel3D1.Name = "panel3D1";
            this.panel3D1.Size = new System.Drawing.Size(281, 130);
            // 
            // label3D1
            // 
            this.label3D1.BackColor = System.Drawing.Color.White;
            this.label3D1.BorderColor = System.Drawing.Color.Black;
            this.label3D1.BorderWidth = 0;
            this.label3D1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3D1.ForeColor = System.Drawing.Color.Black;
            this.label3D1.HighlightColor = System.Drawing.Color.White;
            this.label3D1.Location = new System.Drawing.Point(0, 0);
            this.label3D1.Name = "label3D1";
            this.label3D1.Offset = 1;
            this.label3D1.Rotation = 0;
            this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D1.Size = new System.Drawing.Size(281, 130);
            this.label3D1.TabIndex = 0;
            this.label3D1.Text = "Initializing Excel Export";
            this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.label3D1.UseTheme = true;
            // 
            // WaitingForExcelDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(281, 130);
            this.ControlBox = false;
            this.Controls.Add(this.panel3D1);
            this.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WaitingForExcelDlg";
            this.Text = "WaitingForExcelDlg";
            this.panel3D1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private SeltaTro.Controls.Panel3D panel3D1;
        private SeltaTro.Controls.Label3D label3D1;
    }
}
