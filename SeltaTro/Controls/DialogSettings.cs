/*
 * An admin panel page in the "System" group that edits one value, the keyboard time-out, stored in
 * local settings under section "Keyboard" and key "TimeOut". When shown it puts the stored value
 * into a numeric edit box, passing "30" as the default. On save it converts the text to an int and
 * writes it back. A failed conversion or write is shown in a message dialog instead of being
 * thrown.
 */
using System;
using System.Drawing;

namespace SeltaTro.Controls
{
	public class DialogSettings : AdminPanel
	{
		private GradientPanel gradientPanel1;
		private Label3D label3D1;
		private EditBox editBox1;

		#region Windows Form Designer generated code
		public DialogSettings()
		{

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSettings));
			this.gradientPanel1 = new SeltaTro.Controls.GradientPanel();
			this.label3D1 = new SeltaTro.Controls.Label3D();
			this.editBox1 = new SeltaTro.Controls.EditBox();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.BorderColor = System.Drawing.Color.Empty;
			this.gradientPanel1.BorderWidth = 0;
			this.gradientPanel1.Controls.Add(this.editBox1);
			this.gradientPanel1.Controls.Add(this.label3D1);
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel1.GradientEnd = System.Drawing.Color.DarkBlue;
			this.gradientPanel1.GradientStart = System.Drawing.Color.RoyalBlue;
			this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.ShadowColor = System.Drawing.Color.Empty;
			this.gradientPanel1.ShadowDepth = 0;
			this.gradientPanel1.Size = new System.Drawing.Size(628, 355);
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
			this.label3D1.Offset = 1;
			this.label3D1.Rotation = 0;
			this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D1.Size = new System.Drawing.Size(150, 30);
			this.label3D1.TabIndex = 0;
			this.label3D1.Text = "Time Out";
			this.label3D1.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D1.UseTheme = true;
			// 
			// editBox1
			// 
			this.editBox1.BorderColor = System.Drawing.Color.Black;
			this.editBox1.BorderWidth = 2;
			this.editBox1.Caption = "Time Out";
			this.editBox1.CursorStyle = SeltaTro.CursorStyle.None;
			this.editBox1.DataType = SeltaTro.EditValueType.Integer;
			this.editBox1.Keyboard = SeltaTro.KeypoardType.Numeric;
			this.editBox1.Location = new System.Drawing.Point(3, 39);
			this.editBox1.Name = "editBox1";
			this.editBox1.PasswordChar = '\0';
			this.editBox1.SelectionLength = 0;
			this.editBox1.SelectionStart = 0;
			this.editBox1.Size = new System.Drawing.Size(240, 45);
			this.editBox1.TabIndex = 1;
			this.editBox1.Text = "editBox1";
			this.editBox1.UseTheme = true;
			// 
			// DialogSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "Dialogs";
			this.Controls.Add(this.gradientPanel1);
			this.GroupName = "System";
			this.Icon = ((System.Drawing.Image)(resources.GetObject("$this.Icon")));
			this.Name = "DialogSettings";
			this.Size = new System.Drawing.Size(628, 355);
			this.OnShown += new PopupPanel.AdminEventHandler(this.DialogSettings_OnShown);
			this.OnSave += new PopupPanel.AdminEventHandler(this.DialogSettings_OnSave);
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void DialogSettings_OnShown()
		{
			// The stored value is read as a string, so it goes into the edit box as text.
			editBox1.Text = Utility.LocalSettings.ReadString("Keyboard","TimeOut","30");	
		}

		private void DialogSettings_OnSave()
		{
			try
			{
				// Convert.ToInt32 throws on non-numeric text or values outside the int range; the
				// write is then skipped and the catch below reports the error.
				Utility.LocalSettings.WriteInt("Keyboard","TimeOut",Convert.ToInt32(editBox1.Text));
			}
			catch(Exception ex)
			{
				Forms.MessageDialog.ShowException(ex);
			}
			
		}
	}
}
