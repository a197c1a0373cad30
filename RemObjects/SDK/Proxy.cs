/*
 * Base for client proxies. It holds the message and client channel that calls go through. It picks
 * the interface name to address: an explicit override first, otherwise the name a subclass
 * supplies. It hands out either the shared message or a clone of it, depending on the CloneMessage
 * flag.
 */
using System;

namespace RemObjects.SDK
{
    public abstract class Proxy : IROProxy
    {
		private IMessage fMessage;
        private IClientChannel fClientChannel;
        private String fOverridenInterfaceName;
        private Boolean fCloneMessage;

        public Proxy(IMessage iMessage, IClientChannel iClientChannel)
		{
            fMessage = iMessage;
            fClientChannel = iClientChannel;

            // An empty Guid means the message has no client identity yet. The new one is written
            // onto the message object itself, so anything else holding that same message sees the
            // same ID.
            if (fMessage.ClientID == Guid.Empty) fMessage.ClientID = Guid.NewGuid();
		}

        public Proxy(IRemoteService aRemoteService):this(aRemoteService.Message, aRemoteService.Channel)
        {
            // Of the four constructors only this one copies the service's CloneMessage setting;
            // with the others it stays false until set through IROProxy.
            fCloneMessage = aRemoteService.CloneMessage;
        }

        public Proxy(IMessage iMessage, IClientChannel iClientChannel, string aOverrideInterfaceName):this(iMessage, iClientChannel)
		{
            fOverridenInterfaceName = aOverrideInterfaceName;
		}

        public Proxy(IRemoteService aRemoteService, String aOverrideInterfaceName):this(aRemoteService.Message, aRemoteService.Channel)
        {
            fOverridenInterfaceName = aOverrideInterfaceName;
        }

        public IMessage __Message
        {
            get { return fMessage; }
        }

        public IClientChannel __ClientChannel
        {
            get { return fClientChannel; }
        }

        public String OverridenInterfaceName
        {
            get { return fOverridenInterfaceName; }
            set { fOverridenInterfaceName = value; }
        }

        protected String __GetActiveInterfaceName()
        {
            // Any non-null override, including an empty string, takes precedence over the subclass
            // name.
            if (fOverridenInterfaceName != null) return fOverridenInterfaceName;
            else return __GetInterfaceName();
        }

        protected virtual string __GetInterfaceName()
        {
            return null;
        }

        Boolean IROProxy.CloneMessage
        {
            get { return fCloneMessage; }
            set { fCloneMessage = value; }
        }

        protected virtual IMessage __GetMessage()
        {
            // With the flag set, each call gets the result of Clone() rather than the one stored
            // message.
            if (fCloneMessage) return fMessage.Clone();
            else return fMessage;            
        }
    }
}
