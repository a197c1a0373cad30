/*
 * Client-side proxies that turn ScaleService calls into remote request messages. In
 * ScaleService_Proxy, each method takes the proxy's message and initializes it as a request to
 * ServerLibrary for the active interface name and the method name. It then writes the arguments,
 * finalizes the message, dispatches it over the client channel, reads any result and clears the
 * message. ScaleService_AsyncProxy splits these same steps: Begin methods build and dispatch the
 * request, and End methods read and clear the response. CoScaleService offers static factories
 * that return the blocking proxy typed as IScaleService.
 */
using System;
using RemObjects.SDK;

namespace Unattended
{
    /// <summary>
    /// Implements IScaleService by sending each call as one blocking round trip. The Proxy base
    /// supplies the message, the channel and the interface-name helpers used below.
    /// </summary>
    public class ScaleService_Proxy : Proxy, IScaleService

    {

        /// <summary>
        /// Builds the proxy from an explicit message format and client channel. Calls are encoded
        /// with aMessage and sent over aClientChannel.
        /// </summary>
        public ScaleService_Proxy(IMessage aMessage, IClientChannel aClientChannel)
        : 
            base(aMessage, aClientChannel)
        {
        }

        /// <summary>
        /// Also passes aOverrideInterfaceName to the base class. Requests name whatever
        /// __GetActiveInterfaceName returns, not __GetInterfaceName directly.
        /// </summary>
        public ScaleService_Proxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName)
        : 
            base(aMessage, aClientChannel, aOverrideInterfaceName)
        {
        }

        /// <summary>
        /// Takes the message and channel settings from aRemoteService through the base constructor.
        /// </summary>
        public ScaleService_Proxy(IRemoteService aRemoteService)
        : 
        
            base(aRemoteService)
        {
        }

        public ScaleService_Proxy(IRemoteService aRemoteService, string aOverrideInterfaceName)
        : 
        
            base(aRemoteService, aOverrideInterfaceName)
        {
        }

        /// <summary>
        /// Gives the default interface name; the constructors that take an override name exist to
        /// address a different one.
        /// </summary>
        protected override string __GetInterfaceName()
        {
            return "ScaleService";
        }

        /// <summary>
        /// Writes StationName and Entry as ANSI string fields, in parameter order, before
        /// finalizing. Nothing is read back because the call is void.
        /// </summary>
        public virtual void CompleteStep(
                    string StationName, 
                    string Entry)
        {
            // __GetMessage supplies the message object used for this call, and the Clear at the
            // end resets it once the call is done.
            IMessage message = __GetMessage();
            // Addresses the request by channel, service library name, active interface name and
            // remote method name. The method name string is what selects the server operation, so
            // it must stay in step with this C# method.
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "CompleteStep");

            message.WriteAnsiString("StationName", StationName);
            message.WriteAnsiString("Entry", Entry);
            // Finalization must come after every parameter write and before Dispatch.
            message.FinalizeMessage();

