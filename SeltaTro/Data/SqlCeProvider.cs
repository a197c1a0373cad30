using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;

namespace SeltaTro.Data
{
    /// <summary>
    /// SQL Server Compact database in the file Catalog (*.sdf), created when missing.
    /// </summary>
    public class SqlCeProvider : SqlProvider
    {
        private string ConnectionString
        {
            get { return string.IsNullOrEmpty(Password) ? string.Format("Data Source={0}", Catalog) : string.Format("Data Source={0};Password={1}", Catalog, Password); }
        }

        protected override DbConnection CreateConnection()
        {
            return new SqlCeConnection(ConnectionString);
        }

        public override void Open()
        {
            if (!File.Exists(Catalog))
                using (SqlCeEngine engine = new SqlCeEngine(ConnectionString))
                    engine.CreateDatabase();
            base.Open();
        }

        protected override string TablesSQL
        {
            get { return "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'TABLE'"; }
        }
    }
}
