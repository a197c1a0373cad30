using System;
using RemObjects.SDK.Types;

namespace SeltaTro
{
    /// <summary>
    /// The device's database as a service (library "CommonLibrary"). Catalog names the database on
    /// the device; record values travel as Parameters (name, value as text, type name). The record
    /// calls answer a ServerResponse whose Error is set when the call failed and whose Data holds
    /// records or a schema as XML with its schema; the string calls answer XML, a list or "OK", or
    /// the error's text.
    /// </summary>
    public interface IDatabaseService : RemObjects.SDK.IROService
    {
        ServerResponse AppendRecord(string Catalog, string TableName, Parameter[] Values);
        ServerResponse ApplyUpdates(string Catalog, Binary Table);
        ServerResponse DeleteRecords(string Catalog, string TableName, Parameter[] Params);
        string ExecQuery(string Catalog, string sql);
        ServerResponse ExecSQL(string Catalog, string sql, Parameter[] Params);
        string GetData(string Catalog, string sql);
        ServerResponse GetRecords(string Catalog, string sql, Parameter[] Params);
        ServerResponse GetSchema(string Catalog);
        string GetTableNames(string Catalog);
        string GetTableSchema(string Catalog, string TableName);
        bool Ping();
        ServerResponse UpdateRecords(string Catalog, string TableName, Parameter[] Values, Parameter[] Keys);
        string AppendUpdate(string Catalog, string DataType, string Data);
        string DeleteObject(string Catalog, string DataType, string Data);
        string GetObjects(string Catalog, string DataType, Parameter[] Keys);
    }

    /// <summary>
    /// Asynchronous form of IDatabaseService. Every Begin method has a matching End method, which must be called with
    /// the returned IAsyncResult to finish the call and collect its result.
    /// </summary>
    public interface IDatabaseService_Async : RemObjects.SDK.IROService_Async
    {
        IAsyncResult BeginAppendRecord(string Catalog, string TableName, Parameter[] Values, AsyncCallback __Callback, object __UserData);
        ServerResponse EndAppendRecord(IAsyncResult __AsyncResult);

        IAsyncResult BeginApplyUpdates(string Catalog, Binary Table, AsyncCallback __Callback, object __UserData);
        ServerResponse EndApplyUpdates(IAsyncResult __AsyncResult);

        IAsyncResult BeginDeleteRecords(string Catalog, string TableName, Parameter[] Params, AsyncCallback __Callback, object __UserData);
        ServerResponse EndDeleteRecords(IAsyncResult __AsyncResult);

        IAsyncResult BeginExecQuery(string Catalog, string sql, AsyncCallback __Callback, object __UserData);
        string EndExecQuery(IAsyncResult __AsyncResult);

        IAsyncResult BeginExecSQL(string Catalog, string sql, Parameter[] Params, AsyncCallback __Callback, object __UserData);
        ServerResponse EndExecSQL(IAsyncResult __AsyncResult);

        IAsyncResult BeginGetData(string Catalog, string sql, AsyncCallback __Callback, object __UserData);
        string EndGetData(IAsyncResult __AsyncResult);

        IAsyncResult BeginGetRecords(string Catalog, string sql, Parameter[] Params, AsyncCallback __Callback, object __UserData);
        ServerResponse EndGetRecords(IAsyncResult __AsyncResult);

        IAsyncResult BeginGetSchema(string Catalog, AsyncCallback __Callback, object __UserData);
        ServerResponse EndGetSchema(IAsyncResult __AsyncResult);

        IAsyncResult BeginGetTableNames(string Catalog, AsyncCallback __Callback, object __UserData);
        string EndGetTableNames(IAsyncResult __AsyncResult);

        IAsyncResult BeginGetTableSchema(string Catalog, string TableName, AsyncCallback __Callback, object __UserData);
        string EndGetTableSchema(IAsyncResult __AsyncResult);

        IAsyncResult BeginPing(AsyncCallback __Callback, object __UserData);
        bool EndPing(IAsyncResult __AsyncResult);

        IAsyncResult BeginUpdateRecords(string Catalog, string TableName, Parameter[] Values, Parameter[] Keys, AsyncCallback __Callback, object __UserData);
        ServerResponse EndUpdateRecords(IAsyncResult __AsyncResult);

        IAsyncResult BeginAppendUpdate(string Catalog, string DataType, string Data, AsyncCallback __Callback, object __UserData);
        string EndAppendUpdate(IAsyncResult __AsyncResult);

        IAsyncResult BeginDeleteObject(string Catalog, string DataType, string Data, AsyncCallback __Callback, object __UserData);
        string EndDeleteObject(IAsyncResult __AsyncResult);

        IAsyncResult BeginGetObjects(string Catalog, string DataType, Parameter[] Keys, AsyncCallback __Callback, object __UserData);
        string EndGetObjects(IAsyncResult __AsyncResult);
    }
}
