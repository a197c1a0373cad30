/*
 * Backs the application's database up to a storage-card folder, restores it back, or synchronises
 * it with a remote session, all through one DataSync component that runs one job per table. Each
 * public entry point sets Direction and then calls CopyData or SyncWithTheCloud. These load the
 * local session settings, build the jobs from the schema and start the sync. The sync then calls
 * BeforeJob, AfterRow and AfterJob, which share the dialog field with the entry points to report
 * progress and check for cancel. StopCopy ends a run and clears dialog. The schema and the job and
 * row counters live in fields and are reset at the start of each run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;
using SeltaTro.Controls;
using System.ComponentModel;

namespace SeltaTro.Data
{
    public class BackupRepository : DataRepository
    {
        /// <summary>
        /// Kept as double so that JobNo / JobCount divides without truncation before the percentage
        /// is cast to int.
        /// </summary>
        double JobCount, JobNo;
        DataSet schema;
        /// <summary>
        /// Progress window shared by the entry points and the sync callbacks; while it is null, the
        /// callbacks skip all progress and cancel handling.
        /// </summary>
        Forms.BackupStatus dialog;
        /// <summary>
        /// RowNo counts the rows of the current job and is reset in BeforeJob, so the row progress
        /// is per table.
        /// </summary>
        double RowCount, RowNo;
        private Session backup;
        private DataSync dataSync1;
        /// <summary>
        /// Read by CreateJobForTable and SyncWithTheCloud, so it must be set before either of them
        /// builds jobs.
        /// </summary>
        public DataSyncDirection Direction { get; set; }
        private IContainer components = null;

        public BackupRepository()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding this component to the container ties its disposal to that container.
        /// </summary>
        public BackupRepository(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Empty overrides: this repository registers no panels and starts no server.
        /// </summary>
        protected override void RegisterPanels()
        {

        }

        public override void StartServer()
        {

        }

        public override void StopServer()
        {
        }

        /// <summary>
        /// Loops until either storage folder exists, prompting once on each pass. Choosing CANCEL
        /// throws, and the backup and restore entry points catch that and show it.
        /// </summary>
        public static void WaitForHarddisk()
        {
            while (!System.IO.Directory.Exists("\\Hard disk") && !System.IO.Directory.Exists("\\Storage Card"))
            {
                Trace.WriteLine("Waiting for backup disk");
                string msg = "Please plug-in a storage device then click 'OK'. If the Flash Drive is not detected after several tries then please make sure it is formatted as FAT or FAT32 and try again.";
                ButtonBarItem rtn = Forms.MessageDialog.ShowMessage("Insert Drive", msg, new string[] { "OK", "CANCEL" });
                if (rtn.Caption == "CANCEL")
                {
                    Trace.WriteLine("User canceled");
                    throw new Exception("Operation canceled by user.");
                }
            }
        }

        /// <summary>
        /// The dialog is created first so that CopyData can show it. A cancelled prompt or any
        /// other exception ends in ShowException.
        /// </summary>
        public void BackupToFlash()
        {
            dialog = new Forms.BackupStatus();
            
            try
            {
                Trace.WriteLine("Backup requested");
                WaitForHarddisk();
                Direction = DataSyncDirection.LocalToRemote;
                // A local copy is kept because StopCopy clears the dialog field once the first
                // copy ends. The cancel flag is read from this copy. The second copy then runs
                // with dialog null, so it shows no captions or progress.
                Forms.BackupStatus status = dialog;
                if (System.IO.Directory.Exists("\\Hard disk"))
                    CopyData("\\Hard disk\\Databases\\");
                // The copy runs in the background: the storage card's starts when it has ended,
                // unless it was canceled.
                while (dataSync1.Started)
                    Application.DoEvents();
                if (System.IO.Directory.Exists("\\Storage Card") && !status.Canceled)
                    CopyData("\\Storage Card\\Databases\\");
            }
            catch (Exception ex)
            {
                Forms.MessageDialog.ShowException(ex);
            }
        }

        /// <summary>
        /// Restores only from the Hard disk folder. With RemoteToLocal jobs the backup file is the
        /// source, and CopyData takes the backup's schema when the local database has no tables.
        /// </summary>
        public void RestoreFromFlash()
        {
            dialog = new Forms.BackupStatus();

            try
            {
                Trace.WriteLine("Restore requested");
                WaitForHarddisk();
                Direction = DataSyncDirection.RemoteToLocal;
                CopyData("\\Hard disk\\Databases\\");
            }
            catch (Exception ex)
            {
                Forms.MessageDialog.ShowException(ex);
            }
        }

        /// <summary>
        /// Counts finished jobs. When the last job in the list is done, it shows 100 and stops the
        /// run. Otherwise overall progress is JobNo / JobCount: the third of eight jobs gives (3 /
        /// 8) * 100 = 37.5, cast to 37. Exceptions are only traced.
        /// </summary>
        private void dataSync1_AfterJob(DataSyncJobEventArgs args)
        {
            try
            {
                JobNo++;
                if (args.Job == this.dataSync1.Jobs[dataSync1.Jobs.Count - 1])
                {
                    if (dialog != null)
                    {
                        dialog.SetProgress(100);
                    }
                    StopCopy();
                }
                else
                {
                    if (dialog != null)
                    {
                        if (dialog.Canceled)
                            StopCopy();

                        dialog.SetProgress((int)((this.JobNo / this.JobCount) * 100));
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Clearing dialog first makes any callbacks that follow skip their progress work; the
        /// window itself is not closed here.
        /// </summary>
        private void StopCopy()
        {
            this.dialog = null;
            this.dataSync1.Stop();
        }

        private delegate void CloseProgressDelegate();

        /// <summary>
        /// When called off the dialog's UI thread, it re-invokes itself on that thread through
        /// Invoke, and that call closes and disposes the window. Failures are only traced.
        /// </summary>
        public void CloseProgress()
        {
            try
            {
                if (dialog.InvokeRequired)
                    dialog.Invoke(new CloseProgressDelegate(CloseProgress));
                else
                {
                    dialog.Close();
                    dialog.Dispose();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Uses the same job setup as CopyData but against a remote provider. The remote catalog
        /// comes from the Backup/DbName setting and falls back to the local catalog. The remote
        /// schema is created or updated only for LocalToRemote. It returns at once if a sync is
        /// already running, does not use the dialog, and only traces errors.
        /// </summary>
        public void SyncWithTheCloud()
        {
            try
            {
                if (dataSync1.Started)
                    return;

                Trace.WriteLine("Upload database");
                Trace.WriteLine("Configure local session");

                // Each setting falls back to this repository's own property when LocalSettings has
                // no value for it.
                this.session.Provider = (Session.Providers)Utility.LocalSettings.ReadInt("Database", "Provider", (int)this.Provider);
                this.session.DataSource = Utility.LocalSettings.ReadString("Database", "DataSource", this.DataSource);
                this.session.Catalog = Utility.LocalSettings.ReadString("Database", "Catalog", this.Catalog);
                this.session.Port = Utility.LocalSettings.ReadInt("Database", "Port", this.Port);
                this.session.UserID = Utility.LocalSettings.ReadString("Database", "User", this.UserID);
                this.session.Password = Utility.LocalSettings.ReadString("Database", "Password", this.Password);

                // An empty catalog defaults to Database.sdf.
                if (string.IsNullOrEmpty(session.Catalog)) session.Catalog = "Database.sdf";

                Trace.WriteLine ("Open the local session");
                this.session.Open();

                Trace.WriteLine("Configure the remote session");
                this.backup.Provider = Session.Providers.Remote;
                this.backup.Catalog = Utility.LocalSettings.ReadString("Backup", "DbName", this.session.Catalog);
                this.backup.DataSource = "sync.example";
                this.backup.Port = 80;
                this.backup.KeepOpen = true;

                Trace.WriteLine("Get the local schema");
                this.schema = this.session.GetSchema();

                Trace.WriteLine("Creating jobs");
                this.dataSync1.Jobs.Clear();
                foreach (DataTable aTable in schema.Tables)
                    this.CreateJobForTable(aTable);
                this.JobCount = this.dataSync1.Jobs.Count;
                this.JobNo = 0;

                // Local and Remote are assigned the same way in both branches; the copy direction
                // is carried by each job's Direction.
                if (this.Direction == DataSyncDirection.LocalToRemote)
                {
                    Trace.WriteLine("Preparing to backup");
                    dataSync1.Local = this.session;
                    dataSync1.Remote = this.backup;

                    Trace.WriteLine("Open the remote session");
                    this.backup.Open();
                    this.backup.CreateUpdateSchema(schema);
                }
                else
                {
                    Trace.WriteLine("Preparing to restore");
                    dataSync1.Local = this.session;
                    dataSync1.Remote = this.backup;

                    Trace.WriteLine("Open the remote session");
                    this.backup.Open();
                }

                Trace.WriteLine("Starting");
                this.dataSync1.Start();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Refuses to start while a sync is running. The steps run in order: prepare the folder,
        /// open the local session, point the backup session at an SQLCe file in BackupPath, settle
        /// the schema, build the jobs, then open the backup and start. From there the run continues
        /// through the event handlers.
        /// </summary>
        private void CopyData(string BackupPath)
        {
            if (dataSync1.Started)
            {
                Forms.MessageDialog.ShowMessage("Backup In Progress", "There is already a backup in progress.");
                return;
            }

            if (dialog != null)
            {
                dialog.Show();
                dialog.SetCaption("Preparing Backup Folder");
            }

            // CreateDirectory also creates any missing parent folders.
            if (!System.IO.Directory.Exists(BackupPath))
                System.IO.Directory.CreateDirectory(BackupPath);

            if (dialog != null)
                dialog.SetCaption("Loading settings");

            // Same settings load and catalog default as in SyncWithTheCloud.
            this.session.Provider = (Session.Providers)Utility.LocalSettings.ReadInt("Database", "Provider", (int)this.Provider);
            this.session.DataSource = Utility.LocalSettings.ReadString("Database", "DataSource", this.DataSource);
            this.session.Catalog = Utility.LocalSettings.ReadString("Database", "Catalog", this.Catalog);
            this.session.Port = Utility.LocalSettings.ReadInt("Database", "Port", this.Port);
            this.session.UserID = Utility.LocalSettings.ReadString("Database", "User", this.UserID);
            this.session.Password = Utility.LocalSettings.ReadString("Database", "Password", this.Password);

            if (string.IsNullOrEmpty(session.Catalog)) session.Catalog = "Database.sdf";

            if (dialog != null)
                dialog.SetCaption(string.Format("Opening '{0}'", this.session.Catalog));

            this.session.Open();

            this.backup.Provider = Session.Providers.SQLCe;
            // The backup file takes the local catalog's file name with an .sdf extension. For
            // example, catalog Data\Shop.db and path \Hard disk\Databases\ give \Hard
            // disk\Databases\Shop.sdf.
            this.backup.Catalog = System.IO.Path.Combine (BackupPath, System.IO.Path.ChangeExtension(System.IO.Path.GetFileName(this.session.Catalog), ".sdf"));
            this.backup.KeepOpen = true;
            
            if (dialog != null)
            {
                dialog.SetCaption("Loading schema");
            }

            this.schema = this.session.GetSchema();
            // An empty local database takes the backup's schema and has those tables created,
            // which lets a restore fill a fresh database. If the backup has no tables either, the
            // exception goes to the caller.
            if (this.schema.Tables.Count < 1)
            {
                this.schema = this.backup.GetSchema();
                if (this.schema.Tables.Count < 1) throw new Exception ("Backup is empty");
                this.session.CreateUpdateSchema(this.schema);
            }

            if (dialog != null)
            {
                dialog.SetCaption("Creating jobs");
            }

            this.dataSync1.Jobs.Clear();
            foreach (DataTable aTable in schema.Tables)
                this.CreateJobForTable(aTable);
            this.JobCount = this.dataSync1.Jobs.Count;
            this.JobNo = 0;

            if (dialog != null)
                dialog.SetCaption("Preparing to backup");

            dataSync1.Local = this.session;
            dataSync1.Remote = this.backup;

            // The schema is applied here and again in BeforeJob before the first job.
            this.backup.CreateUpdateSchema(schema);

            if (dialog != null)
                dialog.SetCaption("Starting");
            
            this.backup.Open();
            this.dataSync1.Start();
        }

        /// <summary>
        /// Adds one job per table that selects every column by name with the same query on both
        /// sides. Columns Id and Name in table Items give "SELECT [Id], [Name] FROM [Items]".
        /// </summary>
        private void CreateJobForTable(DataTable Table)
        {
            DataSyncJob job = new DataSyncJob();
            job.Direction = this.Direction;
            job.TableName = Table.TableName;

            string cols = string.Empty;
            foreach (DataColumn col in Table.Columns)
                if (cols == string.Empty)
                    cols = string.Format("[{0}]", col.ColumnName);
                else
                    cols = string.Format("{0}, [{1}]", cols, col.ColumnName);

            cols = string.Format("SELECT {0} FROM [{1}]", cols, Table.TableName);
            job.LocalSelectCommand = cols;
            job.RemoteSelectCommand = cols;
            job.RemoveDeletedRecords = (Direction == DataSyncDirection.LocalToRemote);
            this.dataSync1.Jobs.Add(job);
        }

        /// <summary>
        /// Before the first job, the backup schema is created or updated once more. For every job,
        /// RowNo and the table progress are reset. A cancel skips the job and stops the run;
        /// otherwise the caption shows the table name.
        /// </summary>
        private void dataSync1_BeforeJob(DataSyncJobEventArgs args)
        {
            try
            {
                if (args.Job == this.dataSync1.Jobs[0])
                {
                    if (dialog != null)
                        dialog.SetCaption("Prepare Backup Database");
                    this.backup.CreateUpdateSchema(this.schema);
                }

                if (dialog != null)
                {
                    RowNo = 0;
                    dialog.SetTableProgress(0);
                    if (dialog.Canceled)
                    {
                        args.Skip = true;
                        dialog.SetProgress(100);
                        StopCopy();
                    }
                    else
                        dialog.SetCaption(args.Job.TableName);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Row and job errors are only written to Trace.
        /// </summary>
        private void dataSync1_OnDataError(SeltaTro.Data.DataSyncRowEventArgs args)
        {
            Trace.WriteLine(args.Error.ToString());
        }

        private void dataSync1_OnJobError(DataSyncJobEventArgs args)
        {
            Trace.WriteLine(args.Error.ToString());
        }

        /// <summary>
        /// Row progress is the share of the source table's rows done so far: row 50 of 200 gives
        /// 25. It is capped at 100. A cancel aborts the current job and stops the run.
        /// </summary>
        private void dataSync1_AfterRow(DataSyncRowEventArgs args)
        {
            try
            {
                if (dialog != null)
                {
                    RowCount = args.Source.Table.Rows.Count;
                    RowNo++;
                    int prog = (int)((RowNo / RowCount) * 100);
                    if (prog > 100) prog = 100;
                    dialog.SetTableProgress(prog);
                    if (dialog.Canceled)
                    {
                        args.Abort = true;
                        dialog.SetProgress(100);
                        StopCopy();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }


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

        /// <summary>
        /// Creates the backup session and dataSync1 inside the components container so that Dispose
        /// releases them. It also sets the backup session to SQLCe with KeepOpen and subscribes the
        /// five sync handlers that drive progress.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.backup = new SeltaTro.Data.Session(this.components);
            this.dataSync1 = new SeltaTro.DataSync(this.components);
            // 
            // backup
            // 
            this.backup.Catalog = null;
            this.backup.DataSource = null;
            this.backup.Dictionary = null;
            this.backup.KeepOpen = true;
            this.backup.Password = null;
            this.backup.Port = 0;
            this.backup.Provider = SeltaTro.Data.Session.Providers.SQLCe;
            this.backup.UserID = null;
            // 
            // dataSync1
            // 
            this.dataSync1.Interval = 1D;
            this.dataSync1.InvokeThrough = null;
            this.dataSync1.Local = null;
            this.dataSync1.Remote = null;
            this.dataSync1.AfterJob += new SeltaTro.DataSync.SyncJobEventHandler(this.dataSync1_AfterJob);
            this.dataSync1.AfterRow += new SeltaTro.DataSync.SyncRowEventHandler(this.dataSync1_AfterRow);
            this.dataSync1.OnDataError += new SeltaTro.DataSync.SyncRowEventHandler(this.dataSync1_OnDataError);
            this.dataSync1.BeforeJob += new SeltaTro.DataSync.SyncJobEventHandler(this.dataSync1_BeforeJob);
            this.dataSync1.OnJobError += new SeltaTro.DataSync.SyncJobEventHandler(this.dataSync1_OnJobError);

        }
    }
}
