using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using RemObjects.SDK.Server;
using RemObjects.SDK.Server.ClassFactories;
using RemObjects.SDK.Types;

namespace SeltaTro.Data
{
    /// <summary>
    /// Serves the device's databases to other terminals (the server side of RemoteProvider). Each
    /// call opens the catalog it names with a Session of its own, SQLite for a ".db" file and SQL CE
    /// otherwise, and closes it again. Records and schemas go back as XML with their schema.
    /// </summary>
    [StandardClassFactory]
    [Service(Name = "DatabaseService", InvokerClass = typeof(DatabaseService_Invoker), ActivatorClass = typeof(DatabaseService_Activator))]
    public class DatabaseService : Service, IDatabaseService
    {
        private static Session Connect(string Catalog)
        {
            Session session = new Session();
            session.Provider = Path.GetExtension(Catalog).ToUpper() == ".DB" ? Session.Providers.SQLite : Session.Providers.SQLCe;
            session.Catalog = Catalog;
            session.KeepOpen = true;
            return session;
        }

        /// <summary>
        /// Runs the call on the catalog; a failure is answered as the response's Error.
        /// </summary>
        private static ServerResponse Respond(string Catalog, Func<DataProvider, ServerResponse, int> call)
        {
            ServerResponse response = new ServerResponse();
            try
            {
                using (Session session = Connect(Catalog))
                    response.Result = call(session.DataProvider, response);
            }
            catch (Exception e)
            {
                response.Error = e.Message;
            }
            return response;
        }

