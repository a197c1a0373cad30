using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace SeltaTro.Data
{
    /// <summary>
    /// A provider for a database that takes SQL through an ADO.NET connection. Each call opens the
    /// connection when it is closed and, unless KeepOpen is set, closes it again when done. Tables
    /// are created with SQL Server types; the subclasses give the connection and the dialect.
    /// </summary>
    public abstract class SqlProvider : DataProvider
    {
        private DbConnection connection;

        /// <summary>
        /// The column type for each storable .NET type; strings are nvarchar(MaxLength) or ntext.
        /// </summary>
        internal static readonly Dictionary<Type, string> TypeNames = new Dictionary<Type, string>
        {
            { typeof(bool), "bit" },
            { typeof(byte), "tinyint" },
            { typeof(short), "smallint" },
            { typeof(int), "int" },
            { typeof(long), "bigint" },
            { typeof(float), "real" },
            { typeof(double), "float" },
            { typeof(decimal), "numeric(18,4)" },
            { typeof(DateTime), "datetime" },
            { typeof(Guid), "uniqueidentifier" },
            { typeof(byte[]), "image" }
        };

        protected abstract DbConnection CreateConnection();

        /// <summary>
        /// A query whose first column lists the names of the user tables.
        /// </summary>
        protected abstract string TablesSQL { get; }

        protected virtual string IdentitySQL
        {
            get { return "SELECT @@IDENTITY"; }
        }

        public override void Open()
        {
            if (connection == null)
                connection = CreateConnection();
            if (connection.State != ConnectionState.Open)
                connection.Open();
            base.Open();
        }

        public override void Close()
        {
            if (connection != null)
                connection.Close();
            base.Close();
        }

        private void Done()
        {
            if (!KeepOpen)
                Close();
        }

        private DbCommand Command(string sql, object[] parameters)
        {
            Open();
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; parameters != null && i < parameters.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@Param" + (i + 1);
                parameter.Value = parameters[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        private int Execute(string sql, params object[] parameters)
        {
            using (DbCommand command = Command(sql, parameters))
                return command.ExecuteNonQuery();
        }

        private void Fill(DataTable table, CommandBehavior behavior, string sql, object[] parameters)
        {
            using (DbCommand command = Command(sql, parameters))
            using (DbDataReader reader = command.ExecuteReader(behavior))
                table.Load(reader);
        }

        /// <summary>
        /// SELECT * FROM [table] with a WHERE of [column]=@ParamN for each column, numbered from first.
        /// </summary>
        internal static string SelectSQL(string table, string[] columns)
        {
            return string.Format("SELECT * FROM [{0}]{1}", table, Where(columns, 1));
        }

        private static string Where(string[] columns, int first)
        {
            string where = string.Empty;
            for (int i = 0; columns != null && i < columns.Length; i++)
                where += string.Format("{0}[{1}]=@Param{2}", i == 0 ? " WHERE " : " AND ", columns[i], first + i);
            return where;
        }

        public override int ExecSQL(string sql, params object[] parameters)
        {
            try
            {
                return Execute(sql, parameters);
            }
            finally
            {
                Done();
            }
        }

        public override DataTable GetRecords(string sql, params object[] parameters)
        {
            DataTable table = new DataTable();
            GetRecords(table, sql, parameters);
            return table;
        }

        public override void GetRecords(DataTable table, string sql, params object[] parameters)
        {
            try
            {
                Fill(table, CommandBehavior.Default, sql, parameters);
            }
            finally
            {
                Done();
            }
        }

        /// <summary>
        /// Returns the identity the insert gave, or DBNull when the table has none.
        /// </summary>
        public override object AppendRecord(string TableName, string[] Columns, params object[] values)
        {
            try
            {
                string[] parameters = new string[Columns.Length];
                for (int i = 0; i < Columns.Length; i++)
                    parameters[i] = "@Param" + (i + 1);
                Execute(string.Format("INSERT INTO [{0}] ([{1}]) VALUES ({2})", TableName, string.Join("], [", Columns), string.Join(", ", parameters)), values);
                using (DbCommand command = Command(IdentitySQL, null))
                    return command.ExecuteScalar();
            }
            finally
            {
                Done();
            }
        }

        /// <summary>
        /// Without key columns nothing is deleted.
        /// </summary>
        public override int DeleteRecords(string TableName, string[] KeyColumns, params object[] values)
        {
            if (KeyColumns == null || KeyColumns.Length == 0)
                return 0;
            return ExecSQL(string.Format("DELETE FROM [{0}]{1}", TableName, Where(KeyColumns, 1)), values);
        }

        public override DataRow FindRecord(string TableName, string[] KeyColumns, params object[] keys)
        {
            DataTable table = GetRecords(SelectSQL(TableName, KeyColumns), keys);
            if (table.Rows.Count > 1)
                throw new DBException("More than one row matched the given criteria");
            return table.Rows.Count == 1 ? table.Rows[0] : null;
        }

        /// <summary>
        /// Sets every column of the row but the identity on the records the keys select.
        /// </summary>
        public override int UpdateRecords(string TableName, DataRow row, string[] KeyColumns, params object[] values)
        {
            List<string> columns = new List<string>();
            List<object> parameters = new List<object>();
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!column.AutoIncrement)
                {
                    columns.Add(string.Format("[{0}]=@Param{1}", column.ColumnName, columns.Count + 1));
                    parameters.Add(row[column]);
                }
            }
            parameters.AddRange(values);
            return ExecSQL(string.Format("UPDATE [{0}] SET {1}{2}", TableName, string.Join(", ", columns), Where(KeyColumns, columns.Count + 1)), parameters.ToArray());
        }

        /// <summary>
        /// Writes the table's added, changed and deleted rows, matched on its primary key.
        /// </summary>
        public override void ApplyUpdates(DataTable table)
        {
            string[] keys = Array.ConvertAll(table.PrimaryKey, c => c.ColumnName);
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Added)
                {
                    List<string> columns = new List<string>();
                    foreach (DataColumn column in table.Columns)
                        if (!column.AutoIncrement)
                            columns.Add(column.ColumnName);
                    AppendRecord(table.TableName, columns.ToArray(), columns.ConvertAll(c => row[c]).ToArray());
                }
                else if (row.RowState == DataRowState.Modified)
                    UpdateRecords(table.TableName, row, keys, Array.ConvertAll(keys, k => row[k, DataRowVersion.Original]));
                else if (row.RowState == DataRowState.Deleted)
                    DeleteRecords(table.TableName, keys, Array.ConvertAll(keys, k => row[k, DataRowVersion.Original]));
            }
            table.AcceptChanges();
        }

        /// <summary>
        /// One table for each user table, with its columns, their types and lengths, identity and
        /// primary key, and no rows.
        /// </summary>
        public override DataSet GetSchema()
        {
            try
            {
                DataSet schema = new DataSet();
                foreach (DataRow row in GetRecords(TablesSQL).Rows)
                {
                    DataTable table = schema.Tables.Add((string)row[0]);
                    Fill(table, CommandBehavior.KeyInfo | CommandBehavior.SchemaOnly, string.Format("SELECT * FROM [{0}]", table.TableName), null);
                }
                return schema;
            }
            finally
            {
                Done();
            }
        }

        public override int GetIdentity()
        {
            try
            {
                using (DbCommand command = Command(IdentitySQL, null))
                    return Convert.ToInt32(command.ExecuteScalar());
            }
            finally
            {
                Done();
            }
        }

        /// <summary>
        /// Creates the tables that are missing and adds the columns that are missing.
        /// </summary>
        public override void CreateUpdateSchema(DataSet schema)
        {
            DataSet current = GetSchema();
            try
            {
                foreach (DataTable table in schema.Tables)
                {
                    DataTable existing = current.Tables[table.TableName];
                    if (existing == null)
                        Execute(CreateTableSQL(table));
                    else
                        foreach (DataColumn column in table.Columns)
                            if (!existing.Columns.Contains(column.ColumnName))
                                Execute(string.Format("ALTER TABLE [{0}] ADD {1}", table.TableName, ColumnSQL(column, false)));
                }
            }
            finally
            {
                Done();
            }
        }

        private string CreateTableSQL(DataTable table)
        {
            DataColumn[] key = table.PrimaryKey;
            List<string> columns = new List<string>();
            foreach (DataColumn column in table.Columns)
                columns.Add(ColumnSQL(column, key.Length == 1 && key[0] == column));
            if (key.Length > 1)
                columns.Add(string.Format("PRIMARY KEY ([{0}])", string.Join("], [", Array.ConvertAll(key, c => c.ColumnName))));
            return string.Format("CREATE TABLE [{0}] ({1})", table.TableName, string.Join(", ", columns));
        }

        private string ColumnSQL(DataColumn column, bool key)
        {
            return string.Format("[{0}] {1}{2}{3}", column.ColumnName, ColumnType(column),
                column.AllowDBNull && !key ? string.Empty : " NOT NULL", key ? KeySQL(column) : string.Empty);
        }

        protected virtual string ColumnType(DataColumn column)
        {
            if (column.AutoIncrement)
                return string.Format("{0} IDENTITY({1},{2})", column.DataType == typeof(long) ? "bigint" : "int", column.AutoIncrementSeed, column.AutoIncrementStep);
            if (column.DataType == typeof(string))
                return column.MaxLength > 0 && column.MaxLength <= 4000 ? string.Format("nvarchar({0})", column.MaxLength) : "ntext";
            return TypeNames[column.DataType];
        }

        protected virtual string KeySQL(DataColumn column)
        {
            return " PRIMARY KEY";
        }
    }
}
