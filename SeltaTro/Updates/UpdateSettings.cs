/*
 * An admin panel that stores whether automatic updates are on and at what time of day, and that
 * downloads newer files from an FTP server on demand. The update button runs CheckForUpdates,
 * which reads a list of remote folders from a local text file and connects to the server. It walks
 * each listed folder, and then the updater folder, recursively with CheckFolder. Any file whose
 * server date is newer than the installed copy is downloaded into a staging tree. The
 * EntryDirectory field holds the root currently being walked, so that nested paths can be made
 * relative to it. If the staging directory exists afterwards, SetPowerState.exe is launched with
 * "reboot".
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

using Microsoft.WindowsCE.Forms;

using FTP;
using RemObjects.InternetPack.Ftp;

using SeltaTro.Controls;
using SeltaTro.Utility;

using SeltaTro.Forms;

namespace SeltaTro.Updates
{
	/// <summary>
	/// Settings panel for automatic updates.
	/// </summary>
	public class UpdateSettings : AdminPanel
	{
		private SeltaTro.Controls.SlideSwitch slideSwitch1;
		private SeltaTro.Controls.Label3D label3D1;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private SeltaTro.Controls.Label3D label3D2;
		private System.Windows.Forms.Button buttonUpdate;
		private FTPFacade ftpFacade1;
		private System.Windows.Forms.TextBox textBox1;
		private SeltaTro.Controls.Label3D label3D3;
		private string EntryDirectory = string.Empty;
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		public UpdateSettings()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		public static bool Enabled
		{
			// Stored in local settings under the Updates section, and off when no value has been
			// saved.
			get { return LocalSettings.ReadBool("Updates", "Enabled", false); }
			private set { LocalSettings.WriteBool("Updates", "Enabled", value); }
		}

		public static DateTime TimeOfDay
		{
			// The default carries 21:00, which the hh:mm tt picker shows as 09:00 PM.
			get { return LocalSettings.ReadDateTime("Updates", "Time", new DateTime(2000, 1, 1, 21, 0, 0)); }
			private set { LocalSettings.WriteDateTime("Updates", "Time", value); }
		}

		/// <summary>
		/// Reloads the saved values into the controls each time the panel is shown.
		/// </summary>
		private void UpdateSettings_OnShown()
		{
			if (Enabled)
				slideSwitch1.State = SlideSwitch.SwitchState.ON;
			else
				slideSwitch1.State = SlideSwitch.SwitchState.OFF;

			dateTimePicker1.Value = TimeOfDay;
		}

		/// <summary>
		/// The setters are private, so within this class this handler is the only place where these
		/// settings are written.
		/// </summary>
		private void UpdateSettings_OnSave()
		{
			Enabled = (slideSwitch1.State == SlideSwitch.SwitchState.ON);
			TimeOfDay = dateTimePicker1.Value;
		}

		/// <summary>
		/// The staging root for downloaded files. Whether it exists after a check is what decides
		/// both the reboot and the result message.
		/// </summary>
		const string UpdateDirectory = @"\NAND_Flash\extern\update\";
		/// <summary>
		/// This remote folder is always walked last, after the listed folders.
		/// </summary>
		const string UpdaterPath = @"\B-TEK\DDUpdater\Current\";

		private string LoadFromFile()
		{
			// Each line of this file names one remote folder to check. A missing file yields an
			// empty string, so only the updater folder is walked.
			string FileName = @"\NAND_Flash\Extern\updates.txt";

			if (File.Exists(FileName))
			{
				using (StreamReader sr = new StreamReader(FileName))
				{
					try
					{
						return sr.ReadToEnd();						
					}
					finally
					{
						sr.Close();
					}
				}
			}

			return string.Empty;
		}

		private void CheckForUpdates()
		{
			string AllText = LoadFromFile();
			// Splitting on the carriage return alone leaves a leading line feed on later lines.
			// For example, "a\r\nb\r\n" splits to "a", "\nb" and "\n". That is why each entry is
			// trimmed and blank ones are skipped.
			string[] Paths = AllText.Split('\r');

		
			// The server address and port from local settings override the designer values, which
			// act as the defaults.
			ftpFacade1.HostName = LocalSettings.ReadString("Updates", "HostName", ftpFacade1.HostName);
			ftpFacade1.Port = LocalSettings.ReadInt("Updates", "Port", ftpFacade1.Port);

			if (!ftpFacade1.Connect())
			{
				System.Diagnostics.Trace.WriteLine("Could Not Connect To Check For Updates");				
				return;
			}
		
			try
			{
				if (ftpFacade1.Connected)
				{
				
					if (!string.IsNullOrEmpty(AllText))
					{
						Trace.WriteLine(string.Format("All Text :'{0}'", AllText));
						Trace.WriteLine(string.Format("Number Of Paths: {0}", Paths.Length));

						foreach (string path in Paths)
						{
							if (string.IsNullOrEmpty(path.Trim()))
								continue;

							Trace.WriteLine("");
							Trace.WriteLine("Current Path:");
							Trace.WriteLine("'" + path + "'");
							Trace.WriteLine("");
							// Set before walking this folder so that CheckFolder can strip this
							// prefix from nested folder paths.
							EntryDirectory = path.Trim();

							CheckFolder(path.Trim());
						}
					}

					//Always check for a new update.
                                        
					//Special Case, Check The Current Directory For The Updater.
					//We Want The Updater To Always Be The Latest.
					EntryDirectory = UpdaterPath;
					// Because EntryDirectory now equals UpdaterPath, CheckFolder applies the
					// Start.exe rule during this walk.
					CheckFolder(UpdaterPath.Trim());
				}
			}
			catch (Exception ex)
			{
				// An error ends the walk early, but the finally still disconnects and the staging
				// check below still runs.
				Trace.WriteLine(ex.ToString());
			}
			finally
			{
				ftpFacade1.Disconnect();
			}
			
			//Check For Any Updates
			if (Directory.Exists(@"\NAND_Flash\extern\update"))
			{
				//We Have Some Updates,
				Trace.WriteLine("Before Reboot");
				
				// Only the existence of the directory is tested, so staged files left from an
				// earlier run also lead here.
				Process.Start(@"\Windows\SetPowerState.exe","reboot");				
			}
		}

		
		/// <summary>
		/// Walks one remote folder depth first. After returning from a subfolder it changes back
		/// into folder, because the recursive call left the server in the child. If that fails, the
		/// rest of this folder is abandoned. Exceptions are logged and swallowed, so the caller
		/// goes on with its next path.
		/// </summary>
		private void CheckFolder(string folder)
		{
			try
			{

				if (!ftpFacade1.ChangeDirectory(folder))
				{
					Trace.WriteLine("Could not Change directory");
					return;
				}

				//Iterate Through All Files, Does This Directory Need Updating...
				FtpListing listing = ftpFacade1.CurrentDirectoryContents;

				for (int i = 0; i < listing.Count; i++)
				{
					FtpListingItem item = listing[i];

					Trace.WriteLine("");
					Trace.WriteLine(string.Format("Current item: {0}", item.FileName));

					//Dont Ever Traverse Up Or Out Of The Current Folder
					if (!IsPlainName(item.FileName))
					{
						Trace.WriteLine("Skipping item");
						continue;
					}

					//If its A Directory Enter That Directory					
					if (item.Directory)
					{
						//Enter That Directory And Check All Files In That Directory
						Trace.WriteLine("Entering directory");
						CheckFolder(folder + @"\" + item.FileName);
						if (!ftpFacade1.ChangeDirectory(folder))
						{
							Trace.WriteLine("Could Not Change Directory");
							return;
						}
						Trace.WriteLine("Leaving directory");
					}
					else
					{
						//Assume Root As The Updates Folder
						string dir = UpdateDirectory + folder.Remove(0, EntryDirectory.Length);
						string path = dir + @"\" + item.FileName;
						// The date comparison uses the installed copy, while the download goes to
						// the staging path.
						string fileName = @"\NAND_Flash\" + folder.Remove(0, EntryDirectory.Length) + @"\" + item.FileName;
						if (DoesFileNeedUpdating(item, fileName))
						{
							Directory.CreateDirectory(dir);

							//Special Case For Updater, Files Execute In-Place Dont Replace
							//We Can't Replace A File That's executing Instead Update New Files
							//Where Its Executing
							if (EntryDirectory == UpdaterPath)
							{
								if (item.FileName.ToUpper() == "START.EXE")
								{
									// For the updater walk only, Start.exe is written straight to
									// its installed location instead of the staging tree.
									path = @"\NAND_Flash\Start.exe";
								}
							}


							// Downloading into a .tmp file first keeps a failed transfer from
							// leaving a partial file at path. A leftover .tmp from an earlier run
							// is removed before the download starts.
							string tempPath = path + ".tmp";

							if (File.Exists(tempPath))
							{
								File.Delete(tempPath);
							}

							bool finished = false;
							using (FileStream stream = File.Create(tempPath))
							{
								int attempts = 0;
								// Tries up to ConnectionAttempts times, which is 10 as configured.
								// Each attempt truncates and rewinds the stream, so bytes from a
								// partial earlier attempt are overwritten.
								while (!finished && attempts < ftpFacade1.ConnectionAttempts)
								{									
									attempts++;
									try
									{
										stream.SetLength(0);
										stream.Position = 0;
										textBox1.Text = System.IO.Path.GetFileName(path);
										Trace.WriteLine(string.Format("Downloading: {0}", path));
										if (!ftpFacade1.Retreve(item, stream))
										{
											Trace.WriteLine(string.Format("Could Not Download: {0}", path));
											// A false return re-tests the loop condition and
											// counts as a used attempt, just as an exception does.
											continue;
										}
										finished = true;
									}
									catch (Exception ex)
									{
										Trace.WriteLine(ex.ToString());
									}
								}

								textBox1.Text = "Searching...";
							}

							// Once every attempt has failed, the temp file is removed and the walk
							// moves on to the next item.
							if (!finished)
							{
								File.Delete(tempPath);
								continue;
							}

							//Now Put It In Its Place
							if (File.Exists(path))
							{
								// File.Move throws if the destination exists, so the old copy is
								// deleted first.
								File.Delete(path);
							}
							
							File.Move(tempPath, path);
						}
					}				
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}
		

		/// <summary>
		/// A listing name must name a single entry within the current folder.
		/// </summary>
		private static bool IsPlainName(string name)
		{
			if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
				return false;
			if (name == "." || name == "..")
				return false;
			return name.IndexOfAny(new char[] { '\\', '/', ':' }) < 0;
		}

		/// <summary>
		/// Compares Two Files
		/// </summary>
		private bool DoesFileNeedUpdating(FtpListingItem item, string fileName)
		{
			Trace.WriteLine(string.Format("Does File Exist: {0}", fileName));
			// A missing local file always counts as needing the update.
			if (!File.Exists(fileName))
			{
				Trace.WriteLine("File Doesnt Exits");
				return true;
			}		
			
			Trace.WriteLine(string.Format("File Date: {0}", item.FileDate));
			// The server date is compared with the local write time as file-time ticks. A server
			// date that is equal or older keeps the local file.
			DateTime dt = File.GetLastWriteTime(fileName);
			Trace.WriteLine(string.Format("Local Date: {0}", dt));


			//Is The File On The Server Newer Than What You Have, If So get it Now...
			return (item.FileDate.ToFileTime() > (dt.ToFileTime()));
		}

		/// <summary>
		/// Exceptions from the check are only logged. The finally always resets the status text and
		/// reports whether updates were found by testing the staging directory.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{

			try
			{
				buttonUpdate.Text = "Updating...";
				textBox1.Text = "Searching...";
				
				CheckForUpdates();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());

			}
			finally
			{
				textBox1.Text = string.Empty;
				MessageDialog.ShowMessage("Finished", Directory.Exists(@"\NAND_Flash\extern\update") ? "Updates Were Found" : "No Updates Were Found");
				buttonUpdate.Text = "Update Now";
			}
		}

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

		#region Windows.Forms Internals
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		/// 
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.slideSwitch1 = new SeltaTro.Controls.SlideSwitch();
            this.label3D1 = new SeltaTro.Controls.Label3D();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label3D2 = new SeltaTro.Controls.Label3D();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.ftpFacade1 = new FTPFacade(this.components);
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3D3 = new SeltaTro.Controls.Label3D();
            this.SuspendLayout();
            // 
            // slideSwitch1
            // 
            this.slideSwitch1.ButtonColor = System.Drawing.Color.Red;
            this.slideSwitch1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.slideSwitch1.ForeColor = System.Drawing.Color.White;
            this.slideSwitch1.Location = new System.Drawing.Point(24, 54);
            this.slideSwitch1.Name = "slideSwitch1";
            this.slideSwitch1.OffColor = System.Drawing.Color.Red;
            this.slideSwitch1.OffText = "OFF";
            this.slideSwitch1.OnColor = System.Drawing.Color.Green;
            this.slideSwitch1.OnText = "ON";
            this.slideSwitch1.Size = new System.Drawing.Size(162, 43);
            this.slideSwitch1.State = SeltaTro.Controls.SlideSwitch.SwitchState.OFF;
            this.slideSwitch1.TabIndex = 0;
            this.slideSwitch1.Text = "slideSwitch1";
            // 
            // label3D1
            // 
            this.label3D1.BackColor = System.Drawing.Color.Transparent;
            this.label3D1.BorderColor = System.Drawing.Color.Black;
            this.label3D1.BorderWidth = 0;
            this.label3D1.ForeColor = System.Drawing.Color.Black;
            this.label3D1.HighlightColor = System.Drawing.Color.White;
            this.label3D1.Location = new System.Drawing.Point(24, 18);
            this.label3D1.Name = "label3D1";
            this.label3D1.Offset = 1;
            this.label3D1.Rotation = 0;
            this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D1.Size = new System.Drawing.Size(162, 30);
            this.label3D1.TabIndex = 1;
            this.label3D1.Text = "Automatic Updates";
            this.label3D1.TextPosition = SeltaTro.TextAlignment.CenterLeft;
            this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.label3D1.UseTheme = true;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "hh:mm tt";
            this.dateTimePicker1.Font = new System.Drawing.Font("Tahoma", 26F, System.Drawing.FontStyle.Bold);
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(24, 146);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(304, 60);
            this.dateTimePicker1.TabIndex = 2;
            // 
            // label3D2
            // 
            this.label3D2.BackColor = System.Drawing.Color.Transparent;
            this.label3D2.BorderColor = System.Drawing.Color.Black;
            this.label3D2.BorderWidth = 0;
            this.label3D2.ForeColor = System.Drawing.Color.Black;
            this.label3D2.HighlightColor = System.Drawing.Color.White;
            this.label3D2.Location = new System.Drawing.Point(24, 110);
            this.label3D2.Name = "label3D2";
            this.label3D2.Offset = 1;
            this.label3D2.Rotation = 0;
            this.label3D2.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D2.Size = new System.Drawing.Size(162, 30);
            this.label3D2.TabIndex = 3;
            this.label3D2.Text = "Update Time";
            this.label3D2.TextPosition = SeltaTro.TextAlignment.CenterLeft;
            this.label3D2.TextStyle = SeltaTro.TextStyle.Shadow;
            this.label3D2.UseTheme = true;
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.BackColor = System.Drawing.Color.Green;
            this.buttonUpdate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.buttonUpdate.ForeColor = System.Drawing.Color.White;
            this.buttonUpdate.Location = new System.Drawing.Point(24, 237);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(162, 43);
            this.buttonUpdate.TabIndex = 4;
            this.buttonUpdate.Text = "Update Now";
            this.buttonUpdate.Click += new System.EventHandler(this.button1_Click);
            // 
            // ftpFacade1
            // 
            this.ftpFacade1.ConnectionAttempts = 10;
            this.ftpFacade1.HostName = "updates.example";
            this.ftpFacade1.Passive = false;
            this.ftpFacade1.Password = "<ftp-password>";
            this.ftpFacade1.Port = 21;
            this.ftpFacade1.ReconnectWaitTime = 1000;
            this.ftpFacade1.UserName = "<ftp-user>";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(24, 327);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(350, 27);
            this.textBox1.TabIndex = 6;
            // 
            // label3D3
            // 
            this.label3D3.BackColor = System.Drawing.Color.Transparent;
            this.label3D3.BorderColor = System.Drawing.Color.Black;
            this.label3D3.BorderWidth = 0;
            this.label3D3.ForeColor = System.Drawing.Color.Black;
            this.label3D3.HighlightColor = System.Drawing.Color.White;
            this.label3D3.Location = new System.Drawing.Point(24, 291);
            this.label3D3.Name = "label3D3";
            this.label3D3.Offset = 1;
            this.label3D3.Rotation = 0;
            this.label3D3.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D3.Size = new System.Drawing.Size(192, 30);
            this.label3D3.TabIndex = 7;
            this.label3D3.Text = "Currently Downloading:";
            this.label3D3.TextPosition = SeltaTro.TextAlignment.CenterLeft;
            this.label3D3.TextStyle = SeltaTro.TextStyle.Shadow;
            this.label3D3.UseTheme = true;
            // 
            // UpdateSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Updates";
            this.Controls.Add(this.label3D3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.label3D2);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label3D1);
            this.Controls.Add(this.slideSwitch1);
            this.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.GroupName = "System";
            this.Hidden = true;
            this.Name = "UpdateSettings";
            this.Size = new System.Drawing.Size(395, 370);
            this.OnShown += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.UpdateSettings_OnShown);
            this.OnSave += new SeltaTro.Controls.PopupPanel.AdminEventHandler(this.UpdateSettings_OnSave);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
