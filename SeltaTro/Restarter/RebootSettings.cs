/*
 * Loads, edits and saves the automatic restart switch, hour and minute, kept as local settings
 * under the "Restart" section. When the panel is shown, RebootSettings_OnShown copies the stored
 * values into the check box and the two text boxes. The EDIT buttons open an integer keypad seeded
 * from their box and write back only in-range results. RebootSettings_OnSave then writes all three
 * values back through the private static setters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Forms;

namespace SeltaTro.Restarter
{
	public class RebootSettings : AdminPanel
	{
		private GradientPanel gradientPanel1;
		private CheckBox checkBox1;
		/// <summary>
		/// button2 edits textBox2, the minute, and button1 edits textBox1, the hour, so each pair
		/// must stay matched when the layout changes.
		/// </summary>
		private Button button2;
		private Button button1;
		private TextBox textBox2;
		private Label3D label3D4;
		private TextBox textBox1;
		private Label3D label3D3;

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
			this.gradientPanel1 = new SeltaTro.Controls.GradientPanel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label3D4 = new SeltaTro.Controls.Label3D();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label3D3 = new SeltaTro.Controls.Label3D();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.BorderColor = System.Drawing.Color.Empty;
			this.gradientPanel1.BorderWidth = 0;
			this.gradientPanel1.Controls.Add(this.button2);
			this.gradientPanel1.Controls.Add(this.button1);
			this.gradientPanel1.Controls.Add(this.textBox2);
			this.gradientPanel1.Controls.Add(this.label3D4);
			this.gradientPanel1.Controls.Add(this.textBox1);
			this.gradientPanel1.Controls.Add(this.label3D3);
			this.gradientPanel1.Controls.Add(this.checkBox1);
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel1.GradientEnd = System.Drawing.Color.White;
			this.gradientPanel1.GradientStart = System.Drawing.Color.White;
			this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.ShadowColor = System.Drawing.Color.Empty;
			this.gradientPanel1.ShadowDepth = 0;
			this.gradientPanel1.Size = new System.Drawing.Size(533, 431);
			this.gradientPanel1.TopDown = true;
			// 
			// checkBox1
			// 
			this.checkBox1.BackColor = System.Drawing.Color.White;
			this.checkBox1.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.checkBox1.Location = new System.Drawing.Point(13, 14);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(417, 42);
			this.checkBox1.TabIndex = 27;
			this.checkBox1.Text = "Enable Restart";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(128, 207);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(72, 35);
			this.button2.TabIndex = 33;
			this.button2.Text = "EDIT";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(128, 118);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 35);
			this.button1.TabIndex = 32;
			this.button1.Text = "EDIT";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// textBox2
			// 
			this.textBox2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.textBox2.Location = new System.Drawing.Point(13, 207);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(109, 35);
			this.textBox2.TabIndex = 31;
			// 
			// label3D4
			// 
			this.label3D4.BackColor = System.Drawing.Color.Transparent;
			this.label3D4.BorderColor = System.Drawing.Color.Black;
			this.label3D4.BorderWidth = 0;
			this.label3D4.ForeColor = System.Drawing.Color.Black;
			this.label3D4.HighlightColor = System.Drawing.Color.White;
			this.label3D4.Location = new System.Drawing.Point(13, 171);
			this.label3D4.Name = "label3D4";
			this.label3D4.Offset = 1;
			this.label3D4.Rotation = 0;
			this.label3D4.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D4.Size = new System.Drawing.Size(150, 30);
			this.label3D4.TabIndex = 30;
			this.label3D4.Text = "Minute";
			this.label3D4.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D4.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D4.UseTheme = true;
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.textBox1.Location = new System.Drawing.Point(13, 118);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(109, 35);
			this.textBox1.TabIndex = 29;
			// 
			// label3D3
			// 
			this.label3D3.BackColor = System.Drawing.Color.Transparent;
			this.label3D3.BorderColor = System.Drawing.Color.Black;
			this.label3D3.BorderWidth = 0;
			this.label3D3.ForeColor = System.Drawing.Color.Black;
			this.label3D3.HighlightColor = System.Drawing.Color.White;
			this.label3D3.Location = new System.Drawing.Point(13, 82);
			this.label3D3.Name = "label3D3";
			this.label3D3.Offset = 1;
			this.label3D3.Rotation = 0;
			this.label3D3.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D3.Size = new System.Drawing.Size(150, 30);
			this.label3D3.TabIndex = 28;
			this.label3D3.Text = "Hour";
			this.label3D3.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D3.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D3.UseTheme = true;
			// 
			// RebootSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "Auto Restart";
			this.Controls.Add(this.gradientPanel1);
			this.GroupName = "Hardware";
			this.Mode = SeltaTro.AdminGroup.Technician;
			this.Name = "RebootSettings";
			this.Size = new System.Drawing.Size(533, 431);
			this.OnShown += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.RebootSettings_OnShown);
			this.OnSave += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.RebootSettings_OnSave);
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		public RebootSettings()
		{
			InitializeComponent();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			int val = 0;
			// An empty box or non-numeric text opens the keypad at 0.
			if(!string.IsNullOrEmpty(this.textBox2.Text)) int.TryParse(this.textBox2.Text, out val);
			// val is passed by reference, so the number the dialog leaves in it is the one
			// range-checked next.
			KeyboardDialog.GetIntegerValue("Minute",ref val);
			// Minutes must be 0 to 59. Any other entry is dropped, and the box keeps its previous
			// text.
			if(val >= 0 && val < 60) this.textBox2.Text = val.ToString();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			int val = 0;
			// TryParse sets val to 0 when the text is not a number, so the hour keypad also starts
			// at 0 for bad text.
			if(!string.IsNullOrEmpty(this.textBox1.Text)) int.TryParse(this.textBox1.Text, out val);
			KeyboardDialog.GetIntegerValue("Hour",ref val);
			// Hours use the 24-hour range 0 to 23. An out-of-range entry leaves the box unchanged.
			if(val >= 0 && val < 24) this.textBox1.Text = val.ToString();
		}
		#region Properties 
		
		/// <summary>
		/// Static, so the settings can be read without a panel instance. The setters are private,
		/// so only this panel's save writes the "Restart" keys.
		/// </summary>
		public static bool RestartEnabled
		{
			get
			{
				return Utility.LocalSettings.ReadBool("Restart", "Enabled", false);
			}
			private set { Utility.LocalSettings.WriteBool("Restart", "Enabled", value); }
		}

		public static string Hour
		{
			// Stored as text. With nothing saved, the restart time reads as hour "21" and minute
			// "0", which is 21:00.
			get { return Utility.LocalSettings.ReadString("Restart", "Hour", "21"); }
			private set { Utility.LocalSettings.WriteString("Restart", "Hour", value); }
		}
		public static string Minute
		{
			get { return Utility.LocalSettings.ReadString("Restart", "Minute", "0"); }
			private set { Utility.LocalSettings.WriteString("Restart", "Minute", value); }
		}


		#endregion

		void RebootSettings_OnShown()
		{
			this.checkBox1.Checked = RestartEnabled;
			// The stored text is shown unchecked, so a saved hour or minute outside the EDIT
			// ranges appears as it was written.
			this.textBox1.Text = Hour;
			this.textBox2.Text = Minute;
		}
		/// <summary>
		/// Saves the box text as it is; the 0 to 59 and 0 to 23 checks apply only to values entered
		/// through the EDIT buttons.
		/// </summary>
		void RebootSettings_OnSave()
		{
			// Each value goes to its own key, so the enabled flag, hour and minute are written one
			// after another.
			RestartEnabled = this.checkBox1.Checked;
			Hour = this.textBox1.Text;
			Minute = this.textBox2.Text;
		}
	}

}
