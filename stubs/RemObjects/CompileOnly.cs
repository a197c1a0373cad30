// Stand-in for the parts of the remoting SDK that only the first commit's own SDK files use and that no job reaches:
// the Super-TCP channel and its worker base, CFHelpers.EventHandle, the session interface, and the namespaces those
// files import. They hold only what lets those files compile.
using System;
using System.Collections.ObjectModel;
using System.Threading;
using RemObjects.InternetPack;

namespace CFHelpers
{
    public class EventHandle : EventWaitHandle
    {
        public EventHandle(bool aInitialState) : base(aInitialState, EventResetMode.ManualReset)
        {
        }
    }
}

namespace RemObjects.SDK
{
    public class SCPackage
    {
    }

    public abstract class SuperTcpChannelWorker
    {
        public Connection DataConnection { get; set; }
        public bool SkipAck { get; set; }
        public int AckWaitTimeout { get; set; }
        public Guid ClientGuid { get; set; }
        public bool IsServer { get; set; }
        public DateTime LastData { get; protected set; }
        public abstract int MaxPackageLen { get; }

        public void Setup()
        {
        }

        public virtual void Done()
        {
        }

        protected virtual void UnknownNoAck(int aId, byte aError)
        {
        }

        protected virtual void SetupMainLoop()
        {
        }

        protected virtual void DoSetup()
        {
        }

        protected virtual void IncomingData(SCPackage aPackage)
        {
        }

        protected virtual void HaveGuid()
        {
        }

        protected virtual void CbTimer(object aState)
        {
        }
    }

    public class SuperTcpClientChannel
    {
        internal SCClientWorker fWorker;
        internal RemObjects.InternetPack.TcpClient fTcpClient;

        public bool Active { get; set; }
        public bool AutoReconnect { get; set; }
        public int ReconnectTimeout { get; set; }
        public string Hostname { get; set; }
        public int Port { get; set; }
        public bool SkipAck { get; set; }
        public int AckWaitTimeout { get; set; }
        public Guid ClientGuid { get; set; }
        public int MaxPackageSize { get; set; }
        public int IdleTimeoutMinutes { get; set; }

        internal void UnknownNoAck(int aId, byte aError)
        {
        }

        internal void IncomingData(SCPackage aPackage)
        {
        }

        internal void TriggerConnected()
        {
        }

        internal void TriggerDisconnected()
        {
        }
    }
}

namespace RemObjects.SDK.Server
{
    public interface ISession
    {
        object this[string aName] { get; set; }
        ReadOnlyCollection<string> Names { get; }
        int Count { get; }
        DateTime Created { get; }
        DateTime LastAccessed { get; }
        int Timeout { get; set; }
        bool Expired { get; }
        bool Disposed { get; }
        Guid SessionID { get; }
        void Touch();
    }

    public static class SessionRolesHelper
    {
        public static readonly string[] EmptyStringArray = new string[0];
    }
}

// Namespaces that files import without using anything in them.
namespace RemObjects.Data { internal class NamespacePlaceholder { } }
namespace RemObjects.Encryption { internal class NamespacePlaceholder { } }
namespace RemObjects.SDK.Parser { internal class NamespacePlaceholder { } }
namespace RemObjects.SDK.Cloners { internal class NamespacePlaceholder { } }
namespace RemObjects.SDK.RTL { internal class NamespacePlaceholder { } }
