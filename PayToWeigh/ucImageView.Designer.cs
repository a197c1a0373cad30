using System;
using System.Windows.Forms;
using System.Drawing;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;
using RemObjects.SDK;
using SeltaTro.Controls;
using CbScale;
using PayToWeigh;
using ScaleDefinition;

namespace PayToWeigh {
    partial class ucImageView {

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.imageButton2 = new SeltaTro.Controls.ImageButton();
            this.languageButton = new SeltaTro.Controls.ImageButton();
            this.label3D1 = new SeltaTro.Controls.Label3D();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.imageButton2);
            this.panel1.Controls.Add(this.languageButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(739, 68);
            // 
            // imageButton2
            // 
            this.imageButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.imageButton2.BackColor = System.Drawing.Color.Transparent;
            this.imageButton2.BorderColor = System.Drawing.Color.Black;
            this.imageButton2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.imageButton2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.imageButton2.ForeColor = System.Drawing.Color.White;
            this.imageButton2.GradientEnd = System.Drawing.Color.Firebrick;
            this.imageButton2.GradientStart = System.Drawing.Color.LightCoral;
            this.imageButton2.Image = null;
            this.imageButton2.ImageName = null;
            this.imageButton2.Location = new System.Drawing.Point(596, 3);
            this.imageButton2.Name = "imageButton2";
            this.imageButton2.Radius = ((short)(16));
            this.imageButton2.ShadowColor = System.Drawing.Color.DimGray;
            this.imageButton2.ShadowDepth = 4;
            this.imageButton2.Size = new System.Drawing.Size(140, 62);
            this.imageButton2.TabIndex = 5;
            this.imageButton2.Text = "Next >>";
            this.imageButton2.TextPosition = SeltaTro.TextAlignment.Center;
            this.imageButton2.TextStyle = SeltaTro.TextStyle.Normal;
            this.imageButton2.UseTheme = false;
            this.imageButton2.Click += new System.EventHandler(this.imageButton2_Click);
            // 
            // languageButton
            // 
            this.languageButton.BackColor = System.Drawing.Color.Transparent;
            this.languageButton.BorderColor = System.Drawing.Color.Black;
            this.languageButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.languageButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.languageButton.ForeColor = System.Drawing.Color.White;
            this.languageButton.GradientEnd = System.Drawing.Color.DarkSeaGreen;
            this.languageButton.GradientStart = System.Drawing.Color.Turquoise;
            this.languageButton.Image = null;
            this.languageButton.ImageName = null;
            this.languageButton.Location = new System.Drawing.Point(3, 3);
            this.languageButton.Name = "languageButton";
            this.languageButton.Radius = ((short)(16));
            this.languageButton.ShadowColor = System.Drawing.Color.DimGray;
            this.languageButton.ShadowDepth = 4;
            this.languageButton.Size = new System.Drawing.Size(140, 62);
            this.languageButton.TabIndex = 4;
            this.languageButton.Text = "<< Back";
            this.languageButton.TextPosition = SeltaTro.TextAlignment.Center;
            this.languageButton.TextStyle = SeltaTro.TextStyle.Normal;
            this.languageButton.UseTheme = false;
            this.languageButton.Click += new System.EventHandler(this.languageButton_Click);
            // 
            // label3D1
            // 
            this.label3D1.BackColor = System.Drawing.Color.Transparent;
            this.label3D1.BorderColor = System.Drawing.Color.Black;
            this.label3D1.BorderWidth = 0;
            this.label3D1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label3D1.Font = new System.Drawing.Font("Arial", 28F);
            this.label3D1.ForeColor = System.Drawing.Color.Black;
            this.label3D1.HighlightColor = System.Drawing.Color.White;
            this.label3D1.Location = new System.Drawing.Point(0, 375);
            this.label3D1.Name = "label3D1";
            this.label3D1.Offset = 1;
            this.label3D1.Rotation = 0;
            this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D1.Size = new System.Drawing.Size(739, 74);
            this.label3D1.TabIndex = 2;
            this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D1.TextStyle = SeltaTro.TextStyle.Normal;
            this.label3D1.UseTheme = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 68);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(739, 307);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // ucImageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label3D1);
            this.Controls.Add(this.panel1);
            this.Name = "ucImageView";
            this.Size = new System.Drawing.Size(739, 449);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel panel1;
        private ImageButton imageButton2;
        private ImageButton languageButton;
        private Label3D label3D1;
        private PictureBox pictureBox1;
    }
}
