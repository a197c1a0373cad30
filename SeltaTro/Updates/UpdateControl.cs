/*
 * Downloads updates over FTP at most once a day and reboots to apply them. A timer ticking just
 * under once a minute starts CheckForUpdates on a background thread once the configured time of
 * day has passed. That method walks each folder listed in a local text file and then the updater
 * folder, and CheckFolder recursively stages every file that is missing locally or older than the
 * server copy. EntryDirectory is shared between the two methods and must be set before each walk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using FTP;
using RemObjects.InternetPack.Ftp;
using System.Windows.Forms;
using System.ComponentModel;
using SeltaTro.Utility;

namespace SeltaTro.Updates
{
    public class UpdateControl : Component
    {
        private const string UpdateDirectory = @"\NAND_Flash\extern\update\";
        private const string UpdaterPath = @"\B-TEK\DDUpdater\Current\";

		private System.Windows.Forms.Timer tmrUpdates;
		private FTPFacade ftpFacade1;
		
		/// <summary>
		/// Records when the last run started. It is set before the thread starts, so a run that
		/// fails or finds nothing still counts for that day.
		/// </summary>
		private DateTime? LastUpdated = null;
		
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
			this.components = new System.ComponentModel.Container();
			this.tmrUpdates = new System.Windows.Forms.Timer(this.components);
			this.ftpFacade1 = new FTP.FTPFacade(this.components);
			this.tmrUpdates.Enabled = true;
			this.tmrUpdates.Interval = 59000;
			this.tmrUpdates.Tick += new EventHandler(this.tmrUpdates_Tick);
			this.ftpFacade1.ConnectionAttempts = 10;
			this.ftpFacade1.HostName = @"updates.example";
			this.ftpFacade1.Passive = false;
			this.ftpFacade1.Password = @"<password>";
			this.ftpFacade1.Port = 21;
			this.ftpFacade1.ReconnectWaitTime = 1000;
			this.ftpFacade1.UserName = @"indicator";
		}

		private System.ComponentModel.IContainer components = null;
		
		private string EntryDirectory = string.Empty;
		private System.Threading.Thread Updater = null;
		
		public UpdateControl()
		{
			InitializeComponent();

			// This thread is never started here; it only gives the first Join in the timer handler
			// an object to act on.
			Updater = new System.Threading.Thread(CheckForUpdates);
		}

		public UpdateControl(System.ComponentModel.IContainer container)
		{
			container.Add(this);

			InitializeComponent();
		}

		private void tmrUpdates_Tick(object sender, EventArgs e)
		{
			try
			{
				if (UpdateSettings.Enabled == false) return;
				
				// At most one run per calendar day: once LastUpdated falls on today, ticks return
				// early until the date changes.
				if (LastUpdated.HasValue && DateTime.Now.Date == LastUpdated.Value.Date) return;
				
				DateTime dt = UpdateSettings.TimeOfDay;

				Trace.WriteLine(string.Format("Current: {0}", DateTime.Now.TimeOfDay));
				Trace.WriteLine(string.Format("Update: {0}", dt.TimeOfDay));

				// Example: with the configured time at 02:00, the first tick after 02:00 on a day
				// without a run starts one.
				if (DateTime.Now.TimeOfDay > dt.TimeOfDay)
				{
					Trace.WriteLine("Update Time");
					LastUpdated = DateTime.Now;
					
					try
					{
						// Waits for the previous run to end. If that thread was never started or
						// is null, the exception is swallowed so the new run still starts.
						Updater.Join();
					}
					catch
					{
					}

					Updater = new System.Threading.Thread(CheckForUpdates);
					Updater.IsBackground = true;
					Updater.Start();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		#region Downloads

		private string LoadFromFile()
		{
			string fileName = @"\NAND_Flash\Extern\updates.txt";
			if (File.Exists(fileName) == true)
			{
				using (StreamReader reader = new StreamReader(fileName))
				{
					try
					{
						return reader.ReadToEnd();
					}
					finally
					{
						reader.Close();
					}
				}
			}

			return string.Empty;
		}

		private void CheckForUpdates()
		{
			string entryString = LoadFromFile();
			// Splitting on both characters leaves empty entries between CR and LF; the loop skips
			// those.
			string[] entries = entryString.Split(new char[] { '\r', '\n' });

			ftpFacade1.HostName = LocalSettings.ReadString("Updates", "HostName", ftpFacade1.HostName);
			ftpFacade1.Port = LocalSettings.ReadInt("Updates", "Port", ftpFacade1.Port);
			if (ftpFacade1.Connect() == false)
			{
				Trace.WriteLine("Could Not Connect To Check For Updates");
				// A failed connection returns before the reboot check, so no reboot happens on
				// that run.
				return;
			}

			try
			{
				if (ftpFacade1.Connected == true)
				{
					if (string.IsNullOrEmpty(entryString) == false)
					{
						foreach (string entry in entries)
						{
							if (string.IsNullOrEmpty(entry.Trim()) == true) continue;
							
							EntryDirectory = entry;
							CheckFolder(entry);
						}
					}

					EntryDirectory = @"\B-TEK\DDUpdater\Current\";
					CheckFolder(@"\B-TEK\DDUpdater\Current\".Trim());
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			finally
			{
				ftpFacade1.Disconnect();
			}

			// The reboot depends only on the staging directory existing, whether or not this run
			// downloaded anything into it.
			if (Directory.Exists(@"\NAND_Flash\extern\update") == true)
			{
				Trace.WriteLine("Before Reboot");
				Process.Start(@"\Windows\SetPowerState.exe", "reboot");
			}
		}

		private void CheckFolder(string folder)
		{
			try
			{
				if (ftpFacade1.ChangeDirectory(folder) == false)
				{
					Trace.WriteLine("Could not Change directory");
					return;
				}

				FtpListing listing = ftpFacade1.CurrentDirectoryContents;
				foreach (FtpListingItem item in listing)
				{
					Trace.WriteLine("");
					Trace.WriteLine(string.Format("Current item: {0}", item.FileName));

					if (IsPlainFileName(item.FileName) == false) continue;
					
					if (item.Directory == true)
					{
						Trace.WriteLine("Entering directory");
						CheckFolder(folder + @"\" + item.FileName);

						// The recursive call leaves the server in the subfolder, so the current
						// folder must be re-entered before the listing continues.
						if (ftpFacade1.ChangeDirectory(folder) == false)
						{
							Trace.WriteLine("Could Not Change Directory");
							return;
						}

						Trace.WriteLine("Leaving directory");
					}
					else
					{
						// The local path is the folder with the entry prefix removed. For entry
						// \apps and folder \apps\bin, the suffix \bin is appended under both the
						// staging root and \NAND_Flash\, and files in the entry folder itself get
						// an empty suffix.
						string dir = UpdateDirectory + folder.Remove(0, EntryDirectory.Length);
						string updateFile = dir + @"\" + item.FileName;
						string currentFile = @"\NAND_Flash\" + folder.Remove(0, EntryDirectory.Length) + @"\" + item.FileName;

						if (DoesFileNeedUpdating(item, currentFile) == false) continue;

						Directory.CreateDirectory(dir);
						
						// Start.exe from the updater folder bypasses staging and is written
						// straight to its live path.
						if (EntryDirectory == UpdaterPath && item.FileName.ToUpper() == "START.EXE")
						{
							updateFile = @"\NAND_Flash\Start.exe";
						}
						
						string tempFile = updateFile + ".tmp";
						if ( File.Exists(tempFile) == true)
						{
							File.Delete(tempFile);
						}
						bool finished = false;
						using (FileStream fs = File.Create(tempFile))
						{
							int attempts = 0;
							// Up to ConnectionAttempts tries, ten as configured. Each try
							// truncates the temp file, and both a false return and an exception
							// use up a try.
							while (finished == false && attempts < ftpFacade1.ConnectionAttempts)
							{
								attempts++;
								try
								{
									fs.SetLength(0);
									fs.Position = 0;
									Trace.WriteLine(string.Format("Downloading: {0}", updateFile));
									if (ftpFacade1.Retreve(item, fs) == false)
									{
										Trace.WriteLine(string.Format("Could Not Download: {0}", updateFile));
										continue;
									}

									finished = true;
									break;
								}
								catch (Exception ex)
								{
									Trace.WriteLine(ex.ToString());
								}
							}
						}

						if (finished == false)
						{
							File.Delete(tempFile);
							continue;
						}

						// File.Move throws if the target exists, so any old copy is deleted first.
						if (File.Exists(updateFile) == true)
						{
							File.Delete(updateFile);
						}
						
						File.Move(tempFile, updateFile);
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}
		
		private static bool IsPlainFileName(string name)
		{
			// Rejects empty names, . and .., and any name containing a path separator, so each
			// item stays a single name inside the folder.
			if (string.IsNullOrEmpty(name) || name == "." || name == "..") return false;
			return name.IndexOfAny(new char[] { '\\', '/' }) < 0;
		}

		private bool DoesFileNeedUpdating(FtpListingItem item, string fileName)
		{
			Trace.WriteLine(string.Format("Does File Exist: {0}", fileName));

			if (File.Exists(fileName) == false)
			{
				Trace.WriteLine("File Doesnt Exits");
				return true;
			}

			Trace.WriteLine(string.Format("File Date: {0}", item.FileDate));
			DateTime lastWrite = File.GetLastWriteTime(fileName);
			Trace.WriteLine(string.Format("Local Date: {0}", lastWrite));
			// Only a strictly later server timestamp triggers a download; equal times do not.
			return item.FileDate.ToFileTime() > lastWrite.ToFileTime();
		}

		#endregion
    }
}
