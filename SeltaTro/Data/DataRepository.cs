/*
 * Component that owns a database Session, a DataServer and an Exporter, and exposes typed object
 * access over the session. Construction builds the components, starts the server when settings
 * allow and registers Database pages with the admin dialog, whose callbacks all go to one handler
 * that dispatches on the page caption. Each data call first runs LoadSettings, which reads
 * connection settings into the session, opens it and, the first time in the process, creates or
 * updates the schema from the business object types collected by ScanAssembly. Because DbCreated
 * is static, schema work and assembly scanning happen for the first repository only; ScanAssembly
 * must run before the first data call to have any effect.
 */
using System; 
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Data;

using SeltaTro.DataControls;
using SeltaTro.Forms;
using SeltaTro.Utility;

namespace SeltaTro.Data
{
    public class DataRepository : System.ComponentModel.Component
    {
        public Session session;
        protected DataServer server;
        private Exporter exporter;

        public delegate void RepositoryEventHandler ();
        /// <summary>
        /// Static and shared by every repository instance, so only the first LoadSettings in the
        /// process triggers schema creation.
        /// </summary>
        protected static bool DbCreated = false;

        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent ()
        {
            // Session, server and exporter are created inside this container, so disposing the
            // repository with disposing true disposes them as well.
            this.components = new System.ComponentModel.Container();

            this.session = new Session(this.components);
            this.server = new DataServer(this.components);
            this.exporter = new Exporter(this.components);

            this.session.Catalog = null;
            this.session.DataSource = null;
            this.session.Dictionary = null;
            this.session.KeepOpen = true;
            this.session.Password = null;
            this.session.Port = 0;
            this.session.Provider = Session.Providers.SQLCe;
            this.session.UserID = null;
            
            // Matches the _ServerPort default; StartServer replaces it with the stored Server_Port
            // setting before starting.
            this.server.Port = 8095;
        }

        public event RepositoryEventHandler CreateDatabase;

        private System.ComponentModel.IContainer components = null;

        private List<Type> _BusinessObjects = new List<Type>();
        private string _Catalog;
        private string _DataSource;
        private string _Password;
        private int _Port;
        private Session.Providers _Provider = Session.Providers.SQLCe;
        private bool _ServerEnabled;
        private int _ServerPort = 8095;
        private string _UserID;
        private string _Version = "1.0.0.0";

        /// <summary>
        /// Static, so all repositories share one backup repository for the Backup and Restore
        /// pages.
        /// </summary>
        protected static BackupRepository BackupRepo = new BackupRepository();

        public DataRepository ()
        {
            InitializeComponent();
            StartServer();
            RegisterPanels();
        }

        public DataRepository (System.ComponentModel.IContainer container)
        {
            // The container takes ownership, so this repository is disposed along with it.
            container.Add(this);
            InitializeComponent();
            StartServer();
            RegisterPanels();
        }

        protected virtual void RegisterPanels ()
        {
            // All five pages share one handler, which tells them apart by caption; changing a
            // caption here requires the same change in diade_ExecuteAction.
            AdminDialog.RegisterCallback("Database", "Settings", AdminGroup.Both, Properties.Resources.database_128, diade_ExecuteAction);
            AdminDialog.RegisterCallback("Database", "Server", AdminGroup.Both, Properties.Resources.satellite_128, diade_ExecuteAction);
            AdminDialog.RegisterCallback("Database", "Backup", AdminGroup.Both, Properties.Resources.database_save_128, diade_ExecuteAction);
            AdminDialog.RegisterCallback("Database", "Restore", AdminGroup.Both, Properties.Resources.database_reload_128, diade_ExecuteAction);
            AdminDialog.RegisterCallback("Database", "Export", AdminGroup.User, Properties.Resources.database_reload_128, diade_ExecuteAction);
        }

