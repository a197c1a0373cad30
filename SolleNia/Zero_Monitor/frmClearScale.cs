/*
 * Shows one borderless, maximized window that asks the operator to clear the scale. The static
 * ShowClearScale and HideClearScale act on one shared instance. The Shown flag keeps repeated
 * calls from calling Show again until the window has been hidden, and a double-click on the
 * full-window label hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro;
using CbScale;
using ScaleDefinition;

namespace SolleNia.Zero_Monitor
{
    public class frmClearScale : Form
    {
        /// <summary>
        /// static instance variable to make this a singleton
        /// </summary>
        static frmClearScale Instance = new frmClearScale();
        /// <summary>
        /// a static variable that indicates whether the dialog has been shown automatically
        /// </summary>
        static bool Shown = false;
        private IContainer components;
        private Label3D label3D1;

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
            this.label3D1 = new SeltaTro.Controls.Label3D();
            base.SuspendLayout();
            this.label3D1.BackColor = Color.Transparent;
            this.label3D1.BorderColor = Color.Black;
            this.label3D1.BorderWidth = 0;
            this.label3D1.Dock = DockStyle.Fill;
            this.label3D1.Font = new System.Drawing.Font("Arial", 48F, FontStyle.Regular);
            this.label3D1.ForeColor = System.Drawing.Color.Black;
            this.label3D1.HighlightColor = System.Drawing.Color.White;
            this.label3D1.Location = new System.Drawing.Point(0, 0);
            this.label3D1.Name = "label3D1";
            this.label3D1.Offset = 1;
            this.label3D1.Rotation = 0;
            this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D1.Size = new System.Drawing.Size(640, 480);
            this.label3D1.TabIndex = 0;
            this.label3D1.Text = "Please Clear Scale";
            this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D1.TextStyle = SeltaTro.TextStyle.Windows;
            this.label3D1.UseTheme = true;
            this.label3D1.DoubleClick += new EventHandler(this.label3D1_DoubleClick);
            base.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.BackColor = System.Drawing.Color.White;
            base.ClientSize = new System.Drawing.Size(640, 480);
            base.ControlBox = false;
            base.Controls.Add(this.label3D1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "frmClearScale";
            this.Text = "frmClearScale";
            base.WindowState = FormWindowState.Maximized;
            base.ResumeLayout(false);

        }
        private frmClearScale()
        {
            InitializeComponent();
        }
        public static void ShowClearScale()
        {
            if (Instance == null)
            {
                Instance = new frmClearScale();
            }
            if (!frmClearScale.Shown)
            {
                // The flag is set before showing, so a second ShowClearScale while the window is
                // up does nothing.
                frmClearScale.Shown = true;
                Instance.ShowInstance();
            }
        }

        public static void HideClearScale()
        {
            if (Instance != null)
            {
                Instance.HideInstance();
                // Clearing the flag lets the next ShowClearScale display the window again.
                frmClearScale.Shown = false;
            }
        }

        private void ShowInstance()
        {
            this.Show();
        }

        private void HideInstance()
        {
            this.Hide();
        }

        private void label3D1_DoubleClick(object sender, EventArgs e)
        {
            frmClearScale.HideClearScale();
        }
    }
}
