/*
 * Implements the DataProvider operations by calling a remote database service over HTTP with a
 * binary message format. Each public operation calls Open, which builds the channel, message and
 * service proxy addressed from Session.DataSource and Session.Port, makes a single service call
 * for Session.Catalog, and then calls Close in a finally block, so no connection outlives a call.
 * Arguments are turned into Parameter arrays holding a type name and invariant-culture text.
 * Replies carry an Error string, and a non-empty one is raised as an exception. Tabular results
 * arrive as XML and are read into a DataTable or DataSet.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using System.IO;
using RemObjects.SDK;
using RemObjects.SDK.Types;

namespace SeltaTro.Data
{
    public class RemoteProvider : DataProvider, IDisposable
    {
        /// <summary>
        /// Set by Open and cleared by Close; a null lClientChannel is how Open decides whether to
        /// build a new connection.
        /// </summary>
        IDatabaseService lService;
        BinMessage lMessage;

        IpHttpClientChannel lClientChannel = null;

        public RemoteProvider()
        {
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            this.Dispose();
        }

        public override void Close()
        {
            // The field is cleared before the channel is disposed, so the provider reads as closed
            // even if disposal throws, and the next Open builds a fresh channel. With nothing
            // open, the channel part is skipped.
            var lTempClientChannel = this.lClientChannel;
            this.lClientChannel = null;
            this.lService = null;
            if (lTempClientChannel != null)
            {
                lTempClientChannel.Dispose();
                lTempClientChannel = null;
            }

            if (lMessage != null)
                lMessage.Dispose();
        }

        #endregion

        public override void Open()
        {
            // Does nothing when a channel already exists, so an operation that is already open
            // reuses it.
            if (this.lClientChannel == null)
            {
                this.lClientChannel = new IpHttpClientChannel();
                this.lMessage = new BinMessage();
                // The endpoint is the /bin path on the session's host and port over plain HTTP.
                this.lClientChannel.TargetUrl = string.Format(("http://{0}:{1}/bin"), Session.DataSource, Session.Port);
                this.lService = CoDatabaseService.Create(lMessage, lClientChannel);
            }
        }

        #region Queries

        public override void CreateUpdateSchema(DataSet schema)
        {
        }

        /// <summary>
        /// Each value is sent as invariant text along with its runtime type name; a null argument
        /// is sent as DBNull. An empty argument list sends null rather than an empty array.
        /// </summary>
        private Parameter[] GetParams(params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                Parameter[] lParams = new Parameter[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    lParams[i] = new Parameter();
                    var lParam = lParams[i];
                    object val = args[i] ?? DBNull.Value;
                    lParam.DataType = val.GetType().FullName;
                    // Invariant formatting keeps, for example, 1.5 as "1.5" whatever the local
                    // culture's decimal separator is.
                    lParam.Value = Convert.ToString(val, CultureInfo.InvariantCulture);
                }
                return lParams;
            }
            return null;
        }

        /// <summary>
        /// Names is indexed in step with args, so it must have at least as many entries. Example:
        /// Names {"Id"} with the argument 5 yields Name "Id", DataType "System.Int32", Value "5".
        /// </summary>
        private Parameter[] GetParams(string[] Names, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                Parameter[] lParams = new Parameter[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    lParams[i] = new Parameter();
                    var lParam = lParams[i];
                    object val = args[i] ?? DBNull.Value;
                    lParam.Name = Names[i];
                    lParam.DataType = val.GetType().FullName;
                    lParam.Value = Convert.ToString(val, CultureInfo.InvariantCulture);
                }
                return lParams;
            }
            return null;
        }

        /// <summary>
        /// The DBException thrown for a reply error is caught by the catch below and wrapped again
        /// with the same message, so callers get the server's text either way; a failure in Open
        /// also becomes a DBException.
        /// </summary>
        public override int ExecSQL(string sql, params object[] parameters)
        {
            try
            {
                this.Open();

                var Response = this.lService.ExecSQL(Session.Catalog, sql, GetParams(parameters));

                if (string.IsNullOrEmpty(Response.Error))
                    return Response.Result;
                else
                    throw new DBException(Response.Error);
            }
            catch (Exception e)
            {
                throw new DBException(e.Message);
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// An empty reply gives an empty DataTable with no columns rather than null. The catch uses
        /// e.ToString, so the message includes the exception type and stack trace, unlike ExecSQL.
        /// </summary>
        public override DataTable GetRecords(string sql, params object[] parameters)
        {
            try
            {
                this.Open();

                Parameter[] lParams = GetParams(parameters);

                var Response = this.lService.GetRecords(Session.Catalog, sql, lParams);

                if (string.IsNullOrEmpty(Response.Error))
                {
                    DataTable lData = new DataTable();
                    if (Response.Data != null && Response.Data.Length > 0)
                        lData.ReadXml(Response.Data);
                    return lData;
                }
                else
                    throw new DBException(Response.Error);
            }
            catch (Exception e)
            {
                throw new DBException(e.ToString());
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Rows are read into the caller's table; a reply with no data leaves that table untouched.
        /// </summary>
        public override void GetRecords(DataTable table, string sql, params object[] parameters)
        {
            try
            {
                try
                {
                    Open();

                    Parameter[] lParams = GetParams(parameters);
                    var Response = lService.GetRecords(Session.Catalog, sql, lParams);

                    if (String.IsNullOrEmpty(Response.Error))
                    {
                        if (Response.Data != null && Response.Data.Length > 0)
                            table.ReadXml(Response.Data);
                    }
                    else
                        throw new DBException(Response.Error);
                }
                catch (Exception e)
                {
                    throw new DBException(e.ToString());
                }
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Ping is checked first, so an unreachable service gives a specific message; the reply's
        /// Data is read without a null or length check.
        /// </summary>
        public override DataSet GetSchema()
        {
            try
            {
                Open();

                if (this.lService.Ping())
                {
                    var Response = lService.GetSchema(Session.Catalog);

                    if (string.IsNullOrEmpty(Response.Error))
                    {
                        DataSet lSchema = new DataSet();
                        lSchema.ReadXml(Response.Data);
                        return lSchema;
                    }
                    else
                        throw new DBException(Response.Error);
                }
                else
                    throw new DBException("Unable to connect to server.");
            }
            catch (Exception e)
            {
                throw new DBException(e.Message);
            }
            finally
            {
                this.Close();
            }
        }
	
        /// <summary>
        /// Columns and values are paired by index; the server's Result object is returned as is.
        /// </summary>
        public override object AppendRecord(string TableName, string[] Columns, params object[] values)
        {
            try
            {
                this.Open();

                var Response = this.lService.AppendRecord(Session.Catalog, TableName, GetParams(Columns, values));

                if (String.IsNullOrEmpty(Response.Error))
                    return Response.Result;
                else
                    throw new DBException(Response.Error);
            }
            catch (Exception e)
            {
                throw new DBException(e.Message);
            }
            finally
            {
                this.Close();
            }
        }

        public override int DeleteRecords(string TableName, string[] KeyColumns, params object[] values)
        {
            try
            {
                // Incomplete arguments return 0 without contacting the server, though Close in the
                // finally block still runs.
                if (string.IsNullOrEmpty(TableName) || KeyColumns == null || values == null || KeyColumns.Length < 1 || values.Length < 1)
                    return 0;

                Open();

                var Response = this.lService.DeleteRecords(Session.Catalog, TableName, GetParams(KeyColumns, values));

                if (String.IsNullOrEmpty(Response.Error))
                    return Response.Result;
                else
                    throw new DBException(Response.Error);
            }
            catch (Exception e)
            {
                throw new DBException(e.Message);
            }
            finally
            {
                Close();
            }
        }

        public override DataRow FindRecord(string TableName, string[] KeyColumns, params object[] keys)
        {
            StringBuilder lSql = new StringBuilder();
            lSql.AppendFormat("SELECT * FROM \"{0}\"", TableName);

            // With no key columns the whole table is selected, and a row is returned only when the
            // table holds exactly one.
            if (KeyColumns != null && KeyColumns.Length > 0)
            {
                lSql.Append(" WHERE");
                for (int i = 0; i < KeyColumns.Length; i++)
                {
                    lSql.AppendFormat(" \"{0}\"=@Param{1}", KeyColumns[i], i + 1);
                    if (i < KeyColumns.Length - 1)
                        lSql.Append(" AND ");
                }
            }

            DataTable lTable = GetRecords(lSql.ToString(), keys);
            
            if (lTable != null)
            {
                if (lTable.Rows.Count == 1)
                    return lTable.Rows[0];
                else if (lTable.Rows.Count > 1)
                    throw new DBException("More than one row matched the given criteria");
            }
            // No match returns null, while more than one match throws.
            return null; 
        }

        /// <summary>
        /// Every column of the row's table is sent as a new value, with the key columns and values
        /// paired by index for the match.
        /// </summary>
        public override int UpdateRecords(string TableName, DataRow row, string[] KeyColumns, params object[] values)
        {
            try
            {
                Open();

                DataTable lTable = row.Table;

                Parameter[] lNewValues = new Parameter[lTable.Columns.Count];

                for (int i = 0; i < lTable.Columns.Count; i++)
                {
                    DataColumn lColumn = lTable.Columns[i];
                    lNewValues[i] = new Parameter();
                    lNewValues[i].Name = lColumn.ColumnName;
                    lNewValues[i].DataType = lColumn.DataType.FullName;
                    // A null cell leaves Value unset and only sends the column name and type.
                    // Example: a decimal column Price holding 9.5 sends Name "Price", DataType
                    // "System.Decimal", Value "9.5".
                    if (!row.IsNull(lColumn))
                        lNewValues[i].Value = Convert.ToString(row[lColumn], CultureInfo.InvariantCulture);
                }

                var Response = this.lService.UpdateRecords(Session.Catalog, TableName, lNewValues, GetParams(KeyColumns, values));
                
                if (String.IsNullOrEmpty(Response.Error))
                    return Response.Result;
                else
                    throw new DBException(Response.Error);
            }
            catch (Exception e)
            {
                throw new DBException(e.ToString());
            }
            finally
            {
                Close();
            }
        }

        #endregion
	
	    /// <summary>
	    /// Always returns -1.
	    /// </summary>
	    public override int GetIdentity()
	    {
            return -1;
	    }

        /// <summary>
        /// The table is written with its schema as XML into a Binary buffer and sent in one call. A
        /// reply error throws a plain Exception rather than DBException, and with no catch, other
        /// exceptions reach the caller unwrapped.
        /// </summary>
        public override void ApplyUpdates(DataTable table)
        {
            Binary lBinary = new Binary();
            try
            {
                Open();
                table.WriteXml(lBinary, XmlWriteMode.WriteSchema); 
                var Response = this.lService.ApplyUpdates(Session.Catalog, lBinary);
                if (!string.IsNullOrEmpty(Response.Error))
                    throw new Exception(Response.Error);
            }
            finally 
            {
                // The buffer is disposed before the connection is closed, on both success and
                // failure.
                lBinary.Dispose();
                Close();
            }
        }
    }
}