        private void diade_ExecuteAction (AdminPageItem item)
        {
            // Any exception from a page action is shown to the user instead of reaching the admin
            // dialog.
            try
            {
                switch (item.Caption)
                {
                    case "Settings":
                        ShowDbSettings();
                        break;
                    case "Server":
                        ShowServerSettings();
                        break;
                    case "Backup":
                        BackupRepo.BackupToFlash();
                        break;
                    case "Restore":
                        BackupRepo.RestoreFromFlash();
                        break;
                    case "Export":
                        ShowTransportSettings();
                        break;
                    default:
                        MessageDialog.ShowMessage("Admin Error", "Unrecognized action");
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageDialog.ShowException(ex);
            }
        }

        private void ShowDbSettings ()
        {
            DbSettings ds = new DbSettings();
            try
            {
                // The session is closed with KeepOpen cleared so the settings panel can change the
                // connection; KeepOpen stays false afterwards, and the next data call's
                // LoadSettings rereads the settings and opens the session again.
                session.KeepOpen = false;
                session.Close();
                PopupDlg.ShowPanel(ds);
            }
            finally
            {
                ds.Dispose();
            }
        }

        private void ShowServerSettings ()
        {
            DbServer srv = new DbServer();
            try
            {
                // The server is stopped while its settings are edited and restarted in finally, so
                // it runs again with the stored settings even if the panel throws.
                StopServer();
                PopupDlg.ShowPanel(srv);
            }
            finally
            {
                srv.Dispose();
                StartServer();
            }
        }

        private void ShowTransportSettings ()
        {
            DbServer srv = new DbServer();
            try
            {
                // The exporter is handed the current session before the panel is shown.
                exporter.session = this.session;
                // Stopped first, as for the Server page, since the panel shown edits the server
                // settings that StartServer applies in finally.
                StopServer();
                PopupDlg.ShowPanel(srv);
            }
            finally
            {
                srv.Dispose();
                StartServer();
            }
        }

        public virtual Session CreateSession ()
        {
            // A fresh session gets the same stored settings and is opened; on the first load in
            // the process schema work still runs against the repository's own session, not this
            // one.
            Session result = new Session();
            LoadSettings(result);
            return result;
        }

        protected virtual void LoadSettings ()
        {
            LoadSettings(this.session);
        }

        protected virtual void LoadSettings (Session session)
        {
            // Each stored value falls back to the matching repository property when no setting
            // exists, so those properties act as defaults.
            session.Provider = (Session.Providers)LocalSettings.ReadInt("Database", "Provider", (int)Provider);
            session.DataSource = LocalSettings.ReadString("Database", "DataSource", DataSource);
            session.Catalog = LocalSettings.ReadString("Database", "Catalog", Catalog);
            session.Port = LocalSettings.ReadInt("Database", "Port", Port);
            session.UserID = LocalSettings.ReadString("Database", "User", UserID);
            session.Password = LocalSettings.ReadString("Database", "Password", Password);
            // An empty or missing catalog defaults to "Database.sdf".
            if (string.IsNullOrEmpty(session.Catalog)) session.Catalog = "Database.sdf";
            session.Open();

            // Create database
            // Do it only once
            if (!DbCreated)
            {
                // The flag is set before schema work runs, so if DoCreateDatabase throws it is not
                // tried again in this process.
                DbCreated = true;

                // do not create / update if we're using a _xaf database
                if (!session.Catalog.ToUpper().EndsWith("_XAF"))
                {
                    System.Diagnostics.Trace.WriteLine("Create / update database schema");
                    DoCreateDatabase();
                }
            }
        }

        protected virtual void DoCreateDatabase ()
        {
            // A CreateDatabase subscriber replaces the default schema update entirely; without
            // one, the collected BusinessObjects are used.
            if (CreateDatabase == null)
                CreateUpdateSchema();
            else
                CreateDatabase();
        }

        protected void CreateUpdateSchema (Type[] BusinessObjects)
        {
            session.CreateUpdateSchema(new Version(Version), BusinessObjects);
        }

        protected void CreateUpdateSchema (List<Type> BusinessObjects)
        {
            CreateUpdateSchema(BusinessObjects.ToArray());
        }

        protected void CreateUpdateSchema ()
        {
            // Throws when ScanAssembly found no SimpleObject types, for example when it was never
            // called before the first LoadSettings.
            if (BusinessObjects.Count > 0)
                CreateUpdateSchema(BusinessObjects);
            else
                throw new DBException("Empty dictionary");
        }

        public List<Type> BusinessObjects
        {
            get
            {
                return _BusinessObjects;
            }
        }

        protected void ScanAssembly (Assembly assembly)
        {
            // Scanning is skipped once the schema has been handled, so types added later would not
            // reach the schema.
            if (!DbCreated)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("scanning '{0}' for business objects", assembly.FullName));
                Type sotype = typeof(SimpleObject);
                Type[] types = assembly.GetTypes();

                // Scan for SimpleObject derived classes for DB creation
                foreach (Type t in types)
                {
                    // IsAssignableFrom is also true for SimpleObject itself, so that base type is
                    // collected if it is in the scanned assembly.
                    if (sotype.IsAssignableFrom(t)) BusinessObjects.Add(t);

                    // Scan also for exportable classes
                    if (Attribute.IsDefined(t, typeof(Exportable)))
                    {
                        object[] attributes = t.GetCustomAttributes(typeof(Exportable), true);
                        if (attributes != null && attributes.Length > 0)
                        {
                            Exportable Att = (Exportable)attributes[0];
                            // A type with an Exportable attribute is added only when IsExportable
                            // is true; IndexOf keeps a type from being added twice when assemblies
                            // are scanned more than once.
                            if (exporter.ExportableTypes.IndexOf(t) == -1 && Att.IsExportable)
                                exporter.ExportableTypes.Add(t);
                        }
                    }
                    else
                    {
                        // Types without the Exportable attribute are added as well, so every
                        // scanned type without it becomes exportable.
                        if (exporter.ExportableTypes.IndexOf(t) == -1)
                            exporter.ExportableTypes.Add(t);
                    }
                }
            }
        }

