using System;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using PortMode = SeltaTro.Serial.UniPort.PortMode;
using DataParity = SeltaTro.Serial.UniPort.DataParity;

namespace SeltaTro
{
	//
	// All services must implement an interface that derives from IROService
	//

	public interface IPrintService: IROService
		{
		/// <summary>
		/// Each method here is dispatched by a matching static Invoke_ method in
		/// PrintService_Invoker, so a signature change must be made in both places. The parameter
		/// names are also used as message field names.
		/// </summary>
		string Print(string PrinterDriver, PrinterSettings Settings, string PrintFormat,int Copies,Parameter[] Values);
		string PrintTemplate(string PrinterDriver, PrinterSettings Settings, string FileName, int Copies, Parameter[] Values);
		string[] GetDriverNames();
		void SetupPrinter(string PrinterDriver, PortMode Mode, DataParity Parity, int DataBits, int Port, string Host, int BaudRate);
		string PrintBusinessObject(string Catalog, string DataType, Parameter[] Keys, string FileName);

		} // IPrintService

	//
	// All services must be attributed with the type "Invoker",
	// and should consist of one public static method for each
	// method in the service's default interface. Each of these
	// methods deserializes parameters, calls the actual
	// method, and serializes the results.
	//

	[InvokerAttribute()]
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	public class PrintService_Invoker : Invoker
		{
		public PrintService_Invoker()
			: base()
			{
			}

		/// <summary>
		/// Parameters are read in declared order and under the same names the client writes them;
		/// reading them in another order or under other names breaks the call.
		/// </summary>
		public static void Invoke_Print(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			// The capacity of 2 matches the two deserialized objects added below. The finally
			// block disposes them even when Print throws.
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string PrinterDriver = __Message.ReadAnsiString(@"PrinterDriver");
			PrinterSettings Settings = (PrinterSettings)__Message.Read(@"Settings", typeof(PrinterSettings), StreamingFormat.Default);
			string PrintFormat = __Message.ReadAnsiString(@"PrintFormat");
			Int32 Copies = __Message.ReadInt32(@"Copies");
			Parameter[] Values = (Parameter[])__Message.Read(@"Values", typeof(Parameter[]), StreamingFormat.Default);
			__ObjectList.Add(Settings);
			__ObjectList.Add(Values);
			string __Result = ((IPrintService)(__Instance)).Print(PrinterDriver,Settings,PrintFormat,Copies,Values);
			// The response is started only after the service call returns, so an exception leaves
			// no partly written reply. The library, service and response names must match those
			// the client expects.
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"PrintService", @"PrintResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_Print

		public static void Invoke_PrintTemplate(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string PrinterDriver = __Message.ReadAnsiString(@"PrinterDriver");
			PrinterSettings Settings = (PrinterSettings)__Message.Read(@"Settings", typeof(PrinterSettings), StreamingFormat.Default);
			string FileName = __Message.ReadAnsiString(@"FileName");
			Int32 Copies = __Message.ReadInt32(@"Copies");
			Parameter[] Values = (Parameter[])__Message.Read(@"Values", typeof(Parameter[]), StreamingFormat.Default);
			__ObjectList.Add(Settings);
			__ObjectList.Add(Values);
			string __Result = ((IPrintService)(__Instance)).PrintTemplate(PrinterDriver,Settings,FileName,Copies,Values);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"PrintService", @"PrintTemplateResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_PrintTemplate

		public static void Invoke_GetDriverNames(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(1);
			try
			{
			string[] __Result = ((IPrintService)(__Instance)).GetDriverNames();
			// Here the returned array is registered for disposal, so it is disposed in the finally
			// block after it has been written.
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"PrintService", @"GetDriverNamesResponse");
			__Message.Write(@"Result", (object)__Result, typeof(string[]), StreamingFormat.AnsiString);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_GetDriverNames

		public static void Invoke_SetupPrinter(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string PrinterDriver = __Message.ReadAnsiString(@"PrinterDriver");
			PortMode Mode = (PortMode)__Message.Read(@"Mode", typeof(PortMode), StreamingFormat.Default);
			DataParity Parity = (DataParity)__Message.Read(@"Parity", typeof(DataParity), StreamingFormat.Default);
			Int32 DataBits = __Message.ReadInt32(@"DataBits");
			Int32 Port = __Message.ReadInt32(@"Port");
			string Host = __Message.ReadAnsiString(@"Host");
			Int32 BaudRate = __Message.ReadInt32(@"BaudRate");
			__ObjectList.Add(Mode);
			__ObjectList.Add(Parity);
			((IPrintService)(__Instance)).SetupPrinter(PrinterDriver,Mode,Parity,DataBits,Port,Host,BaudRate);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"PrintService", @"SetupPrinterResponse");
			__Message.FinalizeMessage();
			// SetupPrinter returns nothing, so roNoResponse is set even though a response message
			// was initialized and finalized above.
			__oResponseOptions = ResponseOptions.roNoResponse;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_SetupPrinter
		public static void Invoke_PrintBusinessObject(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			ObjectDisposer __ObjectList = new ObjectDisposer(1);
			try
			{
			string Catalog = __Message.ReadAnsiString(@"Catalog");
			string DataType = __Message.ReadAnsiString(@"DataType");
			Parameter[] Keys = (Parameter[])__Message.Read(@"Keys", typeof(Parameter[]), StreamingFormat.Default);
			string FileName = __Message.ReadAnsiString(@"FileName");
			__ObjectList.Add(Keys);
			string __Result = ((IPrintService)(__Instance)).PrintBusinessObject(Catalog,DataType,Keys,FileName);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"PrintService", @"PrintBusinessObjectResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			}
		} // PrintService_Invoker


//
// Service activators are used to tell the channel what type to create
// for each new incoming request. In a normal DataAbstract for .NET 
// server you can skip this sort of code, but it comes in handy once
// you are deploying in a NF environment since it keeps you to flexibly
// switch between different methods for activation, resulting in better
// performance and/or lower executable size on small deployment target.
//

[ActivatorAttribute()]
[System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = false)]
public class PrintService_Activator : ServiceActivator
	{
	public PrintService_Activator()
		: base()
		{
		}

	/// <summary>
	/// A new PrintService is created for each incoming request, so no instance state carries over
	/// between calls.
	/// </summary>
	public override IROService CreateInstance()
		{
		// Create your own subclass of "ServiceActivator" if you'd like to do more
		// complicated activation logic, like from an IoC container, or pooled
		// activation, etc.
		return new PrintService();
		} // CreateInstance

	} // PrintService_Activator
}
