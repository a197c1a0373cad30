namespace SeltaTro.WebServer
	{
	partial class WebServerAdmin
		{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebServerAdmin));
			this.gradientPanel1 = new SeltaTro.Controls.GradientPanel();
			this.label3D1 = new SeltaTro.Controls.Label3D();
			this.slideSwitch1 = new SeltaTro.Controls.SlideSwitch();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.BorderColor = System.Drawing.Color.Empty;
			this.gradientPanel1.BorderWidth = 0;
			this.gradientPanel1.Controls.Add(this.label3D1);
			this.gradientPanel1.Controls.Add(this.slideSwitch1);
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel1.GradientEnd = System.Drawing.Color.DarkBlue;
			this.gradientPanel1.GradientStart = System.Drawing.Color.RoyalBlue;
			this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.ShadowColor = System.Drawing.Color.Empty;
			this.gradientPanel1.ShadowDepth = 0;
			this.gradientPanel1.Size = new System.Drawing.Size(495, 377);
			// 
			// label3D1
			// 
			this.label3D1.BackColor = System.Drawing.Color.Transparent;
			this.label3D1.BorderColor = System.Drawing.Color.Black;
			this.label3D1.BorderWidth = 0;
			this.label3D1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
			this.label3D1.ForeColor = System.Drawing.Color.White;
			this.label3D1.HighlightColor = System.Drawing.Color.White;
			this.label3D1.Location = new System.Drawing.Point(13, 17);
			this.label3D1.Name = "label3D1";
			this.label3D1.Offset = 1;
			this.label3D1.Rotation = 0;
			this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D1.Size = new System.Drawing.Size(211, 54);
			this.label3D1.TabIndex = 3;
			this.label3D1.Text = "Web Server";
			this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
			this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D1.UseTheme = true;
			// 
			// slideSwitch1
			// 
			this.slideSwitch1.BackColor = System.Drawing.Color.White;
			this.slideSwitch1.ButtonColor = System.Drawing.Color.Maroon;
			this.slideSwitch1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
			this.slideSwitch1.ForeColor = System.Drawing.Color.White;
			this.slideSwitch1.Location = new System.Drawing.Point(13, 77);
			this.slideSwitch1.Name = "slideSwitch1";
			this.slideSwitch1.OffText = "OFF";
			this.slideSwitch1.OnText = "ON";
			this.slideSwitch1.Size = new System.Drawing.Size(200, 54);
			this.slideSwitch1.State = SeltaTro.Controls.SlideSwitch.SwitchState.OFF;
			this.slideSwitch1.TabIndex = 2;
			this.slideSwitch1.Text = "slideSwitch1";
			// 
			// WebServerAdmin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "Web Server";
			this.Controls.Add(this.gradientPanel1);
			this.GroupName = "System";
			this.Icon = ((System.Drawing.Image)(resources.GetObject("$this.Icon")));
			this.Mode = SeltaTro.AdminGroup.Technician;
			this.Name = "WebServerAdmin";
			this.OnShown += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.WebServerAdmin_OnShown);
			this.OnSave += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.WebServerAdmin_OnSave);
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

			}
		#endregion

		private SeltaTro.Controls.GradientPanel gradientPanel1;
		private SeltaTro.Controls.Label3D label3D1;
		private SeltaTro.Controls.SlideSwitch slideSwitch1;

		}
	}
