using System;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;

namespace SeltaTro
	{
	//
	// Reads each call's parameters under the names DatabaseService_Proxy writes them, calls
	// SeltaTro.Data.DatabaseService and writes its result as "Result".
	//

	[InvokerAttribute()]
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	public class DatabaseService_Invoker : Invoker
		{
		public DatabaseService_Invoker()
			: base()
			{
			}

		public static void Invoke_AppendRecord(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string TableName = __Message.ReadAnsiString(@"TableName");
			Parameter[] Values = (Parameter[])__Message.Read(@"Values", typeof(Parameter[]), StreamingFormat.Default);
			__ObjectList.Add(Values);
			ServerResponse __Result = ((IDatabaseService)(__Instance)).AppendRecord(Catalog,TableName,Values);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"AppendRecordResponse");
			__Message.Write(@"Result", __Result, typeof(ServerResponse), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_AppendRecord

		public static void Invoke_ApplyUpdates(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			Binary Table = (Binary)__Message.Read(@"Table", typeof(Binary), StreamingFormat.Default);
			__ObjectList.Add(Table);
			ServerResponse __Result = ((IDatabaseService)(__Instance)).ApplyUpdates(Catalog,Table);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"ApplyUpdatesResponse");
			__Message.Write(@"Result", __Result, typeof(ServerResponse), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_ApplyUpdates

		public static void Invoke_DeleteRecords(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string TableName = __Message.ReadAnsiString(@"TableName");
			Parameter[] Params = (Parameter[])__Message.Read(@"Params", typeof(Parameter[]), StreamingFormat.Default);
			__ObjectList.Add(Params);
			ServerResponse __Result = ((IDatabaseService)(__Instance)).DeleteRecords(Catalog,TableName,Params);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"DeleteRecordsResponse");
			__Message.Write(@"Result", __Result, typeof(ServerResponse), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_DeleteRecords

		public static void Invoke_ExecQuery(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string sql = __Message.ReadAnsiString(@"sql");
			string __Result = ((IDatabaseService)(__Instance)).ExecQuery(Catalog,sql);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"ExecQueryResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_ExecQuery

		public static void Invoke_ExecSQL(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string sql = __Message.ReadAnsiString(@"sql");
			Parameter[] Params = (Parameter[])__Message.Read(@"Params", typeof(Parameter[]), StreamingFormat.Default);
			__ObjectList.Add(Params);
			ServerResponse __Result = ((IDatabaseService)(__Instance)).ExecSQL(Catalog,sql,Params);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"ExecSQLResponse");
			__Message.Write(@"Result", __Result, typeof(ServerResponse), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_ExecSQL

		public static void Invoke_GetData(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string sql = __Message.ReadAnsiString(@"sql");
			string __Result = ((IDatabaseService)(__Instance)).GetData(Catalog,sql);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"GetDataResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_GetData

		public static void Invoke_GetRecords(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string sql = __Message.ReadAnsiString(@"sql");
			Parameter[] Params = (Parameter[])__Message.Read(@"Params", typeof(Parameter[]), StreamingFormat.Default);
			__ObjectList.Add(Params);
			ServerResponse __Result = ((IDatabaseService)(__Instance)).GetRecords(Catalog,sql,Params);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"GetRecordsResponse");
			__Message.Write(@"Result", __Result, typeof(ServerResponse), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_GetRecords

		public static void Invoke_GetSchema(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(1);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			ServerResponse __Result = ((IDatabaseService)(__Instance)).GetSchema(Catalog);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"GetSchemaResponse");
			__Message.Write(@"Result", __Result, typeof(ServerResponse), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_GetSchema

		public static void Invoke_GetTableNames(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string __Result = ((IDatabaseService)(__Instance)).GetTableNames(Catalog);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"GetTableNamesResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_GetTableNames

		public static void Invoke_GetTableSchema(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string TableName = __Message.ReadAnsiString(@"TableName");
			string __Result = ((IDatabaseService)(__Instance)).GetTableSchema(Catalog,TableName);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"GetTableSchemaResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_GetTableSchema

		public static void Invoke_Ping(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			bool __Result = ((IDatabaseService)(__Instance)).Ping();
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"PingResponse");
			__Message.WriteBoolean(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_Ping

		public static void Invoke_UpdateRecords(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(3);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string TableName = __Message.ReadAnsiString(@"TableName");
			Parameter[] Values = (Parameter[])__Message.Read(@"Values", typeof(Parameter[]), StreamingFormat.Default);
			Parameter[] Keys = (Parameter[])__Message.Read(@"Keys", typeof(Parameter[]), StreamingFormat.Default);
			__ObjectList.Add(Values);
			__ObjectList.Add(Keys);
			ServerResponse __Result = ((IDatabaseService)(__Instance)).UpdateRecords(Catalog,TableName,Values,Keys);
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"UpdateRecordsResponse");
			__Message.Write(@"Result", __Result, typeof(ServerResponse), StreamingFormat.Default);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_UpdateRecords

		public static void Invoke_AppendUpdate(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string DataType = __Message.ReadAnsiString(@"DataType");
			string Data = __Message.ReadAnsiString(@"Data");
			string __Result = ((IDatabaseService)(__Instance)).AppendUpdate(Catalog,DataType,Data);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"AppendUpdateResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_AppendUpdate

		public static void Invoke_DeleteObject(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string DataType = __Message.ReadAnsiString(@"DataType");
			string Data = __Message.ReadAnsiString(@"Data");
			string __Result = ((IDatabaseService)(__Instance)).DeleteObject(Catalog,DataType,Data);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"DeleteObjectResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_DeleteObject

		public static void Invoke_GetObjects(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(1);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string DataType = __Message.ReadAnsiString(@"DataType");
			Parameter[] Keys = (Parameter[])__Message.Read(@"Keys", typeof(Parameter[]), StreamingFormat.Default);
			__ObjectList.Add(Keys);
			string __Result = ((IDatabaseService)(__Instance)).GetObjects(Catalog,DataType,Keys);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"DatabaseService", @"GetObjectsResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_GetObjects
		} // DatabaseService_Invoker

	[ActivatorAttribute()]
	[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
	public class DatabaseService_Activator : ServiceActivator
		{
		public DatabaseService_Activator()
			: base()
			{
			}

		/// <summary>
		/// A new DatabaseService for each request; it opens the catalog each call names.
		/// </summary>
		public override IROService CreateInstance()
			{
			return new SeltaTro.Data.DatabaseService();
			} // CreateInstance

		} // DatabaseService_Activator

	} // namespace