        /// <summary>
        /// Runs the call on the catalog; a failure is answered as its text.
        /// </summary>
        private static string Answer(string Catalog, Func<DataProvider, string> call)
        {
            try
            {
                using (Session session = Connect(Catalog))
                    return call(session.DataProvider);
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// The value a Parameter carries as text, as its type; a null value or DBNull is DBNull.
        /// </summary>
        private static object Value(Parameter param)
        {
            Type type = Type.GetType(param.DataType);
            if (param.Value == null || type == typeof(DBNull))
                return DBNull.Value;
            if (type == typeof(Guid))
                return new Guid(param.Value);
            return Convert.ChangeType(param.Value, type, CultureInfo.InvariantCulture);
        }

        private static object[] Values(Parameter[] Params)
        {
            return Params == null ? new object[0] : Array.ConvertAll(Params, Value);
        }

        private static string[] Names(Parameter[] Params)
        {
            return Params == null ? new string[0] : Array.ConvertAll(Params, p => p.Name);
        }

        private static Binary ToBinary(Action<Stream> write)
        {
            Binary data = new Binary();
            write(data);
            return data;
        }

        private static string ToText(Action<StringWriter> write)
        {
            StringWriter text = new StringWriter();
            write(text);
            return text.ToString();
        }

        private static DataTable ReadTable(TextReader xml, string TableName)
        {
            DataTable table = new DataTable();
            table.ReadXml(xml);
            table.TableName = TableName;
            return table;
        }

        private static string[] KeyColumns(DataProvider provider, string TableName)
        {
            return Array.ConvertAll(provider.GetSchema().Tables[TableName].PrimaryKey, c => c.ColumnName);
        }

        /// <summary>
        /// Writes each row of the table over the record with the same key, or appends it when there
        /// is none.
        /// </summary>
        private static void Store(DataProvider provider, DataTable table)
        {
            string[] keys = KeyColumns(provider, table.TableName);
            table.AcceptChanges();
            foreach (DataRow row in table.Rows)
            {
                if (keys.Length > 0 && provider.FindRecord(table.TableName, keys, Array.ConvertAll(keys, k => row[k])) != null)
                    row.SetModified();
                else
                    row.SetAdded();
            }
            provider.ApplyUpdates(table);
        }

        public virtual bool Ping()
        {
            return true;
        }

        public virtual ServerResponse ExecSQL(string Catalog, string sql, Parameter[] Params)
        {
            return Respond(Catalog, (provider, response) => provider.ExecSQL(sql, Values(Params)));
        }

        public virtual ServerResponse GetRecords(string Catalog, string sql, Parameter[] Params)
        {
            return Respond(Catalog, (provider, response) =>
            {
                DataTable table = provider.GetRecords(sql, Values(Params));
                table.TableName = "Records";
                response.Data = ToBinary(s => table.WriteXml(s, XmlWriteMode.WriteSchema));
                return table.Rows.Count;
            });
        }

        public virtual ServerResponse GetSchema(string Catalog)
        {
            return Respond(Catalog, (provider, response) =>
            {
                DataSet schema = provider.GetSchema();
                response.Data = ToBinary(s => schema.WriteXml(s, XmlWriteMode.WriteSchema));
                return schema.Tables.Count;
            });
        }

        /// <summary>
        /// Result is the identity the new record got, or 0 when its table has none.
        /// </summary>
        public virtual ServerResponse AppendRecord(string Catalog, string TableName, Parameter[] Values)
        {
            return Respond(Catalog, (provider, response) =>
            {
                object identity = provider.AppendRecord(TableName, Names(Values), DatabaseService.Values(Values));
                return identity == null || identity == DBNull.Value ? 0 : Convert.ToInt32(identity);
            });
        }

        public virtual ServerResponse DeleteRecords(string Catalog, string TableName, Parameter[] Params)
        {
            return Respond(Catalog, (provider, response) => provider.DeleteRecords(TableName, Names(Params), Values(Params)));
        }

        /// <summary>
        /// Sets the values on the records the keys select; the table's identity is left as it is.
        /// </summary>
        public virtual ServerResponse UpdateRecords(string Catalog, string TableName, Parameter[] Values, Parameter[] Keys)
        {
            return Respond(Catalog, (provider, response) =>
            {
                DataTable table = provider.GetSchema().Tables[TableName];
                DataRow row = table.NewRow();
                for (int i = 0; i < Values.Length; i++)
                    row[Values[i].Name] = Value(Values[i]);
                return provider.UpdateRecords(TableName, row, Names(Keys), DatabaseService.Values(Keys));
            });
        }

        /// <summary>
        /// The table comes as XML with its schema; its rows are written over the records with the
        /// same key or appended.
        /// </summary>
        public virtual ServerResponse ApplyUpdates(string Catalog, Binary Table)
        {
            return Respond(Catalog, (provider, response) =>
            {
                DataTable table = new DataTable();
                table.ReadXml(Table);
                Store(provider, table);
                return table.Rows.Count;
            });
        }

        /// <summary>
        /// Runs a statement and answers how many records it changed.
        /// </summary>
        public virtual string ExecQuery(string Catalog, string sql)
        {
            return Answer(Catalog, provider => provider.ExecSQL(sql).ToString());
        }

        public virtual string GetData(string Catalog, string sql)
        {
            return Answer(Catalog, provider =>
            {
                DataTable table = provider.GetRecords(sql);
                table.TableName = "Records";
                return ToText(s => table.WriteXml(s, XmlWriteMode.WriteSchema));
            });
        }

        /// <summary>
        /// The names of the tables, separated by ';'.
        /// </summary>
        public virtual string GetTableNames(string Catalog)
        {
            return Answer(Catalog, provider =>
            {
                List<string> names = new List<string>();
                foreach (DataTable table in provider.GetSchema().Tables)
                    names.Add(table.TableName);
                return string.Join(";", names.ToArray());
            });
        }

        public virtual string GetTableSchema(string Catalog, string TableName)
        {
            return Answer(Catalog, provider => ToText(s => provider.GetSchema().Tables[TableName].WriteXmlSchema(s)));
        }

        /// <summary>
        /// The records of the table DataType whose columns equal the keys, as XML with its schema.
        /// </summary>
        public virtual string GetObjects(string Catalog, string DataType, Parameter[] Keys)
        {
            return Answer(Catalog, provider =>
            {
                DataTable table = provider.GetRecords(SqlProvider.SelectSQL(DataType, Names(Keys)), Values(Keys));
                table.TableName = DataType;
                return ToText(s => table.WriteXml(s, XmlWriteMode.WriteSchema));
            });
        }

        /// <summary>
        /// Data holds records of the table DataType as GetObjects gives them; each is written over
        /// the record with the same key or appended.
        /// </summary>
        public virtual string AppendUpdate(string Catalog, string DataType, string Data)
        {
            return Answer(Catalog, provider =>
            {
                Store(provider, ReadTable(new StringReader(Data), DataType));
                return "OK";
            });
        }

        /// <summary>
        /// Data holds records of the table DataType as GetObjects gives them; the records with
        /// their keys are deleted.
        /// </summary>
        public virtual string DeleteObject(string Catalog, string DataType, string Data)
        {
            return Answer(Catalog, provider =>
            {
                string[] keys = KeyColumns(provider, DataType);
                foreach (DataRow row in ReadTable(new StringReader(Data), DataType).Rows)
                    provider.DeleteRecords(DataType, keys, Array.ConvertAll(keys, k => row[k]));
                return "OK";
            });
        }
    }
}
