/*
 * Loads the "Database" section of LocalSettings into the edit boxes and provider combo when the
 * panel is shown, checks the entries for the chosen provider and writes them back on save, and can
 * try a connection with the entered values. The show and save handlers are attached to OnShown and
 * OnSave in InitializeComponent. A failed check is reported by throwing an Exception whose message
 * is meant for the user. The test button copies the same fields into the session1 component and
 * opens it, and writes no settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Data;
using SeltaTro.Forms;
using SeltaTro.Utility;

namespace SeltaTro.DataControls
{
	/// <summary>
	/// Admin panel that edits connection settings in the "Database" section of LocalSettings and
	/// can test a connection.
	/// </summary>
	public class DbSettings : AdminPanel
	{
		private EditBox editBoxPort;
		private Label3D label3D6;
		private EditBox editBoxPassword;
		private Label3D label3D5;
		private EditBox editBoxUser;
		private EditBox editBoxDatabase;
		private Label3D label3D4;
		private Label3D label3D3;
		private Label3D label3D2;
		private ComboBox comboBox1;
		private Label3D label3D1;
		private EditBox editBoxServer;
		private ImageButton imageButton1;
		/// <summary>
		/// Created in InitializeComponent and reused by every connection test, each of which
		/// overwrites all six connection properties it sets.
		/// </summary>
		private Session session1;
		private IContainer components = null;
		public DbSettings()
		{
			InitializeComponent();
		}

		private void DbSettings_OnShown()
		{
            this.editBoxDatabase.Text = LocalSettings.ReadString("Database", "Catalog", "");
            this.editBoxPassword.Text = LocalSettings.ReadString("Database", "Password", string.Empty);
            this.editBoxPort.Text = LocalSettings.ReadString("Database", "Port", "0");
            this.editBoxServer.Text = LocalSettings.ReadString("Database", "DataSource", "");
            this.editBoxUser.Text = LocalSettings.ReadString("Database", "User", string.Empty);
			// Provider is stored 1-based while the combo index is 0-based; the default 1 selects
			// "SQL Ce".
			comboBox1.SelectedIndex = LocalSettings.ReadInt("Database", "Provider", 1) - 1;
		}

		private void DbSettings_OnSave()
		{
			// Index 1 is SQL Server and 2 is Remote. SQL Ce and SQLite fall to default, which
			// needs only a database file name.
			switch (comboBox1.SelectedIndex)
			{
				// The catalog and both the user and the password must be non-empty here, while the
				// server field is not checked for this provider.
				case 1:
					if (string.IsNullOrEmpty(editBoxUser.Text) || string.IsNullOrEmpty(editBoxPassword.Text))
						throw new Exception("Integrated security is not supported. Please enter a SQL Server user name and password.");
					if (string.IsNullOrEmpty(editBoxDatabase.Text))
						throw new Exception("Please specify the name of the database on the the SQL Server.");
					break;
				case 2:
					// Port "0" counts as unset, matching the default loaded in OnShown.
					if (string.IsNullOrEmpty(editBoxServer.Text) || string.IsNullOrEmpty(editBoxPort.Text) || editBoxPort.Text == "0")
						throw new Exception("Please specify the host name or IP address and port number (typically 8095) for the remote connection.");
					if (string.IsNullOrEmpty(editBoxDatabase.Text))
						throw new Exception("Please specify a file name for the remote database.");
					break;
				// Also taken when SelectedIndex is -1, with nothing selected, and the save then
				// stores Provider 0.
				default:
					if (string.IsNullOrEmpty(editBoxDatabase.Text))
						throw new Exception("Please specify a file name for the local SQL Ce database.");
					break;
			}
			// Reached only after validation passes; a thrown message aborts the save before
			// anything is written.
			LocalSettings.WriteString("Database", "Catalog", editBoxDatabase.Text);
			LocalSettings.WriteString("Database", "Password", editBoxPassword.Text);
			// Convert.ToInt32 throws FormatException for empty or non-numeric text.
			LocalSettings.WriteInt("Database", "Port", Convert.ToInt32(editBoxPort.Text));
			LocalSettings.WriteString("Database", "DataSource", editBoxServer.Text);
			LocalSettings.WriteString("Database", "User", editBoxUser.Text);
			// For example, Remote at index 2 is stored as 3.
			LocalSettings.WriteInt("Database", "Provider", comboBox1.SelectedIndex + 1);
		}

		/// <summary>
		/// Uses the values on screen rather than the stored settings, so a setup can be tried
		/// before it is saved.
		/// </summary>
		private void imageButton1_Click(object sender, EventArgs e)
		{
			try
			{
				// The cast binds before +1, giving the same 1-based value as the stored Provider
				// setting.
				session1.Provider = (Session.Providers)comboBox1.SelectedIndex + 1;
				session1.Catalog = editBoxDatabase.Text;
				session1.Password = editBoxPassword.Text;
				// A non-numeric or empty port throws here, before Open, and the catch then shows
				// that conversion message instead of a connection error.
				session1.Port = Convert.ToInt32(editBoxPort.Text);
				session1.DataSource = editBoxServer.Text;
				session1.UserID = editBoxUser.Text;
				// The test connection is not kept open; Close in finally runs even when Open
				// fails.
				session1.KeepOpen = false;
				session1.Open();
				MessageDialog.ShowMessage("CONNECTION TEST", "Success!", 5);
			}
			catch (Exception ex)
			{
				// Full details go to the trace, while the dialog shows only the message.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				MessageDialog.ShowMessage("CONNECTION TEST", ex.Message);
			}
			finally
			{
				// Also runs when the failure came before Open was reached, such as a bad port.
				session1.Close();
			}
		}

		/// <summary>
		/// Disposes the designer container created in InitializeComponent before the base panel's
		/// own cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Fills the combo in the order SQL Ce, SQL Server, Remote, SQLite, which the Provider
		/// index arithmetic and the switch in OnSave rely on, and attaches the show, save and click
		/// handlers. Reordering the items would change which stored Provider value maps to which
		/// option.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbSettings));
			this.editBoxPort = new SeltaTro.Controls.EditBox();
			this.label3D6 = new SeltaTro.Controls.Label3D();
			this.editBoxPassword = new SeltaTro.Controls.EditBox();
			this.label3D5 = new SeltaTro.Controls.Label3D();
			this.editBoxUser = new SeltaTro.Controls.EditBox();
			this.editBoxDatabase = new SeltaTro.Controls.EditBox();
			this.label3D4 = new SeltaTro.Controls.Label3D();
			this.label3D3 = new SeltaTro.Controls.Label3D();
			this.label3D2 = new SeltaTro.Controls.Label3D();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label3D1 = new SeltaTro.Controls.Label3D();
			this.editBoxServer = new SeltaTro.Controls.EditBox();
			this.imageButton1 = new SeltaTro.Controls.ImageButton();
			this.session1 = new SeltaTro.Data.Session(this.components);
			this.SuspendLayout();
			// 
			// editBoxPort
			// 
			this.editBoxPort.BorderColor = System.Drawing.Color.Black;
			this.editBoxPort.BorderWidth = 2;
			this.editBoxPort.Caption = null;
			this.editBoxPort.CursorStyle = SeltaTro.CursorStyle.None;
			this.editBoxPort.DataType = SeltaTro.EditValueType.String;
			this.editBoxPort.Font = new System.Drawing.Font("Arial", 20F);
			this.editBoxPort.Keyboard = SeltaTro.KeypoardType.Numeric;
			this.editBoxPort.Location = new System.Drawing.Point(305, 41);
			this.editBoxPort.Name = "editBoxPort";
			this.editBoxPort.PasswordChar = '\0';
			this.editBoxPort.SelectionLength = 0;
			this.editBoxPort.SelectionStart = 0;
			this.editBoxPort.Size = new System.Drawing.Size(294, 44);
			this.editBoxPort.TabIndex = 23;
			this.editBoxPort.UseTheme = true;
			// 
			// label3D6
			// 
			this.label3D6.BackColor = System.Drawing.Color.Transparent;
			this.label3D6.BorderColor = System.Drawing.Color.Black;
			this.label3D6.BorderWidth = 0;
			this.label3D6.ForeColor = System.Drawing.Color.White;
			this.label3D6.HighlightColor = System.Drawing.Color.White;
			this.label3D6.Location = new System.Drawing.Point(305, 5);
			this.label3D6.Name = "label3D6";
			this.label3D6.Offset = 1;
			this.label3D6.Rotation = 0;
			this.label3D6.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D6.Size = new System.Drawing.Size(150, 30);
			this.label3D6.TabIndex = 22;
			this.label3D6.Text = "Port Number";
			this.label3D6.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D6.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D6.UseTheme = true;
			// 
			// editBoxPassword
			// 
			this.editBoxPassword.BorderColor = System.Drawing.Color.Black;
			this.editBoxPassword.BorderWidth = 2;
			this.editBoxPassword.Caption = null;
			this.editBoxPassword.CursorStyle = SeltaTro.CursorStyle.None;
			this.editBoxPassword.DataType = SeltaTro.EditValueType.String;
			this.editBoxPassword.Font = new System.Drawing.Font("Arial", 20F);
			this.editBoxPassword.Keyboard = SeltaTro.KeypoardType.Alpha;
			this.editBoxPassword.Location = new System.Drawing.Point(305, 294);
			this.editBoxPassword.Name = "editBoxPassword";
			this.editBoxPassword.PasswordChar = '\0';
			this.editBoxPassword.SelectionLength = 0;
			this.editBoxPassword.SelectionStart = 0;
			this.editBoxPassword.Size = new System.Drawing.Size(294, 44);
			this.editBoxPassword.TabIndex = 21;
			this.editBoxPassword.UseTheme = true;
			// 
			// label3D5
			// 
			this.label3D5.BackColor = System.Drawing.Color.Transparent;
			this.label3D5.BorderColor = System.Drawing.Color.Black;
			this.label3D5.BorderWidth = 0;
			this.label3D5.ForeColor = System.Drawing.Color.White;
			this.label3D5.HighlightColor = System.Drawing.Color.White;
			this.label3D5.Location = new System.Drawing.Point(305, 258);
			this.label3D5.Name = "label3D5";
			this.label3D5.Offset = 1;
			this.label3D5.Rotation = 0;
			this.label3D5.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D5.Size = new System.Drawing.Size(150, 30);
			this.label3D5.TabIndex = 20;
			this.label3D5.Text = "Password";
			this.label3D5.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D5.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D5.UseTheme = true;
			// 
			// editBoxUser
			// 
			this.editBoxUser.BorderColor = System.Drawing.Color.Black;
			this.editBoxUser.BorderWidth = 2;
			this.editBoxUser.Caption = null;
			this.editBoxUser.CursorStyle = SeltaTro.CursorStyle.None;
			this.editBoxUser.DataType = SeltaTro.EditValueType.String;
			this.editBoxUser.Font = new System.Drawing.Font("Arial", 20F);
			this.editBoxUser.Keyboard = SeltaTro.KeypoardType.Alpha;
			this.editBoxUser.Location = new System.Drawing.Point(5, 294);
			this.editBoxUser.Name = "editBoxUser";
			this.editBoxUser.PasswordChar = '\0';
			this.editBoxUser.SelectionLength = 0;
			this.editBoxUser.SelectionStart = 0;
			this.editBoxUser.Size = new System.Drawing.Size(294, 44);
			this.editBoxUser.TabIndex = 19;
			this.editBoxUser.UseTheme = true;
			// 
			// editBoxDatabase
			// 
			this.editBoxDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.editBoxDatabase.BorderColor = System.Drawing.Color.Black;
			this.editBoxDatabase.BorderWidth = 2;
			this.editBoxDatabase.Caption = null;
			this.editBoxDatabase.CursorStyle = SeltaTro.CursorStyle.None;
			this.editBoxDatabase.DataType = SeltaTro.EditValueType.String;
			this.editBoxDatabase.Font = new System.Drawing.Font("Arial", 20F);
			this.editBoxDatabase.Keyboard = SeltaTro.KeypoardType.Alpha;
			this.editBoxDatabase.Location = new System.Drawing.Point(5, 208);
			this.editBoxDatabase.Name = "editBoxDatabase";
			this.editBoxDatabase.PasswordChar = '\0';
			this.editBoxDatabase.SelectionLength = 0;
			this.editBoxDatabase.SelectionStart = 0;
			this.editBoxDatabase.Size = new System.Drawing.Size(594, 44);
			this.editBoxDatabase.TabIndex = 18;
			this.editBoxDatabase.UseTheme = true;
			// 
			// label3D4
			// 
			this.label3D4.BackColor = System.Drawing.Color.Transparent;
			this.label3D4.BorderColor = System.Drawing.Color.Black;
			this.label3D4.BorderWidth = 0;
			this.label3D4.ForeColor = System.Drawing.Color.White;
			this.label3D4.HighlightColor = System.Drawing.Color.White;
			this.label3D4.Location = new System.Drawing.Point(5, 258);
			this.label3D4.Name = "label3D4";
			this.label3D4.Offset = 1;
			this.label3D4.Rotation = 0;
			this.label3D4.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D4.Size = new System.Drawing.Size(150, 30);
			this.label3D4.TabIndex = 17;
			this.label3D4.Text = "User ID";
			this.label3D4.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D4.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D4.UseTheme = true;
			// 
			// label3D3
			// 
			this.label3D3.BackColor = System.Drawing.Color.Transparent;
			this.label3D3.BorderColor = System.Drawing.Color.Black;
			this.label3D3.BorderWidth = 0;
			this.label3D3.ForeColor = System.Drawing.Color.White;
			this.label3D3.HighlightColor = System.Drawing.Color.White;
			this.label3D3.Location = new System.Drawing.Point(5, 172);
			this.label3D3.Name = "label3D3";
			this.label3D3.Offset = 1;
			this.label3D3.Rotation = 0;
			this.label3D3.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D3.Size = new System.Drawing.Size(150, 30);
			this.label3D3.TabIndex = 16;
			this.label3D3.Text = "Database Name";
			this.label3D3.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D3.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D3.UseTheme = true;
			// 
			// label3D2
			// 
			this.label3D2.BackColor = System.Drawing.Color.Transparent;
			this.label3D2.BorderColor = System.Drawing.Color.Black;
			this.label3D2.BorderWidth = 0;
			this.label3D2.ForeColor = System.Drawing.Color.White;
			this.label3D2.HighlightColor = System.Drawing.Color.White;
			this.label3D2.Location = new System.Drawing.Point(5, 86);
			this.label3D2.Name = "label3D2";
			this.label3D2.Offset = 1;
			this.label3D2.Rotation = 0;
			this.label3D2.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D2.Size = new System.Drawing.Size(400, 30);
			this.label3D2.TabIndex = 15;
			this.label3D2.Text = "Data Source (Server)";
			this.label3D2.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D2.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D2.UseTheme = true;
			// 
			// comboBox1
			// 
			this.comboBox1.Font = new System.Drawing.Font("Tahoma", 20F);
			this.comboBox1.Items.Add("SQL Ce");
			this.comboBox1.Items.Add("SQL Server");
			this.comboBox1.Items.Add("Remote");
			this.comboBox1.Items.Add("SQLite");
			this.comboBox1.Location = new System.Drawing.Point(5, 41);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(294, 47);
			this.comboBox1.TabIndex = 14;
			// 
			// label3D1
			// 
			this.label3D1.BackColor = System.Drawing.Color.Transparent;
			this.label3D1.BorderColor = System.Drawing.Color.Black;
			this.label3D1.BorderWidth = 0;
			this.label3D1.ForeColor = System.Drawing.Color.White;
			this.label3D1.HighlightColor = System.Drawing.Color.White;
			this.label3D1.Location = new System.Drawing.Point(5, 5);
			this.label3D1.Name = "label3D1";
			this.label3D1.Offset = 1;
			this.label3D1.Rotation = 0;
			this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D1.Size = new System.Drawing.Size(251, 30);
			this.label3D1.TabIndex = 13;
			this.label3D1.Text = "Database Provider";
			this.label3D1.TextPosition = SeltaTro.TextAlignment.CenterLeft;
			this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D1.UseTheme = true;
			// 
			// editBoxServer
			// 
			this.editBoxServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.editBoxServer.BorderColor = System.Drawing.Color.Black;
			this.editBoxServer.BorderWidth = 2;
			this.editBoxServer.Caption = null;
			this.editBoxServer.CursorStyle = SeltaTro.CursorStyle.None;
			this.editBoxServer.DataType = SeltaTro.EditValueType.String;
			this.editBoxServer.Font = new System.Drawing.Font("Arial", 20F);
			this.editBoxServer.Keyboard = SeltaTro.KeypoardType.Alpha;
			this.editBoxServer.Location = new System.Drawing.Point(5, 122);
			this.editBoxServer.Name = "editBoxServer";
			this.editBoxServer.PasswordChar = '\0';
			this.editBoxServer.SelectionLength = 0;
			this.editBoxServer.SelectionStart = 0;
			this.editBoxServer.Size = new System.Drawing.Size(594, 44);
			this.editBoxServer.TabIndex = 12;
			this.editBoxServer.UseTheme = true;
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
			this.imageButton1.Location = new System.Drawing.Point(5, 344);
			this.imageButton1.Name = "imageButton1";
			this.imageButton1.Radius = 16;
			this.imageButton1.ShadowColor = System.Drawing.Color.DimGray;
			this.imageButton1.ShadowDepth = 4;
			this.imageButton1.Size = new System.Drawing.Size(215, 48);
			this.imageButton1.TabIndex = 24;
			this.imageButton1.Text = "TEST SETTINGS";
			this.imageButton1.TextPosition = SeltaTro.TextAlignment.Center;
			this.imageButton1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.imageButton1.UseTheme = true;
			this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
			// 
			// session1
			// 
			this.session1.Catalog = null;
			this.session1.DataSource = null;
			this.session1.Dictionary = null;
			this.session1.KeepOpen = true;
			this.session1.Password = null;
			this.session1.Port = 0;
			this.session1.Provider = SeltaTro.Data.Session.Providers.SQLCe;
			this.session1.UserID = null;
			// 
			// DbSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "Settings";
			this.Controls.Add(this.imageButton1);
			this.Controls.Add(this.editBoxPort);
			this.Controls.Add(this.label3D6);
			this.Controls.Add(this.editBoxPassword);
			this.Controls.Add(this.label3D5);
			this.Controls.Add(this.editBoxUser);
			this.Controls.Add(this.editBoxDatabase);
			this.Controls.Add(this.label3D4);
			this.Controls.Add(this.label3D3);
			this.Controls.Add(this.label3D2);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label3D1);
			this.Controls.Add(this.editBoxServer);
			this.GroupName = "Database";
			this.Hidden = true;
			this.Icon = ((System.Drawing.Image)(resources.GetObject("$this.Icon")));
			this.Name = "DbSettings";
			this.Size = new System.Drawing.Size(604, 409);
			this.OnShown += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.DbSettings_OnShown);
			this.OnSave += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.DbSettings_OnSave);
			this.ResumeLayout(false);

		}
	}
}
