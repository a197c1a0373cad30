using System;
using System.ComponentModel;
using SeltaTro.Controls;
using SeltaTro.Utility;

namespace SeltaTro.DataControls
{
	/// <summary>
	/// Admin panel that switches the data server on or off and sets its port, under
	/// Database/Server_Enabled and Database/Server_Port, which DataRepository.StartServer reads.
	/// </summary>
	public class DbServer : AdminPanel
	{
		private GradientPanel gradientPanel1;
		private Label3D label3D1;
		private SlideSwitch slideSwitch1;
		private Label3D label3D2;
		private EditBox editBoxPort;
		private IContainer components = null;

		public DbServer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The defaults are DataRepository's: off, port 8095.
		/// </summary>
		private void DbServer_OnShown()
		{
			if (LocalSettings.ReadBool("Database", "Server_Enabled", false))
				slideSwitch1.State = SlideSwitch.SwitchState.ON;
			else
				slideSwitch1.State = SlideSwitch.SwitchState.OFF;
			editBoxPort.Text = LocalSettings.ReadString("Database", "Server_Port", "8095");
		}

		/// <summary>
		/// Convert.ToInt32 throws for a port that is not a number, before anything is written.
		/// </summary>
		private void DbServer_OnSave()
		{
			int port = Convert.ToInt32(editBoxPort.Text);
			LocalSettings.WriteBool("Database", "Server_Enabled", slideSwitch1.State == SlideSwitch.SwitchState.ON);
			LocalSettings.WriteInt("Database", "Server_Port", port);
		}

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
			this.gradientPanel1 = new SeltaTro.Controls.GradientPanel();
			this.label3D1 = new SeltaTro.Controls.Label3D();
			this.slideSwitch1 = new SeltaTro.Controls.SlideSwitch();
			this.label3D2 = new SeltaTro.Controls.Label3D();
			this.editBoxPort = new SeltaTro.Controls.EditBox();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.Controls.Add(this.label3D1);
			this.gradientPanel1.Controls.Add(this.slideSwitch1);
			this.gradientPanel1.Controls.Add(this.label3D2);
			this.gradientPanel1.Controls.Add(this.editBoxPort);
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel1.GradientEnd = System.Drawing.Color.DarkBlue;
			this.gradientPanel1.GradientStart = System.Drawing.Color.RoyalBlue;
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.Size = new System.Drawing.Size(604, 409);
			// 
			// label3D1
			// 
			this.label3D1.BackColor = System.Drawing.Color.Transparent;
			this.label3D1.ForeColor = System.Drawing.Color.White;
			this.label3D1.Location = new System.Drawing.Point(5, 5);
			this.label3D1.Name = "label3D1";
			this.label3D1.Offset = 1;
			this.label3D1.Size = new System.Drawing.Size(251, 30);
			this.label3D1.Text = "Database Server";
			this.label3D1.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D1.UseTheme = true;
			// 
			// slideSwitch1
			// 
			this.slideSwitch1.BackColor = System.Drawing.Color.White;
			this.slideSwitch1.ButtonColor = System.Drawing.Color.Maroon;
			this.slideSwitch1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
			this.slideSwitch1.ForeColor = System.Drawing.Color.White;
			this.slideSwitch1.Location = new System.Drawing.Point(5, 41);
			this.slideSwitch1.Name = "slideSwitch1";
			this.slideSwitch1.OffText = "OFF";
			this.slideSwitch1.OnText = "ON";
			this.slideSwitch1.Size = new System.Drawing.Size(200, 54);
			this.slideSwitch1.State = SeltaTro.Controls.SlideSwitch.SwitchState.OFF;
			this.slideSwitch1.TabIndex = 0;
			// 
			// label3D2
			// 
			this.label3D2.BackColor = System.Drawing.Color.Transparent;
			this.label3D2.ForeColor = System.Drawing.Color.White;
			this.label3D2.Location = new System.Drawing.Point(5, 101);
			this.label3D2.Name = "label3D2";
			this.label3D2.Offset = 1;
			this.label3D2.Size = new System.Drawing.Size(150, 30);
			this.label3D2.Text = "Port Number";
			this.label3D2.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D2.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D2.UseTheme = true;
			// 
			// editBoxPort
			// 
			this.editBoxPort.BorderColor = System.Drawing.Color.Black;
			this.editBoxPort.BorderWidth = 2;
			this.editBoxPort.DataType = SeltaTro.EditValueType.Integer;
			this.editBoxPort.Font = new System.Drawing.Font("Arial", 20F);
			this.editBoxPort.Keyboard = SeltaTro.KeypoardType.Numeric;
			this.editBoxPort.Location = new System.Drawing.Point(5, 137);
			this.editBoxPort.Name = "editBoxPort";
			this.editBoxPort.Size = new System.Drawing.Size(294, 44);
			this.editBoxPort.TabIndex = 1;
			this.editBoxPort.UseTheme = true;
			// 
			// DbServer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "Server";
			this.Controls.Add(this.gradientPanel1);
			this.GroupName = "Database";
			this.Hidden = true;
			this.Icon = SeltaTro.Properties.Resources.satellite_128;
			this.Name = "DbServer";
			this.Size = new System.Drawing.Size(604, 409);
			this.OnShown += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.DbServer_OnShown);
			this.OnSave += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.DbServer_OnSave);
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