            __ClientChannel.Dispatch(message);
            // Clearing after Dispatch drops the request and response content from the message
            // before it is next used.
            message.Clear();
        }
        public virtual void ResetStation(
                    string StationName)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "ResetStation");

            message.WriteAnsiString("StationName", StationName);
            message.FinalizeMessage();

            __ClientChannel.Dispatch(message);
            message.Clear();
        }
        /// <summary>
        /// Ping is the only ScaleService call with a result. After Dispatch, the same message holds
        /// the response, so the Boolean field named Result is read from it.
        /// </summary>
        public virtual Boolean Ping()
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "Ping");
            message.FinalizeMessage();

            __ClientChannel.Dispatch(message);
            // This read must stay between Dispatch and Clear, because once the message is cleared
            // the response data is gone.
            Boolean __Result = message.ReadBoolean("Result");
            message.Clear();
            return __Result;
        }
        public virtual void ConfirmSuccess(
                    string StationName)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "ConfirmSuccess");

            message.WriteAnsiString("StationName", StationName);
            message.FinalizeMessage();

            __ClientChannel.Dispatch(message);
            message.Clear();
        }
        /// <summary>
        /// Writes SiteCode and AccessCode as 32-bit integers before the station name, three fields
        /// in total.
        /// </summary>
        public virtual void CardScanned(
                    int SiteCode, 
                    int AccessCode, 
                    string StationName)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "CardScanned");

            message.WriteInt32("SiteCode", SiteCode);
            message.WriteInt32("AccessCode", AccessCode);
            message.WriteAnsiString("StationName", StationName);
            message.FinalizeMessage();

            __ClientChannel.Dispatch(message);
            message.Clear();
        }
        /// <summary>
        /// Each of the three track strings goes out as its own ANSI field, followed by StationName.
        /// </summary>
        public virtual void CreditCard(
                    string Track1, 
                    string Track2, 
                    string Track3, 
                    string StationName)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "CreditCard");

            message.WriteAnsiString("Track1", Track1);
            message.WriteAnsiString("Track2", Track2);
            message.WriteAnsiString("Track3", Track3);
            message.WriteAnsiString("StationName", StationName);
            message.FinalizeMessage();

            __ClientChannel.Dispatch(message);
            message.Clear();
        }
        public virtual void SaveSignature(
                    string StationName, 
                    RemObjects.SDK.Types.Binary Signature)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "SaveSignature");

            message.WriteAnsiString("StationName", StationName);
            // Unlike the string and int parameters, Signature goes through the general Write call,
            // which names the Binary type and the default streaming format.
            message.Write("Signature", Signature, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
            message.FinalizeMessage();

            __ClientChannel.Dispatch(message);
            message.Clear();
        }

    }


    /// <summary>
    /// Static factories return the blocking proxy typed as IScaleService, so callers depend only on
    /// the interface. Neither overload accepts an override interface name.
    /// </summary>
    public class CoScaleService

    {
        public static IScaleService Create(IMessage aMessage, IClientChannel aClientChannel)
        {
            return new ScaleService_Proxy(aMessage, aClientChannel);
        }

        public static IScaleService Create(IRemoteService aRemoteService)
        {
            return new ScaleService_Proxy(aRemoteService);
        }

    }
}


namespace Unattended
{
    /// <summary>
    /// Implements IScaleService_Async by splitting each call. Begin builds, finalizes and
    /// dispatches the request without waiting. End recovers the message from the IAsyncResult,
    /// reads any result and clears the message.
    /// </summary>
    public class ScaleService_AsyncProxy : AsyncProxy, IScaleService_Async

    {

        public ScaleService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel)
        : 
            base(aMessage, aClientChannel)
        {
        }

