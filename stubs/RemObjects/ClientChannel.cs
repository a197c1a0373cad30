// Stand-in for the remoting SDK's client side (RemObjects.SDK.IpHttpClientChannel and the interfaces the generated
// proxies use). A call posts the encoded message to TargetUrl and loads the reply into the same message.
using System;
using System.IO;
using System.Net;
using System.Threading;
using RemObjects.SDK.Exceptions;

namespace RemObjects.SDK
{
    public interface IChannel
    {
    }

    public interface IClientChannel : IChannel
    {
        void Dispatch(IMessage aMessage);
        IAsyncResult AsyncDispatch(IMessage aMessage, AsyncCallback aCallback, object aUserData);
    }

    public interface IClientAsyncResult : IAsyncResult
    {
        /// <summary>
        /// Waits for the reply; a failed call throws here.
        /// </summary>
        IMessage Message { get; }
    }

    public interface IRemoteService
    {
        IMessage Message { get; }
        IClientChannel Channel { get; }
        bool CloneMessage { get; }
    }

    public interface IROProxy
    {
        bool CloneMessage { get; set; }
    }

    public interface IROService
    {
    }

    public interface IROService_Async
    {
    }

    public class IpHttpClientChannel : IClientChannel, IDisposable
    {
        private Uri fTargetUri;

        public string TargetUrl
        {
            get { return fTargetUri.ToString(); }
            set { fTargetUri = new Uri(value); }
        }

        /// <summary>
        /// An empty reply (a call the server answers with no response) leaves the message empty. A server error
        /// comes back as a ServerException with the server's message.
        /// </summary>
        public void Dispatch(IMessage aMessage)
        {
            Message lMessage = (Message)aMessage;
            byte[] lBytes = lMessage.Encode();
            HttpWebRequest lRequest = (HttpWebRequest)WebRequest.Create(fTargetUri);
            lRequest.Method = "POST";
            lRequest.Proxy = null;
            lRequest.KeepAlive = false;
            lRequest.ServicePoint.Expect100Continue = false;
            lRequest.ContentType = Message.ContentType;
            lRequest.ContentLength = lBytes.Length;
            using (Stream lStream = lRequest.GetRequestStream())
                lStream.Write(lBytes, 0, lBytes.Length);

            WebResponse lResponse;
            try
            {
                lResponse = lRequest.GetResponse();
            }
            catch (WebException e) when (e.Response != null && e.Response.ContentType == Message.ContentType)
            {
                lResponse = e.Response;
            }
            using (lResponse)
            using (Stream lStream = lResponse.GetResponseStream())
            using (MemoryStream lReply = new MemoryStream())
            {
                lStream.CopyTo(lReply);
                lBytes = lReply.ToArray();
            }

            if (lBytes.Length == 0)
            {
                lMessage.Clear();
                return;
            }
            lMessage.Decode(lBytes);
            if (lMessage.MessageName == Message.ExceptionName)
                throw new ServerException(lMessage.ReadAnsiString("Message"));
        }

        public IAsyncResult AsyncDispatch(IMessage aMessage, AsyncCallback aCallback, object aUserData)
        {
            return new ClientAsyncResult(this, aMessage, aCallback, aUserData);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Runs the call on a pool thread, then calls back.
        /// </summary>
        private class ClientAsyncResult : IClientAsyncResult
        {
            private readonly ManualResetEvent fDone = new ManualResetEvent(false);
            private readonly IMessage fMessage;
            private Exception fError;

            public ClientAsyncResult(IClientChannel aChannel, IMessage aMessage, AsyncCallback aCallback, object aUserData)
            {
                fMessage = aMessage;
                AsyncState = aUserData;
                ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        aChannel.Dispatch(aMessage);
                    }
                    catch (Exception e)
                    {
                        fError = e;
                    }
                    fDone.Set();
                    if (aCallback != null) aCallback(this);
                });
            }

            public IMessage Message
            {
                get
                {
                    fDone.WaitOne();
                    if (fError != null) throw fError;
                    return fMessage;
                }
            }

            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return fDone; } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get { return fDone.WaitOne(0); } }
        }
    }
}

namespace RemObjects.SDK.Exceptions
{
    /// <summary>
    /// An error raised by the service on the server, with its message.
    /// </summary>
    public class ServerException : Exception
    {
        public ServerException(string aMessage) : base(aMessage)
        {
        }
    }

    public class SessionsHasBeedDisposedException : Exception
    {
    }
}
