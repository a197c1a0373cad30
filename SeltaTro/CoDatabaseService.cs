using System;
using RemObjects.SDK;
using RemObjects.SDK.Types;

namespace SeltaTro
{
  /// <summary>
  /// Synchronous client for the server's DatabaseService: each call sends its request and waits for the reply,
  /// which the channel loads into the same message.
  /// </summary>
  public class DatabaseService_Proxy : Proxy, IDatabaseService {

    public DatabaseService_Proxy(IMessage aMessage, IClientChannel aClientChannel) : base(aMessage, aClientChannel) {
    }

    public DatabaseService_Proxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName) : base(aMessage, aClientChannel, aOverrideInterfaceName) {
    }

    public DatabaseService_Proxy(IRemoteService aRemoteService) : base(aRemoteService) {
    }

    public DatabaseService_Proxy(IRemoteService aRemoteService, string aOverrideInterfaceName) : base(aRemoteService, aOverrideInterfaceName) {
    }

    protected override string __GetInterfaceName() {
      return "DatabaseService";
    }

    public virtual ServerResponse AppendRecord(string Catalog, string TableName, Parameter[] Values) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "AppendRecord");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("TableName", TableName);
      __Message.Write("Values", Values, typeof(Parameter[]), StreamingFormat.Default);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      ServerResponse __result = (ServerResponse)__Message.Read("Result", typeof(ServerResponse), StreamingFormat.Default);
      __Message.Clear();
      return __result;
    }

    public virtual ServerResponse ApplyUpdates(string Catalog, Binary Table) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "ApplyUpdates");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.Write("Table", Table, typeof(Binary), StreamingFormat.Default);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      ServerResponse __result = (ServerResponse)__Message.Read("Result", typeof(ServerResponse), StreamingFormat.Default);
      __Message.Clear();
      return __result;
    }

    public virtual ServerResponse DeleteRecords(string Catalog, string TableName, Parameter[] Params) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "DeleteRecords");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("TableName", TableName);
      __Message.Write("Params", Params, typeof(Parameter[]), StreamingFormat.Default);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      ServerResponse __result = (ServerResponse)__Message.Read("Result", typeof(ServerResponse), StreamingFormat.Default);
      __Message.Clear();
      return __result;
    }

    public virtual string ExecQuery(string Catalog, string sql) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "ExecQuery");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("sql", sql);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      string __result = __Message.ReadAnsiString("Result");
      __Message.Clear();
      return __result;
    }

    public virtual ServerResponse ExecSQL(string Catalog, string sql, Parameter[] Params) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "ExecSQL");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("sql", sql);
      __Message.Write("Params", Params, typeof(Parameter[]), StreamingFormat.Default);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      ServerResponse __result = (ServerResponse)__Message.Read("Result", typeof(ServerResponse), StreamingFormat.Default);
      __Message.Clear();
      return __result;
    }

    public virtual string GetData(string Catalog, string sql) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "GetData");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("sql", sql);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      string __result = __Message.ReadAnsiString("Result");
      __Message.Clear();
      return __result;
    }

    public virtual ServerResponse GetRecords(string Catalog, string sql, Parameter[] Params) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "GetRecords");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("sql", sql);
      __Message.Write("Params", Params, typeof(Parameter[]), StreamingFormat.Default);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      ServerResponse __result = (ServerResponse)__Message.Read("Result", typeof(ServerResponse), StreamingFormat.Default);
      __Message.Clear();
      return __result;
    }

    public virtual ServerResponse GetSchema(string Catalog) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "GetSchema");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      ServerResponse __result = (ServerResponse)__Message.Read("Result", typeof(ServerResponse), StreamingFormat.Default);
      __Message.Clear();
      return __result;
    }

    public virtual string GetTableNames(string Catalog) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "GetTableNames");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      string __result = __Message.ReadAnsiString("Result");
      __Message.Clear();
      return __result;
    }

    public virtual string GetTableSchema(string Catalog, string TableName) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "GetTableSchema");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("TableName", TableName);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      string __result = __Message.ReadAnsiString("Result");
      __Message.Clear();
      return __result;
    }

    public virtual bool Ping() {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "Ping");
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      bool __result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __result;
    }

    public virtual ServerResponse UpdateRecords(string Catalog, string TableName, Parameter[] Values, Parameter[] Keys) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "UpdateRecords");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("TableName", TableName);
      __Message.Write("Values", Values, typeof(Parameter[]), StreamingFormat.Default);
      __Message.Write("Keys", Keys, typeof(Parameter[]), StreamingFormat.Default);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      ServerResponse __result = (ServerResponse)__Message.Read("Result", typeof(ServerResponse), StreamingFormat.Default);
      __Message.Clear();
      return __result;
    }

    public virtual string AppendUpdate(string Catalog, string DataType, string Data) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "AppendUpdate");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("DataType", DataType);
      __Message.WriteAnsiString("Data", Data);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      string __result = __Message.ReadAnsiString("Result");
      __Message.Clear();
      return __result;
    }

    public virtual string DeleteObject(string Catalog, string DataType, string Data) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "DeleteObject");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("DataType", DataType);
      __Message.WriteAnsiString("Data", Data);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      string __result = __Message.ReadAnsiString("Result");
      __Message.Clear();
      return __result;
    }

    public virtual string GetObjects(string Catalog, string DataType, Parameter[] Keys) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), "GetObjects");
      __Message.WriteAnsiString("Catalog", Catalog);
      __Message.WriteAnsiString("DataType", DataType);
      __Message.Write("Keys", Keys, typeof(Parameter[]), StreamingFormat.Default);
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      string __result = __Message.ReadAnsiString("Result");
      __Message.Clear();
      return __result;
    }
  }

  public class CoDatabaseService {

    public static IDatabaseService Create(IMessage aMessage, IClientChannel aClientChannel) {
      return new DatabaseService_Proxy(aMessage, aClientChannel);
    }

    public static IDatabaseService Create(IRemoteService aRemoteService) {
      return new DatabaseService_Proxy(aRemoteService);
    }
  }
}
