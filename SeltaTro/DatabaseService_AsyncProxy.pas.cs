/*
 * Client-side asynchronous proxy for the DatabaseService interface, exposing each operation as a
 * Begin/End pair in the IAsyncResult pattern. Every Begin method takes a message from __GetMessage
 * and initializes it as a request for library CommonLibrary, the active interface name and the
 * operation name. It then writes the arguments as named fields, finalizes the message and passes
 * it to the client channel's AsyncDispatch with the caller's callback and state. The matching End
 * method gets the message back from the IClientAsyncResult, reads the named Result field, clears
 * the message and returns the value.
 */
namespace SeltaTro
{
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  /// <summary>
  /// Inherits the cloned-message behaviour of AsyncProxy and implements IDatabaseService_Async;
  /// every Begin and End method is virtual, so a subclass can replace how a single call is encoded
  /// or decoded.
  /// </summary>
  public class DatabaseService_AsyncProxy : RemObjects.SDK.AsyncProxy, IDatabaseService_Async
  {
    /// <summary>
    /// The four constructors only forward to AsyncProxy. One pair takes an explicit message and
    /// client channel, the other takes a remote service, and each pair has a variant that also
    /// passes aOverrideInterfaceName.
    /// </summary>
    public DatabaseService_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) : 
        base(aMessage, aClientChannel)
    {
    }
    
