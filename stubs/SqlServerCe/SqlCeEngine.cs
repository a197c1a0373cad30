// Stands in for the SQL Server Compact client (System.Data.SqlServerCe): the engine that creates
// the database file named by "Data Source", here an empty SQLite file (Mono.Data.Sqlite).
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine : IDisposable
    {
        private readonly string fileName;

        public SqlCeEngine(string connectionString)
        {
            fileName = SqlCeConnection.FileName(connectionString);
        }

        public void CreateDatabase()
        {
            if (File.Exists(fileName))
                throw new IOException(string.Format("The database file '{0}' already exists.", fileName));
            SqliteConnection.CreateFile(fileName);
        }

        public void Dispose()
        {
        }
    }
}
