/*
 * Client-side asynchronous proxy for the remote SolleNiaService over the RemObjects SDK. Each
 * Begin method takes a message from __GetMessage and initializes it as a request to
 * "SolleNiaLibrary" for the active interface and one operation. It then writes the arguments by
 * name, finalizes the message, and passes it with the callback and user data to the channel's
 * AsyncDispatch. The matching End method casts the IAsyncResult to IClientAsyncResult, reads the
 * response's "Result" field, clears the message and returns the value.
 */
using System;
using RemObjects.SDK;

namespace SeltaTro.SolleNia {
  public class SolleNiaService_AsyncProxy : RemObjects.SDK.AsyncProxy, ISolleNiaService_Async {
    /// <summary>
    /// The proxy can be built from a message and client channel, or from an IRemoteService. All
    /// four overloads only forward their arguments to the AsyncProxy base.
    /// </summary>
    public SolleNiaService_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) : 
        base(aMessage, aClientChannel) {
    }
    
    /// <summary>
    /// The aOverrideInterfaceName overloads hand a replacement interface name to the base. Requests
    /// name their interface through __GetActiveInterfaceName, not by calling __GetInterfaceName
    /// directly.
    /// </summary>
    public SolleNiaService_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) : 
        base(aMessage, aClientChannel, aOverrideInterfaceName) {
    }
    
    public SolleNiaService_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService) : 
        base(aRemoteService) {
    }
    
    public SolleNiaService_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService, string aOverrideInterfaceName) : 
        base(aRemoteService, aOverrideInterfaceName) {
    }
    
    /// <summary>
    /// Default remote interface name reported to the base class.
    /// </summary>
    protected override string __GetInterfaceName() {
      return "SolleNiaService";
    }
    
    /// <summary>
    /// Sends one CustomerStruct under the name "Customer" with the default streaming format.
    /// Requests carry the parameter names written here, so they stay in step with the service
    /// definition.
    /// </summary>
    public virtual System.IAsyncResult BeginAddCustomer(CustomerStruct Customer, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "AddCustomer");
      __Message.Write("Customer", Customer, typeof(CustomerStruct), RemObjects.SDK.StreamingFormat.Default);
      __Message.FinalizeMessage();
      // Hands the finalized message to AsyncDispatch. The IAsyncResult it returns is what the
      // caller later passes to EndAddCustomer.
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual string EndAddCustomer(System.IAsyncResult __AsyncResult) {
      // The cast throws InvalidCastException if the argument is not an IClientAsyncResult. Pass
      // back exactly what BeginAddCustomer returned.
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // The read comes before Clear, so the value is taken out before the response message is
      // cleared.
      string Result = ((string)(__Message_Responce.ReadAnsiString("Result")));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Same request shape as BeginAddCustomer, with a HaulerStruct under "Hauler". EndAddHauler
    /// likewise reads an ANSI string "Result".
    /// </summary>
    public virtual System.IAsyncResult BeginAddHauler(HaulerStruct Hauler, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "AddHauler");
      __Message.Write("Hauler", Hauler, typeof(HaulerStruct), RemObjects.SDK.StreamingFormat.Default);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual string EndAddHauler(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      string Result = ((string)(__Message_Responce.ReadAnsiString("Result")));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Eight arguments are written in parameter order. Strings go as ANSI strings, the weight as a
    /// double and the time as a DateTime, while the three structs use the default streaming format.
    /// </summary>
    public virtual System.IAsyncResult BeginAddInbound(string TruckNumber, CustomerStruct Customer, HaulerStruct Hauler, ProductStruct Product, double WeightIn, System.DateTime TimeIn, string Trailer, string PurchaseOrder, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "AddInbound");
      __Message.WriteAnsiString("TruckNumber", TruckNumber);
      __Message.Write("Customer", Customer, typeof(CustomerStruct), RemObjects.SDK.StreamingFormat.Default);
      __Message.Write("Hauler", Hauler, typeof(HaulerStruct), RemObjects.SDK.StreamingFormat.Default);
      __Message.Write("Product", Product, typeof(ProductStruct), RemObjects.SDK.StreamingFormat.Default);
      __Message.WriteDouble("WeightIn", WeightIn);
      __Message.WriteDateTime("TimeIn", TimeIn);
      __Message.WriteAnsiString("Trailer", Trailer);
      __Message.WriteAnsiString("PurchaseOrder", PurchaseOrder);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Unlike the customer and hauler add calls, this one reads a whole InboundStruct as the result
    /// rather than a string.
    /// </summary>
    public virtual InboundStruct EndAddInbound(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      InboundStruct Result = ((InboundStruct)(__Message_Responce.Read("Result", typeof(InboundStruct), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Gross, Tare, Net and Tons are each sent exactly as given, and nothing here derives one from
    /// another. For example, a caller with Gross 30000 and Tare 12000 must also supply Net 18000
    /// and Tons itself.
    /// </summary>
    public virtual System.IAsyncResult BeginAddTicket(HaulerStruct Hauler, string Inbound, double Gross, double Tare, double Net, double Tons, CustomerStruct Customer, ProductStruct Product, string TruckNumber, double WeightIn, System.DateTime TimeIn, System.DateTime TimeOut, string Driver, string Trailer, string PurchaseOrder, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "AddTicket");
      __Message.Write("Hauler", Hauler, typeof(HaulerStruct), RemObjects.SDK.StreamingFormat.Default);
      __Message.WriteAnsiString("Inbound", Inbound);
      __Message.WriteDouble("Gross", Gross);
      __Message.WriteDouble("Tare", Tare);
      __Message.WriteDouble("Net", Net);
      __Message.WriteDouble("Tons", Tons);
      __Message.Write("Customer", Customer, typeof(CustomerStruct), RemObjects.SDK.StreamingFormat.Default);
      __Message.Write("Product", Product, typeof(ProductStruct), RemObjects.SDK.StreamingFormat.Default);
      __Message.WriteAnsiString("TruckNumber", TruckNumber);
      __Message.WriteDouble("WeightIn", WeightIn);
      __Message.WriteDateTime("TimeIn", TimeIn);
      // No check here that TimeOut is after TimeIn; both go out as passed.
      __Message.WriteDateTime("TimeOut", TimeOut);
      __Message.WriteAnsiString("Driver", Driver);
      __Message.WriteAnsiString("Trailer", Trailer);
      __Message.WriteAnsiString("PurchaseOrder", PurchaseOrder);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Reads the response's "Result" field as a TicketStruct, using the same streaming format as
    /// the request structs.
    /// </summary>
    public virtual TicketStruct EndAddTicket(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TicketStruct Result = ((TicketStruct)(__Message_Responce.Read("Result", typeof(TicketStruct), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Sends only the sequence name as an ANSI string.
    /// </summary>
    public virtual System.IAsyncResult BeginGetNextId(string SequenceName, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetNextId");
      __Message.WriteAnsiString("SequenceName", SequenceName);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual int EndGetNextId(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // Read with ReadInt32, so returned ids are limited to the Int32 range.
      int Result = ((int)(__Message_Responce.ReadInt32("Result")));
      __Message_Responce.Clear();
      return Result;
    }

    /// <summary>
    /// Request with no arguments: the message is finalized right after InitializeRequestMessage.
    /// </summary>
    public virtual System.IAsyncResult BeginGenerateOid(System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GenerateOid");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual System.Guid EndGenerateOid(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // Read with ReadGuid. The Oid parameters of DeleteInbound and GetCustomerById are ANSI
      // strings, so a caller converts a Guid to text before passing it there.
      System.Guid Result = ((System.Guid)(__Message_Responce.ReadGuid("Result")));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// The Oid goes out as an ANSI string, and the call returns nothing.
    /// </summary>
    public virtual System.IAsyncResult BeginDeleteInbound(string Oid, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "DeleteInbound");
      __Message.WriteAnsiString("Oid", Oid);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Returns nothing, but it still takes the response and clears it. Nothing else in this class
    /// clears that response.
    /// </summary>
    public virtual void EndDeleteInbound(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      __Message_Responce.Clear();
    }
    
    /// <summary>
    /// Sends one Oid string. EndGetCustomerById reads a single CustomerStruct, not an array.
    /// </summary>
    public virtual System.IAsyncResult BeginGetCustomerById(string Oid, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetCustomerById");
      __Message.WriteAnsiString("Oid", Oid);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual CustomerStruct EndGetCustomerById(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      CustomerStruct Result = ((CustomerStruct)(__Message_Responce.Read("Result", typeof(CustomerStruct), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Parameterless list request; the matching End reads an array type as "Result".
    /// </summary>
    public virtual System.IAsyncResult BeginGetCustomers(System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetCustomers");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual CustomerStruct[] EndGetCustomers(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // The cast target matches the type handed to Read, so changing one means changing both.
      CustomerStruct[] Result = ((CustomerStruct[])(__Message_Responce.Read("Result", typeof(CustomerStruct[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    public virtual System.IAsyncResult BeginGetHaulers(System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetHaulers");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual HaulerStruct[] EndGetHaulers(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // Same pattern as EndGetCustomers, with HaulerStruct[] in both places.
      HaulerStruct[] Result = ((HaulerStruct[])(__Message_Responce.Read("Result", typeof(HaulerStruct[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    public virtual System.IAsyncResult BeginGetProducts(System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetProducts");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual ProductStruct[] EndGetProducts(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // Same pattern again, with ProductStruct[] in both places.
      ProductStruct[] Result = ((ProductStruct[])(__Message_Responce.Read("Result", typeof(ProductStruct[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Index is sent as an Int32, and EndGetWeight reads the answer as a double.
    /// </summary>
    public virtual System.IAsyncResult BeginGetWeight(int Index, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetWeight");
      __Message.WriteInt32("Index", Index);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual double EndGetWeight(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      double Result = ((double)(__Message_Responce.ReadDouble("Result")));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Unlike GetWeight, the answer here is read with ReadInt32, so this weight carries no
    /// fraction.
    /// </summary>
    public virtual System.IAsyncResult BeginGetWeightById(int ScaleId, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetWeightById");
      __Message.WriteInt32("ScaleId", ScaleId);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual int EndGetWeightById(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      int Result = ((int)(__Message_Responce.ReadInt32("Result")));
      __Message_Responce.Clear();
      return Result;
    }

    /// <summary>
    /// Takes no filter; EndGetInbound reads an InboundStruct array.
    /// </summary>
    public virtual System.IAsyncResult BeginGetInbound(System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetInbound");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual InboundStruct[] EndGetInbound(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      InboundStruct[] Result = ((InboundStruct[])(__Message_Responce.Read("Result", typeof(InboundStruct[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Both dates are sent as DateTime values. This proxy does not check that FromDate comes before
    /// ToDate.
    /// </summary>
    public virtual System.IAsyncResult BeginGetTickets(System.DateTime FromDate, System.DateTime ToDate, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetTickets");
      __Message.WriteDateTime("FromDate", FromDate);
      __Message.WriteDateTime("ToDate", ToDate);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual TicketStruct[] EndGetTickets(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TicketStruct[] Result = ((TicketStruct[])(__Message_Responce.Read("Result", typeof(TicketStruct[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// Parameterless like GetCustomers; the result is a DriverStruct array.
    /// </summary>
    public virtual System.IAsyncResult BeginGetDrivers(System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetDrivers");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual DriverStruct[] EndGetDrivers(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      DriverStruct[] Result = ((DriverStruct[])(__Message_Responce.Read("Result", typeof(DriverStruct[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message_Responce.Clear();
      return Result;
    }
    
    /// <summary>
    /// PrintTicket, SendTicket and CaptureImages each send one ticket string. Only CaptureImages
    /// reads a value back.
    /// </summary>
    public virtual System.IAsyncResult BeginPrintTicket(string Ticket, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "PrintTicket");
      __Message.WriteAnsiString("Ticket", Ticket);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// No result to read; it only clears the response.
    /// </summary>
    public virtual void EndPrintTicket(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      __Message_Responce.Clear();
    }

    /// <summary>
    /// The signature goes as a RemObjects Binary through the generic Write with the default format,
    /// after the ticket string.
    /// </summary>
    public virtual System.IAsyncResult BeginSaveSignature(string Ticket, RemObjects.SDK.Types.Binary Signature, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "SaveSignature");
      __Message.WriteAnsiString("Ticket", Ticket);
      __Message.Write("Signature", Signature, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Like EndPrintTicket, it only clears the response.
    /// </summary>
    public virtual void EndSaveSignature(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      __Message_Responce.Clear();
    }
    
    public virtual System.IAsyncResult BeginSendTicket(string Ticket, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "SendTicket");
      __Message.WriteAnsiString("Ticket", Ticket);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Void End again; calling it is still the only place this response gets cleared.
    /// </summary>
    public virtual void EndSendTicket(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      __Message_Responce.Clear();
    }

    public virtual System.IAsyncResult BeginCaptureImages(string Ticket, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = __GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "CaptureImages");
      __Message.WriteAnsiString("Ticket", Ticket);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual bool EndCaptureImages(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message_Responce = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // The single result is read with ReadBoolean.
      bool Result = ((bool)(__Message_Responce.ReadBoolean("Result")));
      __Message_Responce.Clear();
      return Result;
    }
  }
}
