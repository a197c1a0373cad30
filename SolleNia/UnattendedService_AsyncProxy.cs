/*
 * Client-side asynchronous proxy for a remote interface named UnattendedService, built on the
 * RemObjects SDK AsyncProxy base. Each remote operation has a Begin method and an End method.
 * Begin takes a message from the base proxy, sets it up as a request to a named method in the
 * UnattendedLibrary library, writes the arguments by name, finalizes it and passes it to the
 * client channel's AsyncDispatch. End gets the message from the IClientAsyncResult that Begin
 * returned, reads the named Result value when the operation has one, and then clears the message.
 * A caller must therefore give each End method the IAsyncResult from its own Begin call.
 */
namespace SolleNia
{

    /// <summary>
    /// The class declares no fields, so all channel and message state lives in the AsyncProxy base.
    /// The methods are virtual, so a subclass can override single remote calls.
    /// </summary>
    public class UnattendedService_AsyncProxy : RemObjects.SDK.AsyncProxy, IUnattendedService_Async
    {
        public UnattendedService_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) :
            base(aMessage, aClientChannel)
        {
        }
        /// <summary>
        /// The override name goes to the base proxy. Requests below use __GetActiveInterfaceName
        /// rather than the fixed name from __GetInterfaceName.
        /// </summary>
        public UnattendedService_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) :
            base(aMessage, aClientChannel, aOverrideInterfaceName)
        {
        }
        /// <summary>
        /// Builds the proxy from an existing remote service object instead of a separate message
        /// and channel pair.
        /// </summary>
        public UnattendedService_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService) :
            base(aRemoteService)
        {
        }
        public UnattendedService_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService, string aOverrideInterfaceName) :
            base(aRemoteService, aOverrideInterfaceName)
        {
        }
        /// <summary>
        /// This fixed name is what the base proxy is told. Each request asks
        /// __GetActiveInterfaceName for the name it actually sends.
        /// </summary>
        protected override string __GetInterfaceName()
        {
            return "UnattendedService";
        }
        public virtual System.IAsyncResult BeginAddItem(string Caption, string Entry, RemObjects.SDK.Types.Binary Icon, System.AsyncCallback __Callback, object __UserData)
        {
            // The base proxy supplies the message. The End method later reads the response through
            // the Message property of the async result returned below.
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            // The library name, interface name and method name together select the remote
            // operation. The method string has to match the server's operation name exactly,
            // because nothing here checks it.
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "AddItem");
            // Text arguments go out through WriteAnsiString, so the server must read Caption and
            // Entry as AnsiString values.
            __message.WriteAnsiString("Caption", Caption);
            __message.WriteAnsiString("Entry", Entry);
            // Icon is written as a Binary value in the default streaming format, and its type is
            // passed explicitly along with the value.
            __message.Write("Icon", Icon, typeof(RemObjects.SDK.Types.Binary), (RemObjects.SDK.StreamingFormat.Default));
            // Finalizing comes after the last argument is written and before the message is handed
            // to the channel.
            __message.FinalizeMessage();
            // Returns at once with the channel's IAsyncResult. __Callback is the completion
            // callback, and __UserData travels with the result as caller state.
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndAddItem(System.IAsyncResult __AsyncResult)
        {
            // The cast throws InvalidCastException if the result did not come from this channel's
            // AsyncDispatch.
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            // AddItem has no return value, so the only step is clearing the message to drop the
            // response data.
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginAddItems(string DisplayMember, string ValueMember, RemObjects.SDK.Types.Binary Data, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            // DisplayMember and ValueMember are written before the Data block, in the parameter
            // order of the remote AddItems call.
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "AddItems");
            __message.WriteAnsiString("DisplayMember", DisplayMember);
            __message.WriteAnsiString("ValueMember", ValueMember);
            // Data is passed as a raw Binary block. Its contents are not inspected or validated on
            // this side.
            __message.Write("Data", Data, typeof(RemObjects.SDK.Types.Binary), (RemObjects.SDK.StreamingFormat.Default));
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndAddItems(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginClearItems(System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            // ClearItems takes no arguments, so the request goes straight from initialization to
            // finalizing.
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "ClearItems");
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndClearItems(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginConfigureClient(string Host, int Port, string StationName, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "ConfigureClient");
            __message.WriteAnsiString("Host", Host);
            // Port is written as a 32-bit integer between the two strings. For example,
            // ConfigureClient("host", 8090, "A") sends Host, then Int32 8090, then StationName.
            __message.WriteInt32("Port", Port);
            __message.WriteAnsiString("StationName", StationName);
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndConfigureClient(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginConfirmEntries(RemObjects.SDK.Types.Binary Entries, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "ConfirmEntries");
            // Entries is the only argument and is streamed as Binary in the default format, like
            // Icon and Data above.
            __message.Write("Entries", Entries, typeof(RemObjects.SDK.Types.Binary), (RemObjects.SDK.StreamingFormat.Default));
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndConfirmEntries(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginGetEntry(System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            // GetEntry sends no arguments; everything it returns comes back in the response.
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "GetEntry");
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual string EndGetEntry(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            // The string is read under the name Result. It has to be read before Clear, because
            // clearing empties the message holding the response.
            string __result = __message.ReadAnsiString("Result");
            __message.Clear();
            return __result;
        }
        public virtual System.IAsyncResult BeginGetMode(System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "GetMode");
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual int EndGetMode(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            // Mode comes back as a plain Int32, and this proxy applies no range check or mapping
            // to it.
            int __result = __message.ReadInt32("Result");
            __message.Clear();
            return __result;
        }
        public virtual System.IAsyncResult BeginLoadCustomKeyboard(string Filename, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "LoadCustomKeyboard");
            // The file name is sent as an AnsiString. It is not checked or resolved on this side,
            // so its meaning depends on the server.
            __message.WriteAnsiString("Filename", Filename);
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndLoadCustomKeyboard(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginPing(System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            // Ping carries no arguments; only its reply matters.
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "Ping");
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual bool EndPing(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            // The reply is a Boolean read under the name Result, taken from the message before it
            // is cleared.
            bool __result = __message.ReadBoolean("Result");
            __message.Clear();
            return __result;
        }
        public virtual System.IAsyncResult BeginSelectKeyboard(int Keyboard, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "SelectKeyboard");
            // The keyboard choice travels as an Int32 with no local validation.
            __message.WriteInt32("Keyboard", Keyboard);
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndSelectKeyboard(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginSetCaption(string Caption, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "SetCaption");
            // SetCaption sends a single AnsiString. The same name, Caption, is used by AddItem and
            // ShowMessage, but each request is separate.
            __message.WriteAnsiString("Caption", Caption);
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndSetCaption(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginSetEntry(string Entry, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "SetEntry");
            // Entry is sent as an AnsiString, the same type that EndGetEntry reads back as its
            // result.
            __message.WriteAnsiString("Entry", Entry);
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndSetEntry(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginSetMode(int Mode, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "SetMode");
            // Mode is sent as an Int32, matching the Int32 that EndGetMode reads.
            __message.WriteInt32("Mode", Mode);
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndSetMode(System.IAsyncResult __AsyncResult)
        {
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
        public virtual System.IAsyncResult BeginShowMessage(string Caption, string Msg, System.AsyncCallback __Callback, object __UserData)
        {
            RemObjects.SDK.IMessage __message = this.__GetMessage();
            __message.InitializeRequestMessage(base.__ClientChannel, "UnattendedLibrary", this.__GetActiveInterfaceName(), "ShowMessage");
            // Caption is written before Msg, in the remote ShowMessage parameter order. Both are
            // AnsiString values.
            __message.WriteAnsiString("Caption", Caption);
            __message.WriteAnsiString("Msg", Msg);
            __message.FinalizeMessage();
            return base.__ClientChannel.AsyncDispatch(__message, __Callback, __UserData);
        }
        public virtual void EndShowMessage(System.IAsyncResult __AsyncResult)
        {
            // ShowMessage returns nothing, so End only clears the message once the call has
            // completed.
            RemObjects.SDK.IMessage __message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
            __message.Clear();
        }
    }
}
