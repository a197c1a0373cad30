/*
 * Shows a backup's progress as a caption and two bars, the current table above and the overall one
 * below. Each setter can be called from a worker thread and calls itself again on the UI thread
 * when needed. The timer and the button both compare the overall bar with its MaxValue: the timer
 * relabels the button once the bar is full, and a click either closes the dialog or sets the
 * cancel flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SeltaTro.Controls;

namespace SeltaTro.Forms
{
    /// <summary>
    /// Backup progress dialog. Cancel only raises the Canceled flag, so the backup code has to poll
    /// it. Once the overall bar is full, the same button closes the dialog.
    /// </summary>
    public class BackupStatus : BaseDialog
    {
        /// <summary>
        /// Only ever set to true and never reset, so once a user cancels, the dialog stays
        /// canceled.
        /// </summary>
        private bool _Canceled = false;
        public bool Canceled { get { return _Canceled; } }
        private GradientPanel gradientPanel1;
        private GradientProgressBar gradientProgressBar1;
        private Label3D label3D1;
        private ImageButton imageButton1;
        private Label3D label3D2;
        private GradientProgressBar gradientProgressBar2;
        /// <summary>
        /// Enabled from construction in InitializeComponent, so it starts ticking on the UI thread
        /// as soon as the form's message loop runs.
        /// </summary>
        public Timer timerEnd;

        #region Constructor/Destructor
        private System.ComponentModel.IContainer components = null;

        public BackupStatus() { InitializeComponent(); }
        #endregion

        #region External Methods
        public void SetCaption(string Caption)
        {
            // The worker thread can call this: it is marshalled onto the UI thread through
            // label3D1. DoEvents keeps painting and the Cancel click alive when the caller is on
            // the UI thread.
            if (label3D1.InvokeRequired)
                label3D1.Invoke(new SetCaptionDelegate(SetCaption), new object[] { Caption });
            else
            {
                label3D1.Text = Caption;
                System.Diagnostics.Trace.WriteLine(Caption);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Drives the lower "Overall Progress" bar. Its 0–100 range is set in InitializeComponent.
        /// </summary>
        public void SetProgress(int Progress)
        {
            if (label3D1.InvokeRequired)
                label3D1.Invoke(new SetProgressDelegate(SetProgress), new object[] { Progress });
            else
            {
                // Reaching MaxValue (100) is the only trigger for completion. For example,
                // SetProgress(100) lets the next tick, within 250 ms, show "Finished!", and the
                // next click then closes the dialog.
                this.gradientProgressBar1.Value = Progress;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Drives the upper bar, for the current table. It checks the same label for marshalling as
        /// the other setters.
        /// </summary>
        public void SetTableProgress(int Progress)
        {
            // All controls are created on the same thread in InitializeComponent, so checking
            // label3D1 stands for this bar as well.
            if (label3D1.InvokeRequired)
                label3D1.Invoke(new SetProgressDelegate(SetTableProgress), new object[] { Progress });
            else
            {
                this.gradientProgressBar2.Value = Progress;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// These match the setters' signatures, so Invoke can re-enter the same method on the UI
        /// thread, where InvokeRequired is false and the else branch runs.
        /// </summary>
        private delegate void SetCaptionDelegate(string Caption);
        private delegate void SetProgressDelegate(int Progress);
        #endregion

        #region Button Event Handlers
        /// <summary>
        /// The test is &gt;=, so at a Value of 99 a click only sets Canceled, while at 100 it
        /// closes the dialog.
        /// </summary>
        private void imageButton1_Click(object sender, EventArgs e)
        {
            // Below max this only requests a cancel and leaves the dialog open.
            if (this.gradientProgressBar1.Value >= this.gradientProgressBar1.MaxValue)
                this.Close();
            else
                _Canceled = true;
        }

        private void timerEnd_Tick(object sender, EventArgs e)
        {
            try
            {
                // Polled every 250 ms. When the bar is full the timer stops itself and the Cancel
                // button is relabelled. Errors are traced and swallowed.
                if (this.gradientProgressBar1.Value >= this.gradientProgressBar1.MaxValue)
                {
                    // With the timer stopped, the label stays "Finished!" even if Value is lowered
                    // later.
                    this.timerEnd.Enabled = false;
                    this.imageButton1.Text = "Finished!";
                }
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine(er.ToString());
            }
        }
        #endregion

        #region Boilerplate Code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table bar (gradientProgressBar2) sits above the "Overall Progress" label, and the
        /// overall bar (gradientProgressBar1) sits below it, just above the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.gradientPanel1 = new SeltaTro.Controls.GradientPanel();
            this.label3D2 = new SeltaTro.Controls.Label3D();
            this.gradientProgressBar2 = new SeltaTro.Controls.GradientProgressBar();
            this.imageButton1 = new SeltaTro.Controls.ImageButton();
            this.gradientProgressBar1 = new SeltaTro.Controls.GradientProgressBar();
            this.label3D1 = new SeltaTro.Controls.Label3D();
            this.timerEnd = new System.Windows.Forms.Timer();
            this.gradientPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.BorderColor = System.Drawing.Color.Empty;
            this.gradientPanel1.BorderWidth = 0;
            this.gradientPanel1.Controls.Add(this.label3D2);
            this.gradientPanel1.Controls.Add(this.gradientProgressBar2);
            this.gradientPanel1.Controls.Add(this.imageButton1);
            this.gradientPanel1.Controls.Add(this.gradientProgressBar1);
            this.gradientPanel1.Controls.Add(this.label3D1);
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradientPanel1.GradientEnd = System.Drawing.Color.CornflowerBlue;
            this.gradientPanel1.GradientStart = System.Drawing.Color.LightSteelBlue;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.ShadowColor = System.Drawing.Color.Empty;
            this.gradientPanel1.ShadowDepth = 0;
            this.gradientPanel1.Size = new System.Drawing.Size(316, 221);
            // 
            // label3D2
            // 
            this.label3D2.BackColor = System.Drawing.Color.Transparent;
            this.label3D2.BorderColor = System.Drawing.Color.Black;
            this.label3D2.BorderWidth = 0;
            this.label3D2.ForeColor = System.Drawing.Color.White;
            this.label3D2.HighlightColor = System.Drawing.Color.White;
            this.label3D2.Location = new System.Drawing.Point(5, 76);
            this.label3D2.Name = "label3D2";
            this.label3D2.Offset = ((byte)(1));
            this.label3D2.Rotation = 0;
            this.label3D2.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D2.Size = new System.Drawing.Size(308, 30);
            this.label3D2.TabIndex = 6;
            this.label3D2.Text = "Overall Progress";
            this.label3D2.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D2.TextStyle = SeltaTro.TextStyle.Shadow;
            this.label3D2.UseTheme = true;
            // 
            // gradientProgressBar2
            // 
            this.gradientProgressBar2.BackColor = System.Drawing.Color.White;
            this.gradientProgressBar2.BorderColor = System.Drawing.Color.Black;
            this.gradientProgressBar2.BorderWidth = 2;
            this.gradientProgressBar2.ForeColor = System.Drawing.Color.Black;
            this.gradientProgressBar2.GradientEnd = System.Drawing.Color.Teal;
            this.gradientProgressBar2.GradientStart = System.Drawing.Color.PaleTurquoise;
            this.gradientProgressBar2.Location = new System.Drawing.Point(5, 39);
            this.gradientProgressBar2.MaxValue = 100;
            this.gradientProgressBar2.MinValue = 0;
            this.gradientProgressBar2.Name = "gradientProgressBar2";
            this.gradientProgressBar2.Orientation = SeltaTro.Controls.GradientProgressBar.DrawingOrientation.Horizontal;
            this.gradientProgressBar2.Radius = ((byte)(4));
            this.gradientProgressBar2.Size = new System.Drawing.Size(304, 31);
            this.gradientProgressBar2.TabIndex = 5;
            this.gradientProgressBar2.UseTheme = true;
            this.gradientProgressBar2.Value = 0;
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
            this.imageButton1.Location = new System.Drawing.Point(3, 149);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Radius = ((byte)(16));
            this.imageButton1.ShadowColor = System.Drawing.Color.DimGray;
            this.imageButton1.ShadowDepth = ((byte)(4));
            this.imageButton1.Size = new System.Drawing.Size(306, 64);
            this.imageButton1.TabIndex = 4;
            this.imageButton1.Text = "CANCEL";
            this.imageButton1.TextPosition = SeltaTro.TextAlignment.Center;
            this.imageButton1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.imageButton1.UseTheme = true;
            this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
            // 
            // gradientProgressBar1
            // 
            this.gradientProgressBar1.BackColor = System.Drawing.Color.White;
            this.gradientProgressBar1.BorderColor = System.Drawing.Color.Black;
            this.gradientProgressBar1.BorderWidth = 2;
            this.gradientProgressBar1.ForeColor = System.Drawing.Color.Black;
            this.gradientProgressBar1.GradientEnd = System.Drawing.Color.Teal;
            this.gradientProgressBar1.GradientStart = System.Drawing.Color.PaleTurquoise;
            this.gradientProgressBar1.Location = new System.Drawing.Point(5, 112);
            this.gradientProgressBar1.MaxValue = 100;
            this.gradientProgressBar1.MinValue = 0;
            this.gradientProgressBar1.Name = "gradientProgressBar1";
            this.gradientProgressBar1.Orientation = SeltaTro.Controls.GradientProgressBar.DrawingOrientation.Horizontal;
            this.gradientProgressBar1.Radius = ((byte)(4));
            this.gradientProgressBar1.Size = new System.Drawing.Size(304, 31);
            this.gradientProgressBar1.TabIndex = 1;
            this.gradientProgressBar1.UseTheme = true;
            this.gradientProgressBar1.Value = 0;
            // 
            // label3D1
            // 
            this.label3D1.BackColor = System.Drawing.Color.Transparent;
            this.label3D1.BorderColor = System.Drawing.Color.Black;
            this.label3D1.BorderWidth = 0;
            this.label3D1.ForeColor = System.Drawing.Color.White;
            this.label3D1.HighlightColor = System.Drawing.Color.White;
            this.label3D1.Location = new System.Drawing.Point(3, 3);
            this.label3D1.Name = "label3D1";
            this.label3D1.Offset = ((byte)(1));
            this.label3D1.Rotation = 0;
            this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D1.Size = new System.Drawing.Size(308, 30);
            this.label3D1.TabIndex = 0;
            this.label3D1.Text = "Opening Backup Database";
            this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.label3D1.UseTheme = true;
            // 
            // timerEnd
            // 
            this.timerEnd.Enabled = true;
            this.timerEnd.Interval = 250;
            this.timerEnd.Tick += new System.EventHandler(this.timerEnd_Tick);
            // 
            // BackupStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(316, 221);
            this.Controls.Add(this.gradientPanel1);
            this.Name = "BackupStatus";
            this.Text = "Progress";
            this.gradientPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
