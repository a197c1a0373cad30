using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace SeltaTro.Data
{
    /// <summary>
    /// A connection to one database through the DataProvider that Provider selects, and the mapping
    /// of business objects to its tables. Every call opens the connection as needed; without
    /// KeepOpen it is closed again after the call. Parameters in SQL are @Param1..n, bound in order.
    /// </summary>
    public class Session : Component
    {
        /// <summary>
        /// The values stored under Database/Provider.
        /// </summary>
        public enum Providers
        {
            SQLCe = 1,
            SQLServer = 2,
            Remote = 3,
            SQLite = 4
        }

        private DataProvider _DataProvider;
        private DataSet _Dictionary;
        private Providers _Provider = Providers.SQLCe;
        private string _Catalog;
        private string _DataSource;
        private string _Password;
        private int _Port;
        private string _UserID;
        private bool _KeepOpen;

        public Session()
        {
        }

        public Session(IContainer container)
        {
            container.Add(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Reset();
            base.Dispose(disposing);
        }

        #region Connection

        /// <summary>
        /// Created on first use from the settings; a change of any setting drops it, so the next
        /// call connects with the new values.
        /// </summary>
        internal DataProvider DataProvider
        {
            get
            {
                if (_DataProvider == null)
                {
                    switch (Provider)
                    {
                        case Providers.SQLServer:
                            _DataProvider = new SqlServerProvider();
                            break;
                        case Providers.SQLite:
                            _DataProvider = new SQLiteProvider();
                            break;
                        case Providers.Remote:
                            _DataProvider = new RemoteProvider();
                            break;
                        default:
                            _DataProvider = new SqlCeProvider();
                            break;
                    }
                    _DataProvider.Session = this;
                }
                return _DataProvider;
            }
        }

        private void Reset()
        {
            if (_DataProvider != null)
            {
                _DataProvider.Close();
                _DataProvider.Dispose();
                _DataProvider = null;
            }
        }

        private void Change<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                Reset();
            }
        }

        public void Open()
        {
            DataProvider.Open();
        }

        public void Close()
        {
            if (_DataProvider != null)
                _DataProvider.Close();
        }

        public Providers Provider
        {
            get { return _Provider; }
            set { Change(ref _Provider, value); }
        }

        public string Catalog
        {
            get { return _Catalog; }
            set { Change(ref _Catalog, value); }
        }

        public string DataSource
        {
            get { return _DataSource; }
            set { Change(ref _DataSource, value); }
        }

        public string Password
        {
            get { return _Password; }
            set { Change(ref _Password, value); }
        }

        public int Port
        {
            get { return _Port; }
            set { Change(ref _Port, value); }
        }

        public string UserID
        {
            get { return _UserID; }
            set { Change(ref _UserID, value); }
        }

        public bool KeepOpen
        {
            get { return _KeepOpen; }
            set { Change(ref _KeepOpen, value); }
        }

        /// <summary>
        /// The mapped tables, one for each business object type used so far.
        /// </summary>
        public DataSet Dictionary
        {
            get
            {
                if (_Dictionary == null)
                    _Dictionary = new DataSet();
                return _Dictionary;
            }
            set { _Dictionary = value; }
        }

        #endregion

        #region SQL and schema

        public int ExecSQL(string sql, params object[] parameters)
        {
            return DataProvider.ExecSQL(sql, parameters);
        }

        public DataSet GetSchema()
        {
            return DataProvider.GetSchema();
        }

        /// <summary>
        /// Creates the tables of the types that are missing and adds their missing columns.
        /// </summary>
        public void CreateUpdateSchema(Version version, params Type[] types)
        {
            foreach (Type type in types)
                GetTable(type);
            CreateUpdateSchema(Dictionary);
        }

        public void CreateUpdateSchema(DataSet schema)
        {
            DataProvider.CreateUpdateSchema(schema);
        }

        #endregion

        #region Objects

        public T CreateObject<T>()
        {
            return (T)Construct(typeof(T), this);
        }

        public T FindObject<T>(string KeyColumns, params object[] Keys)
        {
            return FindObject<T>(KeyColumns.Split(';'), Keys);
        }

        public T FindObject<T>(string[] KeyColumns, params object[] Keys)
        {
            DataRow row = DataProvider.FindRecord(GetTable(typeof(T)).TableName, KeyColumns, Keys);
            return row == null ? default(T) : (T)Construct(typeof(T), this, row);
        }

        public List<T> GetObjects<T>()
        {
            return GetObjects(typeof(T)).ConvertAll(o => (T)(object)o);
        }

        public List<T> GetObjects<T>(string sql, params object[] parameters)
        {
            return GetObjects(typeof(T), sql, parameters).ConvertAll(o => (T)(object)o);
        }

        public List<SimpleObject> GetObjects(Type type)
        {
            return GetObjects(type, new string[0], new object[0]);
        }

        /// <summary>
        /// The objects whose fields equal the values, field by field.
        /// </summary>
        public List<SimpleObject> GetObjects(Type type, string[] fields, object[] values)
        {
            return GetObjects(type, SqlProvider.SelectSQL(GetTable(type).TableName, fields), values);
        }

        public List<SimpleObject> GetObjects(Type type, string sql, params object[] parameters)
        {
            List<SimpleObject> result = new List<SimpleObject>();
            foreach (DataRow row in DataProvider.GetRecords(sql, parameters).Rows)
                result.Add((SimpleObject)Construct(type, this, row));
            return result;
        }

        /// <summary>
        /// Business objects are built with their (Session) constructor when new and with their
        /// (Session, DataRow) constructor when loaded.
        /// </summary>
        private static object Construct(Type type, params object[] args)
        {
            try
            {
                return Activator.CreateInstance(type, args);
            }
            catch (MissingMethodException)
            {
                throw new DBException(string.Format("Type '{0}' does not implement '{0}'({1})", type.Name,
                    args.Length == 1 ? "Session session" : "Session session, DataRow row"));
            }
        }

        internal void Load(SimpleObject obj, DataRow row)
        {
            foreach (DataColumn column in GetTable(obj.GetType()).Columns)
            {
                if (row.Table.Columns.Contains(column.ColumnName) && !row.IsNull(column.ColumnName))
                {
                    PropertyInfo pi = obj.GetType().GetProperty(column.ColumnName);
                    pi.SetValue(obj, ToProperty(row[column.ColumnName], pi.PropertyType), null);
                }
            }
        }

        internal void Save(SimpleObject obj)
        {
            DataTable table = GetTable(obj.GetType());
            DataRow row = table.NewRow();
            List<string> columns = new List<string>();
            List<object> values = new List<object>();
            foreach (DataColumn column in table.Columns)
            {
                object value = obj.GetType().GetProperty(column.ColumnName).GetValue(obj, null);
                row[column] = value == null ? DBNull.Value : value is Enum ? Convert.ToInt32(value) : value;
                if (!column.AutoIncrement)
                {
                    columns.Add(column.ColumnName);
                    values.Add(row[column]);
                }
            }
            if (obj.IsNew)
            {
                object identity = DataProvider.AppendRecord(table.TableName, columns.ToArray(), values.ToArray());
                foreach (DataColumn column in table.PrimaryKey)
                    if (column.AutoIncrement)
                        obj.GetType().GetProperty(column.ColumnName).SetValue(obj, ToProperty(identity, column.DataType), null);
                obj.IsNew = false;
            }
            else
            {
                string[] keys = KeyColumns(table);
                DataProvider.UpdateRecords(table.TableName, row, keys, Array.ConvertAll(keys, k => obj.GetType().GetProperty(k).GetValue(obj, null)));
            }
        }

        internal void Delete(SimpleObject obj)
        {
            string[] keys = KeyColumns(GetTable(obj.GetType()));
            DataProvider.DeleteRecords(GetTable(obj.GetType()).TableName, keys, Array.ConvertAll(keys, k => obj.GetType().GetProperty(k).GetValue(obj, null)));
        }

        private static string[] KeyColumns(DataTable table)
        {
            if (table.PrimaryKey.Length == 0)
                throw new DBException(string.Format("'{0}' has no key", table.TableName));
            return Array.ConvertAll(table.PrimaryKey, c => c.ColumnName);
        }

        private static object ToProperty(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return Enum.ToObject(type, value);
            if (type == typeof(Guid))
                return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Mapping

        /// <summary>
        /// The table of a business object type: named after the class or its Persistent attribute,
        /// a column for each public read-write property of a storable type that is not
        /// NonPersistent. A string is as long as its Size (50 without one); an AutoIncrement
        /// property is the key, else Oid for a BaseObject. Enums are stored as int.
        /// </summary>
        internal DataTable GetTable(Type type)
        {
            object[] attribs = type.GetCustomAttributes(typeof(Persistent), true);
            string name = attribs.Length > 0 ? ((Persistent)attribs[0]).Name : type.Name;
            DataTable table = Dictionary.Tables[name];
            if (table != null)
                return table;

            table = new DataTable(name);
            foreach (PropertyInfo pi in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type columnType = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                if (columnType.IsEnum)
                    columnType = typeof(int);
                if (!pi.CanRead || !pi.CanWrite || pi.GetIndexParameters().Length > 0 || pi.IsDefined(typeof(NonPersistent), true)
                    || !(columnType == typeof(string) || SqlProvider.TypeNames.ContainsKey(columnType)))
                    continue;

                DataColumn column = table.Columns.Add(pi.Name, columnType);
                if (columnType == typeof(string))
                {
                    attribs = pi.GetCustomAttributes(typeof(Size), true);
                    column.MaxLength = attribs.Length > 0 ? ((Size)attribs[0]).MaxLength : 50;
                }
                attribs = pi.GetCustomAttributes(typeof(AutoIncrement), true);
                if (attribs.Length > 0)
                {
                    column.AutoIncrement = true;
                    column.AutoIncrementSeed = ((AutoIncrement)attribs[0]).Seed;
                    column.AutoIncrementStep = ((AutoIncrement)attribs[0]).Step;
                    table.PrimaryKey = new DataColumn[] { column };
                }
            }
            if (table.PrimaryKey.Length == 0 && typeof(BaseObject).IsAssignableFrom(type))
                table.PrimaryKey = new DataColumn[] { table.Columns["Oid"] };
            Dictionary.Tables.Add(table);
            return table;
        }

        #endregion
    }
}
