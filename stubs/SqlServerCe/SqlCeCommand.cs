// Stands in for the SQL Server Compact client (System.Data.SqlServerCe): a command run by SQLite
// (Mono.Data.Sqlite). SQLite takes [brackets], @ParamN and != as they are; the SQL CE forms it
// lacks are rewritten: SELECT TOP (n) to LIMIT n, an IDENTITY(seed, step) key to an INTEGER
// PRIMARY KEY AUTOINCREMENT (counting from 1 by 1), @@IDENTITY and INFORMATION_SCHEMA.TABLES.
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private SqlCeConnection connection;
        private CommandType commandType = CommandType.Text;

        internal SqlCeCommand(SqlCeConnection connection)
        {
            this.connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return commandType; } set { commandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (SqlCeConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (SqliteTransaction)value; } }

        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Sqlite().ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { return Sqlite().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Sqlite().ExecuteScalar(); }

        private SqliteCommand Sqlite()
        {
            string sql = CommandText;
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT" + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            sql = Regex.Replace(sql, @"\b(big)?int\s+IDENTITY\s*\([^)]*\)(.*?PRIMARY KEY)", "INTEGER$2 AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"INFORMATION_SCHEMA\.TABLES", "(SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%')", RegexOptions.IgnoreCase);
            inner.Connection = connection.Inner;
            inner.CommandText = sql;
            return inner;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
