using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace SeltaTro.Data
{
    /// <summary>
    /// SQLite database in the file Catalog, created when missing. An AutoIncrement key is an
    /// INTEGER PRIMARY KEY AUTOINCREMENT, which counts from 1 by 1.
    /// </summary>
    public class SQLiteProvider : SqlProvider
    {
        protected override DbConnection CreateConnection()
        {
            return new SqliteConnection(string.Format("Data Source={0}", Catalog));
        }

        protected override string TablesSQL
        {
            get { return "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'"; }
        }

        protected override string IdentitySQL
        {
            get { return "SELECT last_insert_rowid()"; }
        }

        protected override string ColumnType(DataColumn column)
        {
            return column.AutoIncrement ? "INTEGER" : base.ColumnType(column);
        }

        protected override string KeySQL(DataColumn column)
        {
            return column.AutoIncrement ? " PRIMARY KEY AUTOINCREMENT" : base.KeySQL(column);
        }
    }
}
