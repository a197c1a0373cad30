using System.Data.Common;
using System.Data.SqlClient;

namespace SeltaTro.Data
{
    /// <summary>
    /// Database Catalog on the SQL Server DataSource (at Port, when set), signed in as UserID.
    /// </summary>
    public class SqlServerProvider : SqlProvider
    {
        protected override DbConnection CreateConnection()
        {
            return new SqlConnection(string.Format("Data Source={0}{1};Initial Catalog={2};User ID={3};Password={4}",
                DataSource, Port > 0 ? "," + Port : string.Empty, Catalog, UserID, Password));
        }

        protected override string TablesSQL
        {
            get { return "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'"; }
        }
    }
}
