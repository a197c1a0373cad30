/*
 * Exposes a settings store as a remote RemObjects SDK service. ISettingsService declares typed
 * read and write calls addressed by a node and key, plus ReadSettings and WriteSettings, which
 * move all settings as one string. SettingsService_Activator hands back a new SettingsService each
 * time CreateInstance is called. The matching static Invoke_ method in SettingsService_Invoker
 * reads the named arguments from the message, casts the instance to ISettingsService and calls it.
 * It then turns the same message object into the response and finalizes it. Argument names, their
 * read order and the response names must stay in step with what the client encodes.
 */
using System;
using RemObjects.SDK;
using RemObjects.SDK.Server;

namespace SeltaTro
	{
	//
	// All services must implement an interface that derives from IROService
	//

	public interface ISettingsService: IROService
		{

		/// <summary>
		/// Every typed read carries the caller's default across the wire; the invoker passes it
		/// through untouched, so any fallback for a missing key is decided by the implementing
		/// service.
		/// </summary>
		bool ReadBool(string Node, string Key, bool DefaultValue);

		System.DateTime ReadDateTime(string Node, string Key, System.DateTime DefaultValue);

		double ReadDouble(string Node, string Key, double DefaultValue);

		int ReadInt(string Node, string Key, int DefaultValue);

		/// <summary>
		/// Node, Key and the string default all travel as ANSI strings, the same format every
		/// string in this service uses.
		/// </summary>
		string ReadString(string Node, string Key, string DefaultValue);

		/// <summary>
		/// The default array and the returned array are streamed element by element as ANSI
		/// strings, through the generic Read and Write calls rather than a typed reader.
		/// </summary>
		string[] ReadStrings(string Node, string Key, string[] DefaultValues);

		/// <summary>
		/// Write calls return nothing; their invokers still build a response message but flag it
		/// roNoResponse.
		/// </summary>
		void WriteBool(string Node, string Key, bool Value);

		void WriteDateTime(string Node, string Key, System.DateTime Value);

		void WriteDouble(string Node, string Key, double Value);

		void WriteInt(string Node, string Key, int Value);

		/// <summary>
		/// Takes and returns the whole settings content as one string with no node or key; its
		/// layout is set by the implementing service, not by this transport.
		/// </summary>
		string ReadSettings();

		void WriteSettings(string Settings);

		void WriteString(string Node, string Key, string Value);

		void WriteStrings(string Node, string Key, string[] Values);

		} // ISettingsService

	//
	// All services must be attributed with the type "Invoker",
	// and should consist of one public static method for each
	// method in the service's default interface. Each of these
	// methods deserializes parameters, calls the actual
	// method, and serializes the results.
	//

	[InvokerAttribute()]
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	public class SettingsService_Invoker : Invoker
		{
		/// <summary>
		/// Holds no state; the static Invoke_ methods do all the work and receive the service
		/// instance as an argument.
		/// </summary>
		public SettingsService_Invoker()
			: base()
			{
			}

		/// <summary>
		/// Reads Node, Key and DefaultValue in that order, calls ReadBool, then reuses __Message
		/// for the reply: initialize the response, write Result, then finalize. Every method below
		/// keeps the same order.
		/// </summary>
		public static void Invoke_ReadBool(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			bool DefaultValue = __Message.ReadBoolean(@"DefaultValue");
			// The explicit cast throws InvalidCastException if the activator produced an object
			// that does not implement ISettingsService.
			bool __Result = ((ISettingsService)(__Instance)).ReadBool(Node,Key,DefaultValue);
			// The library name, service name and method-specific response name label the reply and
			// must match what the client expects.
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"ReadBoolResponse");
			__Message.WriteBoolean(@"Result", __Result);
			__Message.FinalizeMessage();
			// roDefault lets the reply carrying Result go back to the caller; every read method
			// uses it.
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_ReadBool

		public static void Invoke_ReadDateTime(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			System.DateTime DefaultValue = __Message.ReadDateTime(@"DefaultValue");
			// The DateTime default and result both go through the message's own DateTime encoding.
			System.DateTime __Result = ((ISettingsService)(__Instance)).ReadDateTime(Node,Key,DefaultValue);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"ReadDateTimeResponse");
			__Message.WriteDateTime(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_ReadDateTime

		public static void Invoke_ReadDouble(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			double DefaultValue = __Message.ReadDouble(@"DefaultValue");
			double __Result = ((ISettingsService)(__Instance)).ReadDouble(Node,Key,DefaultValue);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"ReadDoubleResponse");
			__Message.WriteDouble(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_ReadDouble

		public static void Invoke_ReadInt(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			Int32 DefaultValue = __Message.ReadInt32(@"DefaultValue");
			Int32 __Result = ((ISettingsService)(__Instance)).ReadInt(Node,Key,DefaultValue);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"ReadIntResponse");
			__Message.WriteInt32(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_ReadInt

		public static void Invoke_ReadString(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			string DefaultValue = __Message.ReadAnsiString(@"DefaultValue");
			string __Result = ((ISettingsService)(__Instance)).ReadString(Node,Key,DefaultValue);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"ReadStringResponse");
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_ReadString

		public static void Invoke_ReadStrings(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			// The capacity of 2 matches the two objects registered below: the incoming
			// DefaultValues array and the returned __Result array.
			ObjectDisposer __ObjectList = new ObjectDisposer(2);
			try
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			// Read returns object, so the cast to string[] is required; StreamingFormat.AnsiString
			// gives each element the same encoding as the scalar strings.
			string[] DefaultValues = (string[])__Message.Read(@"DefaultValues", typeof(string[]), StreamingFormat.AnsiString);
			__ObjectList.Add(DefaultValues);
			string[] __Result = ((ISettingsService)(__Instance)).ReadStrings(Node,Key,DefaultValues);
			// __Result is registered only after the call returns, so if ReadStrings throws, only
			// DefaultValues is in the list when the finally block runs.
			__ObjectList.Add(__Result);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"ReadStringsResponse");
			__Message.Write(@"Result", (object)__Result, typeof(string[]), StreamingFormat.AnsiString);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			}
			finally
			{
			// Runs whether reading, the service call or writing the reply throws, so whatever was
			// registered is always passed to the disposer.
			__ObjectList.Dispose();
			}
			} // Invoke_ReadStrings

		public static void Invoke_WriteBool(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			bool Value = __Message.ReadBoolean(@"Value");
			((ISettingsService)(__Instance)).WriteBool(Node,Key,Value);
			// A response message is still initialized and finalized, with no fields written,
			// before the call is flagged roNoResponse.
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"WriteBoolResponse");
			__Message.FinalizeMessage();
			// roNoResponse is set by every Write method and by WriteSettings, marking the call as
			// one that sends nothing back; read calls use roDefault instead.
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_WriteBool

		public static void Invoke_WriteDateTime(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			System.DateTime Value = __Message.ReadDateTime(@"Value");
			((ISettingsService)(__Instance)).WriteDateTime(Node,Key,Value);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"WriteDateTimeResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_WriteDateTime

		public static void Invoke_WriteDouble(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			double Value = __Message.ReadDouble(@"Value");
			((ISettingsService)(__Instance)).WriteDouble(Node,Key,Value);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"WriteDoubleResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_WriteDouble

		public static void Invoke_WriteInt(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			// Int32 is read with ReadInt32, matching the int parameter of
			// ISettingsService.WriteInt exactly.
			Int32 Value = __Message.ReadInt32(@"Value");
			((ISettingsService)(__Instance)).WriteInt(Node,Key,Value);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"WriteIntResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_WriteInt

		/// <summary>
		/// Takes no arguments, so nothing is read from the message; the service runs first and the
		/// message is then turned into the response.
		/// </summary>
		public static void Invoke_ReadSettings(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string __Result = ((ISettingsService)(__Instance)).ReadSettings();
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"ReadSettingsResponse");
			// The whole settings block returns as a single ANSI string named Result.
			__Message.WriteAnsiString(@"Result", __Result);
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roDefault;
			} // Invoke_ReadSettings

		public static void Invoke_WriteSettings(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			// The whole settings block arrives as a single ANSI string named Settings, the same
			// shape ReadSettings returns.
			string Settings = __Message.ReadAnsiString(@"Settings");
			((ISettingsService)(__Instance)).WriteSettings(Settings);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"WriteSettingsResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_WriteSettings

		public static void Invoke_WriteString(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			string Value = __Message.ReadAnsiString(@"Value");
			((ISettingsService)(__Instance)).WriteString(Node,Key,Value);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"WriteStringResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			} // Invoke_WriteString

		public static void Invoke_WriteStrings(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
			{
			// The capacity of 1 reflects that only the incoming Values array is registered,
			// because WriteStrings returns nothing.
			ObjectDisposer __ObjectList = new ObjectDisposer(1);
			try
			{
			string Node = __Message.ReadAnsiString(@"Node");
			string Key = __Message.ReadAnsiString(@"Key");
			string[] Values = (string[])__Message.Read(@"Values", typeof(string[]), StreamingFormat.AnsiString);
			// Registered before the call, so the finally block still passes it to the disposer if
			// WriteStrings throws.
			__ObjectList.Add(Values);
			((ISettingsService)(__Instance)).WriteStrings(Node,Key,Values);
			__Message.InitializeResponseMessage(__ServerChannelInfo, @"CommonLibrary", @"SettingsService", @"WriteStringsResponse");
			__Message.FinalizeMessage();
			__oResponseOptions = ResponseOptions.roNoResponse;
			}
			finally
			{
			__ObjectList.Dispose();
			}
			} // Invoke_WriteStrings
		} // SettingsService_Invoker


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
	public class SettingsService_Activator : ServiceActivator
		{
		/// <summary>
		/// Holds no state; all the work happens in CreateInstance.
		/// </summary>
		public SettingsService_Activator()
			: base()
			{
			}

		/// <summary>
		/// Returns a new SettingsService on every call, so calls that go through this activator
		/// share no service state.
		/// </summary>
		public override IROService CreateInstance()
			{
			// Create your own subclass of "ServiceActivator" if you'd like to do more
			// complicated activation logic, like from an IoC container, or pooled
			// activation, etc.
			return new SettingsService();
			} // CreateInstance

		} // SettingsService_Activator

	} // namespace
