/*
 * A borderless, always-on-top window that shows an image above a caption, centred on the primary
 * screen when it loads. The Caption property can be set from any thread. The setter marshals to
 * the label's thread, logs the text to Trace, and pumps pending messages so the new text can paint
 * while the caller keeps working.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using System.Diagnostics;
using System.Xml.Serialization;

namespace SeltaTro.Serial
{
	/// <summary>
	/// Summary description for PrinterStatus.
	/// </summary>
	public class PrinterStatus : System.Windows.Forms.Form
	{		
		private Panel3D panel3D1;
		private Label3D label3D1;
		private SeltaTro.Controls.ImageBox imageBox1;


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterStatus));
			this.panel3D1 = new SeltaTro.Controls.Panel3D();
			this.imageBox1 = new SeltaTro.Controls.ImageBox();
			this.label3D1 = new SeltaTro.Controls.Label3D();
			this.panel3D1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel3D1
			// 
			this.panel3D1.BackColor = System.Drawing.Color.Azure;
			this.panel3D1.Controls.Add(this.label3D1);
			this.panel3D1.Controls.Add(this.imageBox1);
			this.panel3D1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3D1.Location = new System.Drawing.Point(0, 0);
			this.panel3D1.Name = "panel3D1";
			this.panel3D1.Size = new System.Drawing.Size(400, 300);
			// 
			// imageBox1
			// 
			this.imageBox1.BackColor = System.Drawing.Color.Azure;
			this.imageBox1.BorderColor = System.Drawing.Color.Black;
			this.imageBox1.Image = ((System.Drawing.Image)(resources.GetObject("imageBox1.Image")));
			this.imageBox1.ImageName = null;
			this.imageBox1.Location = new System.Drawing.Point(17, 15);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(366, 220);
			this.imageBox1.StretchMode = SeltaTro.Controls.ImageBox.ImageMode.Stretch;
			this.imageBox1.TabIndex = 0;
			this.imageBox1.Text = "imageBox1";
			this.imageBox1.UseTheme = true;
			// 
			// label3D1
			// 
			this.label3D1.BackColor = System.Drawing.Color.Azure;
			this.label3D1.BorderColor = System.Drawing.Color.Black;
			this.label3D1.BorderWidth = 0;
			this.label3D1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
			this.label3D1.ForeColor = System.Drawing.Color.Black;
			this.label3D1.HighlightColor = System.Drawing.Color.White;
			this.label3D1.Location = new System.Drawing.Point(17, 241);
			this.label3D1.Name = "label3D1";
			this.label3D1.Offset = 1;
			this.label3D1.Rotation = 0;
			this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D1.Size = new System.Drawing.Size(366, 56);
			this.label3D1.TabIndex = 1;
			this.label3D1.Text = "Printing...";
			this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
			this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D1.UseTheme = true;
			// 
			// PrinterStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(400, 300);
			this.ControlBox = false;
			this.Controls.Add(this.panel3D1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PrinterStatus";
			this.Text = "PrinterStatus";
			this.TopMost = true;
			this.panel3D1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PrinterStatus()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Takes half the screen size, for example 800 for a 1600-pixel-wide screen.
			// Subtracting half the 400-pixel form width gives Left 600, which centres the window.
			// The locals shadow the property names, so the form's own size must be read through
			// this.
			int Width = Screen.PrimaryScreen.Bounds.Width / 2;
			int Height = Screen.PrimaryScreen.Bounds.Height / 2;
		
			this.Left = Width - this.Width / 2;
			this.Top = Height - this.Height / 2;

		}
		

		public string Caption
		{
			get { return label3D1.Text; }
			set { SetCaption(value); }
		}

		private delegate void CaptionCallback(string value);

		private void SetCaption(string value)
		{
			// Off the UI thread, this re-enters SetCaption on the label's thread through a
			// synchronous Invoke. As a result, the else branch only ever runs on that thread.
			if (label3D1.InvokeRequired)
			{
				CaptionCallback d = new CaptionCallback(SetCaption);
				label3D1.Invoke(d, new object[] { value });
			}
			else
			{				
				Trace.WriteLine("Status: " + value);
				label3D1.Text = value;
				
				Application.DoEvents();
			}
		}
	}
}
