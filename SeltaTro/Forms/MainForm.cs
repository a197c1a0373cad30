/*
 * Borderless, maximized top-level form that stores the most recently constructed instance in a
 * static field, which Instance exposes for global access. InitializeComponent supplies the layout,
 * and OnLoad hides the control box and maximizes again when running on Windows CE.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace SeltaTro.Forms
{
    public class MainForm : BaseForm
    {
        /// <summary>
        /// Every construction overwrites this, so Instance returns the last MainForm created, or
        /// null before any has been built.
        /// </summary>
        private static MainForm _Instance;
        private System.ComponentModel.IContainer components = null;

        public MainForm()
        {
            _Instance = this;

            //
            // Required for Windows Form Designer support
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            
        }

        public static MainForm Instance
        {
            get { return _Instance; }           
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Maximize the screen only when running on a handheld
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                this.ControlBox = false;
                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Maximized;
            }
           
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never assigns components, so it stays null and only the
            // base disposal does any work.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // MainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