        public ScaleService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName)
        : 
            base(aMessage, aClientChannel, aOverrideInterfaceName)
        {
        }

        public ScaleService_AsyncProxy(IRemoteService aRemoteService)
        : 
        
            base(aRemoteService)
        {
        }

        public ScaleService_AsyncProxy(IRemoteService aRemoteService, string aOverrideInterfaceName)
        : 
        
            base(aRemoteService, aOverrideInterfaceName)
        {
        }

        /// <summary>
        /// Uses the same default interface name as the blocking proxy, so both proxies address the
        /// same server interface.
        /// </summary>
        protected override string __GetInterfaceName()
        {
            return "ScaleService";
        }

        /// <summary>
        /// Builds the request the same way as CompleteStep in the blocking proxy, but hands
        /// __Callback and __UserData to AsyncDispatch instead of waiting for the reply.
        /// </summary>
        public virtual System.IAsyncResult BeginCompleteStep(
                    string StationName, 
                    string Entry, 
                    System.AsyncCallback __Callback, 
                    object __UserData)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "CompleteStep");

            message.WriteAnsiString("StationName", StationName);
            message.WriteAnsiString("Entry", Entry);
            message.FinalizeMessage();

            // The returned IAsyncResult carries this message, and the matching End method needs it
            // to reach the response.
            return __ClientChannel.AsyncDispatch(message, __Callback, __UserData); 
        }
        /// <summary>
        /// Casts to IClientAsyncResult, so an IAsyncResult from any source that does not implement
        /// that interface throws InvalidCastException here.
        /// </summary>
        public virtual void EndCompleteStep(System.IAsyncResult __AsyncResult)
        {
            IMessage message = ((IClientAsyncResult)__AsyncResult).Message;
            // Void calls read nothing back; Clear only resets the message.
            message.Clear();
        }

        public virtual System.IAsyncResult BeginResetStation(
                    string StationName, 
                    System.AsyncCallback __Callback, 
                    object __UserData)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "ResetStation");

            message.WriteAnsiString("StationName", StationName);
            message.FinalizeMessage();

            // Like every Begin method here, this returns as soon as AsyncDispatch accepts the
            // message.
            return __ClientChannel.AsyncDispatch(message, __Callback, __UserData); 
        }
        public virtual void EndResetStation(System.IAsyncResult __AsyncResult)
        {
            IMessage message = ((IClientAsyncResult)__AsyncResult).Message;
            message.Clear();
        }

        public virtual System.IAsyncResult BeginPing(
                    System.AsyncCallback __Callback, 
                    object __UserData)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "Ping");
            message.FinalizeMessage();

            return __ClientChannel.AsyncDispatch(message, __Callback, __UserData); 
        }
        /// <summary>
        /// Reads the Boolean Result from the message attached to the async result and then clears
        /// it, in the same order as the blocking Ping.
        /// </summary>
        public virtual Boolean EndPing(System.IAsyncResult __AsyncResult)
        {
            IMessage message = ((IClientAsyncResult)__AsyncResult).Message;
            Boolean __Result = message.ReadBoolean("Result");
            message.Clear();
            return __Result;
        }

        public virtual System.IAsyncResult BeginConfirmSuccess(
                    string StationName, 
                    System.AsyncCallback __Callback, 
                    object __UserData)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "ConfirmSuccess");

            message.WriteAnsiString("StationName", StationName);
            message.FinalizeMessage();

            return __ClientChannel.AsyncDispatch(message, __Callback, __UserData); 
        }
        public virtual void EndConfirmSuccess(System.IAsyncResult __AsyncResult)
        {
            IMessage message = ((IClientAsyncResult)__AsyncResult).Message;
            message.Clear();
        }

        /// <summary>
        /// Uses the same field order as the blocking CardScanned: two Int32 fields, then
        /// StationName.
        /// </summary>
        public virtual System.IAsyncResult BeginCardScanned(
                    int SiteCode, 
                    int AccessCode, 
                    string StationName, 
                    System.AsyncCallback __Callback, 
                    object __UserData)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "CardScanned");

            message.WriteInt32("SiteCode", SiteCode);
            message.WriteInt32("AccessCode", AccessCode);
            message.WriteAnsiString("StationName", StationName);
            message.FinalizeMessage();

            return __ClientChannel.AsyncDispatch(message, __Callback, __UserData); 
        }
        public virtual void EndCardScanned(System.IAsyncResult __AsyncResult)
        {
            IMessage message = ((IClientAsyncResult)__AsyncResult).Message;
            message.Clear();
        }

        public virtual System.IAsyncResult BeginCreditCard(
                    string Track1, 
                    string Track2, 
                    string Track3, 
                    string StationName, 
                    System.AsyncCallback __Callback, 
                    object __UserData)
        {
            // Writes the four strings in the same order as the blocking CreditCard: Track1,
            // Track2, Track3, then StationName.
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "CreditCard");

            message.WriteAnsiString("Track1", Track1);
            message.WriteAnsiString("Track2", Track2);
            message.WriteAnsiString("Track3", Track3);
            message.WriteAnsiString("StationName", StationName);
            message.FinalizeMessage();

            return __ClientChannel.AsyncDispatch(message, __Callback, __UserData); 
        }
        public virtual void EndCreditCard(System.IAsyncResult __AsyncResult)
        {
            IMessage message = ((IClientAsyncResult)__AsyncResult).Message;
            message.Clear();
        }

        public virtual System.IAsyncResult BeginSaveSignature(
                    string StationName, 
                    RemObjects.SDK.Types.Binary Signature, 
                    System.AsyncCallback __Callback, 
                    object __UserData)
        {
            IMessage message = __GetMessage();
            message.InitializeRequestMessage((IChannel)__ClientChannel, "ServerLibrary", __GetActiveInterfaceName(), "SaveSignature");

            message.WriteAnsiString("StationName", StationName);
            // As in the blocking SaveSignature, Signature is written through the general Write
            // with the Binary type and the default streaming format.
            message.Write("Signature", Signature, typeof(RemObjects.SDK.Types.Binary), RemObjects.SDK.StreamingFormat.Default);
            message.FinalizeMessage();

            return __ClientChannel.AsyncDispatch(message, __Callback, __UserData); 
        }
        /// <summary>
        /// Clears the message carried by the async result. SaveSignature has no return value to
        /// read.
        /// </summary>
        public virtual void EndSaveSignature(System.IAsyncResult __AsyncResult)
        {
            IMessage message = ((IClientAsyncResult)__AsyncResult).Message;
            message.Clear();
        }

    }
}
