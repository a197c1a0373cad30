// Stand-in for the remoting SDK's server channels (RemObjects.SDK.Server.ServerChannel, IpHttpServerChannel and the
// types the first commit's HttpServerChannel and ServerChannelInfo build on). The HTTP channel listens on Port, takes
// the dispatcher named by the first part of the path ("/bin", "/soap", "/json"), runs the call and answers with the
// reply, an empty body for a call with no response, or the server's error.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RemObjects.InternetPack;
using RemObjects.InternetPack.Http;

namespace RemObjects.SDK.Server
{
    public interface IServerChannelInfo
    {
    }

    public interface IIpServerChannelInfo : IServerChannelInfo
    {
    }

    public abstract class ServerChannel : Component
    {
        private readonly Dictionary<string, Message> fDispatchers = new Dictionary<string, Message>();
        internal ServiceRegistry Services;

        protected ServerChannel(bool aAllowMultipleDispatchers)
        {
        }

        public abstract string ChannelType { get; }

        /// <summary>
        /// The message kind to use for each dispatcher name.
        /// </summary>
        public Dictionary<string, Message> Dispatchers
        {
            get { return fDispatchers; }
        }

        /// <summary>
        /// Finds the services in the assemblies added to TypeManager.TypeAssemblies so far.
        /// </summary>
        public virtual void Activate()
        {
            Services = new ServiceRegistry();
        }

        public abstract void Deactivate();
    }

    public class IpHttpServerChannel : HttpServerChannel
    {
        private TcpListener fListener;

        public int Port { get; set; }

        public override void Activate()
        {
            base.Activate();
            fListener = new TcpListener(IPAddress.Any, Port);
            fListener.Start();
            Thread lThread = new Thread(Listen);
            lThread.IsBackground = true;
            lThread.Start(fListener);
        }

        public override void Deactivate()
        {
            if (fListener != null) fListener.Stop();
            fListener = null;
        }

        protected override void Dispose(bool disposing)
        {
            Deactivate();
            base.Dispose(disposing);
        }

        private void Listen(object aListener)
        {
            try
            {
                while (true) ThreadPool.QueueUserWorkItem(Serve, ((TcpListener)aListener).AcceptSocket());
            }
            catch (SocketException)
            {
                // Deactivate stopped the listener.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(object aSocket)
        {
            Socket lSocket = (Socket)aSocket;
            using (NetworkStream lStream = new NetworkStream(lSocket, true))
            {
                HttpServerRequest lRequest = HttpServerRequest.Read(lStream);
                if (lRequest == null) return;
                HttpServerResponse lResponse = new HttpServerResponse();
                Answer(new IpHttpServerChannelInfo(this, new Connection(lSocket), lRequest, lResponse));
                lResponse.WriteTo(lStream);
            }
        }

        private void Answer(IpHttpServerChannelInfo aInfo)
        {
            Message lDispatcher;
            if (aInfo.Request.Header.RequestType != "POST" || !Dispatchers.TryGetValue(aInfo.Request.Path.Trim('/').Split('/')[0], out lDispatcher))
            {
                aInfo.Response.Code = 404;
                aInfo.Response.ResponseText = "Not Found";
                return;
            }
            if (SendCrossOriginHeader) aInfo.Response.Header.SetHeaderValue("Access-Control-Allow-Origin", "*");
            aInfo.Response.Header.ContentType = Message.ContentType;

            Message lMessage = (Message)lDispatcher.Clone();
            try
            {
                lMessage.Decode(aInfo.Request.ContentBytes);
                if (Services.Invoke(lMessage, aInfo)) aInfo.Response.ContentBytes = lMessage.Encode();
            }
            catch (Exception e)
            {
                lMessage.InitializeResponseMessage(aInfo, lMessage.LibraryName, lMessage.InterfaceName, Message.ExceptionName);
                lMessage.WriteAnsiString("Message", e.Message);
                aInfo.Response.ContentBytes = lMessage.Encode();
                if (SendExceptionsAs500)
                {
                    aInfo.Response.Code = 500;
                    aInfo.Response.ResponseText = "Internal Server Error";
                }
            }
        }
    }

    public enum ClientAccessPolicyType
    {
        AllowNone,
        AllowAll,
        Custom
    }

    public class CustomCrossOriginEventArgs : EventArgs
    {
    }

    public class ServerSecurityOptions
    {
        public ServerSecurityOptions(bool aEnabled)
        {
        }
    }

    public interface IHttpDispatcher
    {
    }

    public interface IHttpServer
    {
        void Register(IHttpDispatcher aDispatcher);
        void Unregister(IHttpDispatcher aDispatcher);
    }

    /// <summary>
    /// Extra dispatchers registered with an HTTP server channel; this channel serves only its own.
    /// </summary>
    public class ExtendedDispatcherList : IDisposable
    {
        private readonly List<IHttpDispatcher> fDispatchers = new List<IHttpDispatcher>();

        public void Register(IHttpDispatcher aDispatcher)
        {
            fDispatchers.Add(aDispatcher);
        }

        public void Unregister(IHttpDispatcher aDispatcher)
        {
            fDispatchers.Remove(aDispatcher);
        }

        public void Dispose()
        {
            fDispatchers.Clear();
        }
    }

    public interface IHttpHeader
    {
        string this[string aName] { get; set; }
    }

    public interface IHttpRequest
    {
        string QueryString { get; }
        string ToString();
    }

    public interface IHttpResponse
    {
        IHttpHeader Header { get; }
        int Code { get; set; }
        string ContentType { get; set; }
        string Status { get; set; }
    }
}
