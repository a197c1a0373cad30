/*
 * Client-side asynchronous proxy for the remote settings service, which reads and writes typed
 * values addressed by a Node and a Key, and also the whole settings as one string. Each Begin
 * method writes the routing names and then the arguments into a request message, finalizes it and
 * dispatches it through the client channel, returning an IAsyncResult. The matching End method
 * must be given that result; it reads the typed Result field if the operation has one, then clears
 * the response. Request fields are named Node, Key and then DefaultValue or Value, and these
 * names, types and order must match the server.
 */
using System;
using RemObjects.SDK;

namespace SeltaTro
{
	public class SettingsService_AsyncProxy : AsyncProxy, ISettingsService_Async
	{
		public SettingsService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel) : base(aMessage, aClientChannel)
		{

		}
		
		/// <summary>
		/// aOverrideInterfaceName is passed to the base class, so requests can name an interface
		/// other than SettingsService.
		/// </summary>
		public SettingsService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName) : base(aMessage, aClientChannel, aOverrideInterfaceName)
		{

		}
		
		public SettingsService_AsyncProxy(IRemoteService aRemoteService) : base(aRemoteService)
		{

		}
		
		public SettingsService_AsyncProxy(IRemoteService aRemoteService, string aOverrideInterfaceName) : base(aRemoteService, aOverrideInterfaceName)
		{

		}
		
		protected override String __GetInterfaceName()
		{
			// Default interface name; the override constructors supply another.
			return "SettingsService";

		}
		#region ISettingsService_Async Members
		
		public virtual IAsyncResult BeginReadBool(string Node, string Key, bool DefaultValue, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			// The library, interface and operation names together pick the remote method; only the
			// operation name differs between the methods here.
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "ReadBool");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			// DefaultValue is only sent; nothing in this proxy substitutes it, so EndReadBool
			// returns whatever the response holds.
			__Message.WriteBoolean("DefaultValue", DefaultValue);
			
												
			// Finalizing must follow the last field; dispatch then hands back an IAsyncResult, and
			// __Callback and __UserData go to the channel together with the message.
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual bool EndReadBool(IAsyncResult __AsyncResult)
		{
			// The IAsyncResult must come from AsyncDispatch, or the cast throws
			// InvalidCastException.
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			// The type read must match the type the server wrote for Result, here a Boolean.
			bool __Result = __ResponseMessage.ReadBoolean("Result");
			
			// Clearing comes after reading, since it empties the response.
			__ResponseMessage.Clear();
			return __Result;

		}
		
		/// <summary>
		/// Same three fields as BeginReadBool, with the default written as a DateTime.
		/// </summary>
		public virtual IAsyncResult BeginReadDateTime(string Node, string Key, DateTime DefaultValue, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "ReadDateTime");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			// DateTime values use the dedicated DateTime writer rather than a string, so this
			// proxy does no text formatting of the date.
			__Message.WriteDateTime("DefaultValue", DefaultValue);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual DateTime EndReadDateTime(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			// Read with ReadDateTime, the counterpart of the writer used in the request.
			DateTime __Result = __ResponseMessage.ReadDateTime("Result");
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		public virtual IAsyncResult BeginReadDouble(string Node, string Key, Double DefaultValue, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "ReadDouble");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			// The default goes out through the Double writer; BeginReadInt below sends the same
			// three fields but uses the Int32 writer and a different operation name.
			__Message.WriteDouble("DefaultValue", DefaultValue);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual Double EndReadDouble(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			Double __Result = __ResponseMessage.ReadDouble("Result");
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		public virtual IAsyncResult BeginReadInt(string Node, string Key, Int32 DefaultValue, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "ReadInt");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			__Message.WriteInt32("DefaultValue", DefaultValue);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual Int32 EndReadInt(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			// ReadInt32 must match the Int32 the server writes for Result.
			Int32 __Result = __ResponseMessage.ReadInt32("Result");
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		public virtual IAsyncResult BeginReadString(string Node, string Key, string DefaultValue, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "ReadString");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			// The string default is written with the ANSI writer, like Node and Key.
			__Message.WriteAnsiString("DefaultValue", DefaultValue);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual string EndReadString(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			string __Result = __ResponseMessage.ReadAnsiString("Result");
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		public virtual IAsyncResult BeginReadStrings(string Node, string Key, string[] DefaultValues, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "ReadStrings");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			// Arrays use the generic Write with the string array type and the ANSI element format;
			// the element format must agree on both sides.
			__Message.Write("DefaultValues", DefaultValues, typeof(string[]), StreamingFormat.AnsiString);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual string[] EndReadStrings(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			// The result array is rebuilt with the same type and element format and then cast back
			// to a string array.
			string[] __Result = (string[])__ResponseMessage.Read("Result", typeof(string[]), StreamingFormat.AnsiString);
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		/// <summary>
		/// The write operations mirror the readers and send Value in place of DefaultValue.
		/// </summary>
		public virtual IAsyncResult BeginWriteBool(string Node, string Key, bool Value, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "WriteBool");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			__Message.WriteBoolean("Value", Value);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		/// <summary>
		/// Write operations return nothing, so End reads no field but still takes the response from
		/// the result and clears it.
		/// </summary>
		public virtual void EndWriteBool(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			
			__ResponseMessage.Clear();
			return;

		}
		
		public virtual IAsyncResult BeginWriteDateTime(string Node, string Key, DateTime Value, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "WriteDateTime");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			// Sent through the DateTime writer, the same writer BeginReadDateTime uses for its
			// default.
			__Message.WriteDateTime("Value", Value);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual void EndWriteDateTime(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			
			__ResponseMessage.Clear();
			return;

		}
		
		/// <summary>
		/// Same fields as BeginWriteInt below, except that Value goes through the Double writer and
		/// the operation is WriteDouble.
		/// </summary>
		public virtual IAsyncResult BeginWriteDouble(string Node, string Key, Double Value, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "WriteDouble");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			__Message.WriteDouble("Value", Value);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual void EndWriteDouble(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			
			__ResponseMessage.Clear();
			return;

		}
		
		public virtual IAsyncResult BeginWriteInt(string Node, string Key, Int32 Value, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "WriteInt");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			__Message.WriteInt32("Value", Value);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual void EndWriteInt(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			
			__ResponseMessage.Clear();
			return;

		}
		
		/// <summary>
		/// ReadSettings takes no Node or Key; the request carries only its routing names.
		/// </summary>
		public virtual IAsyncResult BeginReadSettings(AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "ReadSettings");

												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual string EndReadSettings(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			// The whole settings come back as one ANSI string, and this proxy does not parse it.
			string __Result = __ResponseMessage.ReadAnsiString("Result");
			
			__ResponseMessage.Clear();
			return __Result;

		}
		
		/// <summary>
		/// Sends the whole settings as one ANSI string in a single field, the same shape
		/// ReadSettings returns.
		/// </summary>
		public virtual IAsyncResult BeginWriteSettings(string Settings, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "WriteSettings");

			__Message.WriteAnsiString("Settings", Settings);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		/// <summary>
		/// No result is read; the response is only cleared.
		/// </summary>
		public virtual void EndWriteSettings(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			
			__ResponseMessage.Clear();
			return;

		}
		
		/// <summary>
		/// Like BeginReadString, but the third field is named Value and the operation is
		/// WriteString.
		/// </summary>
		public virtual IAsyncResult BeginWriteString(string Node, string Key, string Value, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "WriteString");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			__Message.WriteAnsiString("Value", Value);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		public virtual void EndWriteString(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			
			__ResponseMessage.Clear();
			return;

		}
		
		public virtual IAsyncResult BeginWriteStrings(string Node, string Key, string[] Values, AsyncCallback __Callback, object __UserData)
		{
			IMessage __Message = __GetMessage();
			__Message.InitializeRequestMessage(__ClientChannel, "CommonLibrary", __GetActiveInterfaceName(), "WriteStrings");

			__Message.WriteAnsiString("Node", Node);
			
			__Message.WriteAnsiString("Key", Key);
			
			// Uses the same array type and ANSI element format as the arrays in ReadStrings.
			__Message.Write("Values", Values, typeof(string[]), StreamingFormat.AnsiString);
			
												
			__Message.FinalizeMessage();											
			return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
		}

		/// <summary>
		/// Same as the other void End methods: nothing is read and the response is cleared.
		/// </summary>
		public virtual void EndWriteStrings(IAsyncResult __AsyncResult)
		{
			IMessage __ResponseMessage = ((IClientAsyncResult)__AsyncResult).Message; 
			
			__ResponseMessage.Clear();
			return;

		}
		
		#endregion

	}
}