    public DatabaseService_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) : 
        base(aMessage, aClientChannel, aOverrideInterfaceName)
    {
    }
    
    public DatabaseService_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService) : 
        base(aRemoteService)
    {
    }
    
    public DatabaseService_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService, string aOverrideInterfaceName) : 
        base(aRemoteService, aOverrideInterfaceName)
    {
    }
    
    /// <summary>
    /// Supplies the literal DatabaseService to the base class; the Begin methods never call this
    /// directly but pass __GetActiveInterfaceName() to InitializeRequestMessage.
    /// </summary>
    protected override string __GetInterfaceName()
    {
      return "DatabaseService";
    }
    
    /// <summary>
    /// Writes Catalog, TableName and Values in that order. The strings go through WriteAnsiString
    /// and the Parameter array goes through the general Write with its declared type and the
    /// default streaming format.
    /// </summary>
    public virtual System.IAsyncResult BeginAppendRecord(string Catalog, string TableName, Parameter[] Values, System.AsyncCallback __Callback, object __UserData)
    {
      // In AsyncProxy, __GetMessage returns __Message.Clone(), so this request is built on that
      // result rather than on the proxy's stored __Message.
      RemObjects.SDK.IMessage message = this.__GetMessage();
      // The message is tagged with library CommonLibrary, the active interface name and the
      // operation name AppendRecord. It is initialized before any field is written and finalized
      // only after the last one.
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "AppendRecord");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("TableName", TableName);
      // In every Write and WriteAnsiString call in this class, the first argument is the field
      // name put into the message, and it matches the C# parameter name.
      message.Write("Values", Values, typeof(Parameter[]), RemObjects.SDK.StreamingFormat.Default);
      message.FinalizeMessage();
      // The IAsyncResult returned here is the handle that EndAppendRecord needs; __Callback and
      // __UserData are passed to the channel unchanged.
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Passing an IAsyncResult that is not an IClientAsyncResult throws InvalidCastException at the
    /// cast, and passing null throws NullReferenceException when Message is accessed.
    /// </summary>
    public virtual ServerResponse EndAppendRecord(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      ServerResponse result;
      // Read deserializes the Result field using the ServerResponse type and the default streaming
      // format, and the object is then cast. The value is held in a local because the message is
      // cleared before the method returns.
      result = ((ServerResponse)(message.Read("Result", typeof(ServerResponse), RemObjects.SDK.StreamingFormat.Default)));
      // Clear runs only after Read returns; if Read throws, the method exits without clearing the
      // message.
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Sends Catalog as an ANSI string and Table as a single Binary block, instead of the Parameter
    /// arrays used by the record operations.
    /// </summary>
    public virtual System.IAsyncResult BeginApplyUpdates(string Catalog, RemObjects.SDK.Types.Binary Table, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "ApplyUpdates");
      message.WriteAnsiString("Catalog", Catalog);
      message.Write("Table", Table, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual ServerResponse EndApplyUpdates(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      ServerResponse result;
      result = ((ServerResponse)(message.Read("Result", typeof(ServerResponse), RemObjects.SDK.StreamingFormat.Default)));
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Same layout as AppendRecord, with the array sent under the field name Params instead of
    /// Values.
    /// </summary>
    public virtual System.IAsyncResult BeginDeleteRecords(string Catalog, string TableName, Parameter[] Params, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "DeleteRecords");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("TableName", TableName);
      message.Write("Params", Params, typeof(Parameter[]), RemObjects.SDK.StreamingFormat.Default);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual ServerResponse EndDeleteRecords(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      ServerResponse result;
      result = ((ServerResponse)(message.Read("Result", typeof(ServerResponse), RemObjects.SDK.StreamingFormat.Default)));
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Sends only Catalog and sql. Unlike ExecSQL it writes no Params field, and its End method
    /// reads Result as an ANSI string rather than a ServerResponse.
    /// </summary>
    public virtual System.IAsyncResult BeginExecQuery(string Catalog, string sql, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "ExecQuery");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("sql", sql);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    /// <summary>
    /// ReadAnsiString returns the result directly as a string, so no cast is needed here, unlike
    /// the ServerResponse reads.
    /// </summary>
    public virtual string EndExecQuery(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      string result;
      result = message.ReadAnsiString("Result");
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Writes the same Catalog and sql fields as ExecQuery, followed by a Params array; the reply
    /// is decoded as a ServerResponse.
    /// </summary>
    public virtual System.IAsyncResult BeginExecSQL(string Catalog, string sql, Parameter[] Params, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "ExecSQL");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("sql", sql);
      message.Write("Params", Params, typeof(Parameter[]), RemObjects.SDK.StreamingFormat.Default);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual ServerResponse EndExecSQL(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      ServerResponse result;
      result = ((ServerResponse)(message.Read("Result", typeof(ServerResponse), RemObjects.SDK.StreamingFormat.Default)));
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Same request layout as ExecQuery (Catalog, then sql) under the operation name GetData; the
    /// reply is read as an ANSI string.
    /// </summary>
    public virtual System.IAsyncResult BeginGetData(string Catalog, string sql, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "GetData");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("sql", sql);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual string EndGetData(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      string result;
      result = message.ReadAnsiString("Result");
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Same request layout as ExecSQL (Catalog, sql, Params) under the operation name GetRecords,
    /// and it also returns a ServerResponse.
    /// </summary>
    public virtual System.IAsyncResult BeginGetRecords(string Catalog, string sql, Parameter[] Params, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "GetRecords");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("sql", sql);
      message.Write("Params", Params, typeof(Parameter[]), RemObjects.SDK.StreamingFormat.Default);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual ServerResponse EndGetRecords(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      ServerResponse result;
      result = ((ServerResponse)(message.Read("Result", typeof(ServerResponse), RemObjects.SDK.StreamingFormat.Default)));
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Sends only Catalog. Its End method reads a ServerResponse, whereas GetTableNames sends the
    /// same single field but reads back a string.
    /// </summary>
    public virtual System.IAsyncResult BeginGetSchema(string Catalog, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "GetSchema");
      message.WriteAnsiString("Catalog", Catalog);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual ServerResponse EndGetSchema(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      ServerResponse result;
      result = ((ServerResponse)(message.Read("Result", typeof(ServerResponse), RemObjects.SDK.StreamingFormat.Default)));
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Writes Catalog alone, exactly as GetSchema does, but the reply is decoded with
    /// ReadAnsiString.
    /// </summary>
    public virtual System.IAsyncResult BeginGetTableNames(string Catalog, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "GetTableNames");
      message.WriteAnsiString("Catalog", Catalog);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual string EndGetTableNames(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      string result;
      result = message.ReadAnsiString("Result");
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Sends Catalog and TableName, both as ANSI strings, and gets a string back instead of the
    /// ServerResponse that the record operations return.
    /// </summary>
    public virtual System.IAsyncResult BeginGetTableSchema(string Catalog, string TableName, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "GetTableSchema");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("TableName", TableName);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual string EndGetTableSchema(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      string result;
      result = message.ReadAnsiString("Result");
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Writes no fields: the message is initialized and finalized with nothing in between, so the
    /// request holds only what InitializeRequestMessage puts into it.
    /// </summary>
    public virtual System.IAsyncResult BeginPing(System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "Ping");
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual bool EndPing(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool result;
      // ReadBoolean yields a bool value type, which is copied into result, so clearing the message
      // afterwards cannot change what is returned.
      result = message.ReadBoolean("Result");
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// This is the only operation with two Parameter arrays. After Catalog and TableName, Values is
    /// written before Keys, each under its own field name.
    /// </summary>
    public virtual System.IAsyncResult BeginUpdateRecords(string Catalog, string TableName, Parameter[] Values, Parameter[] Keys, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "UpdateRecords");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("TableName", TableName);
      message.Write("Values", Values, typeof(Parameter[]), RemObjects.SDK.StreamingFormat.Default);
      message.Write("Keys", Keys, typeof(Parameter[]), RemObjects.SDK.StreamingFormat.Default);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual ServerResponse EndUpdateRecords(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      ServerResponse result;
      result = ((ServerResponse)(message.Read("Result", typeof(ServerResponse), RemObjects.SDK.StreamingFormat.Default)));
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Sends three ANSI strings, Catalog, DataType and Data, and reads a string back. DeleteObject
    /// below uses exactly the same three fields under a different operation name.
    /// </summary>
    public virtual System.IAsyncResult BeginAppendUpdate(string Catalog, string DataType, string Data, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "AppendUpdate");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("DataType", DataType);
      message.WriteAnsiString("Data", Data);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual string EndAppendUpdate(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      string result;
      result = message.ReadAnsiString("Result");
      message.Clear();
      return result;
    }
    
    public virtual System.IAsyncResult BeginDeleteObject(string Catalog, string DataType, string Data, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "DeleteObject");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("DataType", DataType);
      message.WriteAnsiString("Data", Data);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    public virtual string EndDeleteObject(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      string result;
      result = message.ReadAnsiString("Result");
      message.Clear();
      return result;
    }
    
    /// <summary>
    /// Combines two ANSI strings with a Keys Parameter array. The reply is read as a string, unlike
    /// the Parameter-array record operations, which return ServerResponse.
    /// </summary>
    public virtual System.IAsyncResult BeginGetObjects(string Catalog, string DataType, Parameter[] Keys, System.AsyncCallback __Callback, object __UserData)
    {
      RemObjects.SDK.IMessage message = this.__GetMessage();
      message.InitializeRequestMessage(((RemObjects.SDK.IChannel)(this.__ClientChannel)), "CommonLibrary", this.__GetActiveInterfaceName(), "GetObjects");
      message.WriteAnsiString("Catalog", Catalog);
      message.WriteAnsiString("DataType", DataType);
      message.Write("Keys", Keys, typeof(Parameter[]), RemObjects.SDK.StreamingFormat.Default);
      message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(message, __Callback, __UserData);
    }
    
    /// <summary>
    /// As in every End method here, the message is cleared only after the Result read has returned.
    /// </summary>
    public virtual string EndGetObjects(System.IAsyncResult __AsyncResult)
    {
      RemObjects.SDK.IMessage message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      string result;
      result = message.ReadAnsiString("Result");
      message.Clear();
      return result;
    }
  }
}
