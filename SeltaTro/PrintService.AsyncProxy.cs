/*
 * Client-side asynchronous proxy for the remote print service. Each Begin method fills a request
 * message with the library name, the active interface name, the operation name and the arguments
 * in a fixed order, finalizes it and returns the IAsyncResult from the channel's asynchronous
 * dispatch. The matching End method takes that result, reads the Result field if there is one, and
 * clears the response. Field names, types and order must match what the server expects.
 */
using System;
using RemObjects.SDK;
using PortMode = SeltaTro.Serial.UniPort.PortMode;
using DataParity = SeltaTro.Serial.UniPort.DataParity;

namespace SeltaTro
{
	public class PrintService_AsyncProxy : AsyncProxy, IPrintService_Async
	{
		public PrintService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel) : base(aMessage, aClientChannel)
		{

		}
		
		/// <summary>
		/// The override constructors pass aOverrideInterfaceName to the base class, so requests can
		/// name an interface other than PrintService.
		/// </summary>
		public PrintService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName) : base(aMessage, aClientChannel, aOverrideInterfaceName)
		{

		}
		
		public PrintService_AsyncProxy(IRemoteService aRemoteService) : base(aRemoteService)
		{

		}
		
		public PrintService_AsyncProxy(IRemoteService aRemoteService, string aOverrideInterfaceName) : base(aRemoteService, aOverrideInterfaceName)
		{

		}
		
		protected override String __GetInterfaceName()
		{
			// Default interface name; the override constructors supply another through the base
			// class.
			return "PrintService";

		}
		#region IPrintService_Async Members
		
		public virtual IAsyncResult BeginPrint(string PrinterDriver, PrinterSettings Settings, string PrintFormat, Int32 Copies, Parameter[] Values, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			// These three strings identify the remote method; changing any of them sends the
			// request to a different or unknown operation.
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "Print");

			__Message.WriteAnsiString("PrinterDriver", PrinterDriver);
			
			// PrinterSettings and the Parameter array go through the generic Write with their
			// declared types; plain strings use the ANSI writer.
			__Message.Write("Settings", Settings, typeof(PrinterSettings), StreamingFormat.Default);
			
			__Message.WriteAnsiString("PrintFormat", PrintFormat);
			
			__Message.WriteInt32("Copies", Copies);
			
			__Message.Write("Values", Values, typeof(Parameter[]), StreamingFormat.Default);
			
												
			// The message must be finalized after the last field and before dispatch; __Callback
			// and __UserData go to the channel together with the message.
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual string EndPrint(IAsyncResult __AsyncResult)
		{
			// The cast assumes the IAsyncResult came from AsyncDispatch; any other kind throws
			// InvalidCastException.
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			string __Result = __ResponseMessage.ReadAnsiString("Result");
			
			// Clear empties the response, so it runs only after Result has been read.
			__ResponseMessage.Clear();
			return __Result;

		}
		
		/// <summary>
		/// Same as BeginPrint, except that FileName replaces PrintFormat and the operation is
		/// PrintTemplate.
		/// </summary>
		public virtual IAsyncResult BeginPrintTemplate(string PrinterDriver, PrinterSettings Settings, string FileName, Int32 Copies, Parameter[] Values, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "PrintTemplate");

			__Message.WriteAnsiString("PrinterDriver", PrinterDriver);
			
			__Message.Write("Settings", Settings, typeof(PrinterSettings), StreamingFormat.Default);
			
			__Message.WriteAnsiString("FileName", FileName);
			
			__Message.WriteInt32("Copies", Copies);
			
			__Message.Write("Values", Values, typeof(Parameter[]), StreamingFormat.Default);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual string EndPrintTemplate(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			string __Result = __ResponseMessage.ReadAnsiString("Result");
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		/// <summary>
		/// No arguments: the request carries only its routing names.
		/// </summary>
		public virtual IAsyncResult BeginGetDriverNames(AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "GetDriverNames");

												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual string[] EndGetDriverNames(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			// Read needs the array type and the element format, here ANSI strings, to rebuild the
			// string array.
			string[] __Result = (string[])__ResponseMessage.Read("Result", typeof(string[]), StreamingFormat.AnsiString);
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		public virtual IAsyncResult BeginSetupPrinter(string PrinterDriver, PortMode Mode, DataParity Parity, Int32 DataBits, Int32 Port, string Host, Int32 BaudRate, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "SetupPrinter");

			__Message.WriteAnsiString("PrinterDriver", PrinterDriver);
			
			// The two enum values go through the generic Write with their enum types; the numeric
			// settings follow as 32-bit integers.
			__Message.Write("Mode", Mode, typeof(PortMode), StreamingFormat.Default);
			
			__Message.Write("Parity", Parity, typeof(DataParity), StreamingFormat.Default);
			
			__Message.WriteInt32("DataBits", DataBits);
			
			__Message.WriteInt32("Port", Port);
			
			__Message.WriteAnsiString("Host", Host);
			
			__Message.WriteInt32("BaudRate", BaudRate);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		/// <summary>
		/// The operation has no return value, yet the response is still fetched and cleared.
		/// </summary>
		public virtual void EndSetupPrinter(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			
			__ResponseMessage.Clear();
			return;

		}
		
		/// <summary>
		/// Unlike Print, this request carries no driver or copy count, only the catalog, data type,
		/// key parameters and file name.
		/// </summary>
		public virtual IAsyncResult BeginPrintBusinessObject(string Catalog, string DataType, Parameter[] Keys, string FileName, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "PrintBusinessObject");

			__Message.WriteAnsiString("Catalog", Catalog);
			
			__Message.WriteAnsiString("DataType", DataType);
			
			__Message.Write("Keys", Keys, typeof(Parameter[]), StreamingFormat.Default);
			
			__Message.WriteAnsiString("FileName", FileName);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual string EndPrintBusinessObject(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			string __Result = __ResponseMessage.ReadAnsiString("Result");
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		#endregion

	}
}