        public virtual void StartServer ()
        {
            try
            {
                // The server runs only on the device (not the Windows desktop) and only when
                // Server_Enabled is set; any failure is swallowed, so construction never fails
                // because of it.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    if (LocalSettings.ReadBool("Database", "Server_Enabled", ServerEnabled))
                    {
                        System.Diagnostics.Trace.WriteLine("Starting database server");
                        server.Port = LocalSettings.ReadInt("Database", "Server_Port", ServerPort);
                        server.StartServer();
                    }
                }
            }
            catch { } // ignore
        }

        public virtual void StopServer ()
        {
            try
            {
                // Uses the same platform and Server_Enabled checks as StartServer, so it only
                // stops a server that StartServer would have started under current settings.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    if (LocalSettings.ReadBool("Database", "Server_Enabled", ServerEnabled))
                        server.StopServer();
                }
            }
            catch { } // ignore
        }

        public T CreateObject<T> ()
        {
            // Like the other data calls, this reloads settings and reopens the session first, so
            // changes from the settings page apply without restarting.
            LoadSettings();
            return (T)this.session.CreateObject<T>();
        }

        public T FindObject<T> (string KeyColumns, params object[] Keys)
        {
            LoadSettings();
            return this.session.FindObject<T>(KeyColumns, Keys);
        }

        public T FindObject<T> (string[] KeyColumns, params object[] Keys)
        {
            LoadSettings();
            return this.session.FindObject<T>(KeyColumns, Keys);
        }

        /// <summary>
        /// This method does the deleted items filtering from the result
        /// </summary>
        public List<T> GetObjects<T> (bool IncludeDeleted, string sql, params object[] parameters)
        {
            LoadSettings();

            // Filtering
            Type deletetype = typeof(DifferedDeleteObject);
            Type itemtype = typeof(T);

            List<T> result = this.session.GetObjects<T>(sql, parameters);
            // Rows are filtered only for DifferedDeleteObject types; other types, or
            // IncludeDeleted true, get the session result unchanged.
            if (IncludeDeleted || !deletetype.IsAssignableFrom(itemtype))
                return result;
            else
            {
                List<T> items = new List<T>();
                // Keeps rows whose Active is true; if T has no Active property the result is an
                // empty list, and a non-bool Active fails the cast.
                PropertyInfo pi = itemtype.GetProperty("Active");
                if (pi != null)
                {
                    foreach (T obj in result)
                    {
                        Boolean active = (Boolean)pi.GetValue(obj, null);
                        if (active) items.Add(obj);
                    }
                }
                return items;
            }
        }

        public List<T> GetObjects<T> (bool IncludeDeleted)
        {
            LoadSettings();

            // Filtering
            Type deletetype = typeof(DifferedDeleteObject);
            Type itemtype = typeof(T);

            List<T> result = this.session.GetObjects<T>();
            // Same filtering as the sql overload: of three rows with one inactive, two are
            // returned.
            if (IncludeDeleted || !deletetype.IsAssignableFrom(itemtype))
                return result;
            else
            {
                List<T> items = new List<T>();
                PropertyInfo pi = itemtype.GetProperty("Active");
                if (pi != null)
                {
                    foreach (T obj in result)
                    {
                        Boolean active = (Boolean)pi.GetValue(obj, null);
                        if (active) items.Add(obj);
                    }
                }
                return items;
            }
        }

        public List<T> GetObjects<T> ()
        {
            return GetObjects<T>(false);
        }

        public List<T> GetObjects<T> (string sql, params object[] parameters)
        {
            return GetObjects<T>(false, sql, parameters);
        }

        public virtual BOCollection GetCollection<T> (string KeyColumns, params object[] KeyValues)
        {
            // Unlike the other data calls, this does not run LoadSettings and uses the session in
            // whatever state it is in.
            return new BOCollection(session, typeof(T), KeyColumns, KeyValues);
        }

        public virtual BOCollection GetCollection<T> (string[] KeyColumns, params object[] KeyValues)
        {
            return new BOCollection(session, typeof(T), KeyColumns, KeyValues);
        }

        public string Catalog { get => _Catalog; set => _Catalog = value; }

        public string DataSource { get => _DataSource; set => _DataSource = value; }

        public string Password { get => _Password; set => _Password = value; }

        public int Port { get => _Port; set => _Port = value; }

        public Session.Providers Provider
        {
            get
            {
                return _Provider;
            }
            set
            {
                _Provider = value;
            }
        }

        public bool ServerEnabled { get => _ServerEnabled; set => _ServerEnabled = value; }

        public int ServerPort
        {
            get
            {
                return _ServerPort;
            }
            set
            {
                _ServerPort = value;
            }
        }

        public string UserID { get => _UserID; set => _UserID = value; }

        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
            }
        }
    }
}
