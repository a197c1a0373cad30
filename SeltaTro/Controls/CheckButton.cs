/*
 * Image button that shows a pressed picture while the mouse is held on it, restores the normal
 * picture on release, and passes clicks on the picture through as this control's own Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    public class CheckButton : UserControl
    {
        private PictureBox pictureBox1;
        /// <summary>
        /// Both images are static, so all CheckButton instances share them and every constructor
        /// assigns them again.
        /// </summary>
        static Image NotPressed;
        static Image Pressed;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckButton));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(140, 60);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // CheckButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pictureBox1);
            this.Name = "CheckButton";
            this.Size = new System.Drawing.Size(140, 60);
            this.ResumeLayout(false);

        }

        public CheckButton()
        {
            InitializeComponent();
            NotPressed = pictureBox1.Image;
            Pressed = SeltaTro.Properties.Resources.ACCEPTPressed;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBox1.Image = Pressed;
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBox1.Image = NotPressed;            
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Raising OnClick lets subscribers to this control's Click see clicks on the picture
            // box that covers it.
            this.OnClick(e);
        }
    }
}
