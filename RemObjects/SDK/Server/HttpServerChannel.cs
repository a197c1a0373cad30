/*
 * Holds the HTTP-specific settings of an abstract server channel: the info page and
 * exception-as-500 switches, security options, client access policy and cross-origin settings, and
 * a list of extra HTTP dispatchers. The settings are plain properties with no side effects when
 * set. Derived channels can raise the two customisation events through the protected virtual
 * Trigger methods. Dispatchers reach the list through the explicit IHttpServer Register and
 * Unregister members, and the list is disposed together with the channel.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RemObjects.SDK.Server
{
    public abstract class HttpServerChannel : ServerChannel, IHttpServer
    {
        /// <summary>
        /// Lets code that names the policy values through this class keep compiling, with a
        /// compiler warning on each use; each constant has the same value as the namespace-level
        /// ClientAccessPolicyType member of that name.
        /// </summary>
        public static class ClientAccessPolicyType
        {
            [Obsolete("Please use RemObjects.SDK.Server.ClientAccessPolicyType.AllowNone instead of HttpServerChannel.ClientAccessPolicyType.AllowNone")]
            public const RemObjects.SDK.Server.ClientAccessPolicyType AllowNone = RemObjects.SDK.Server.ClientAccessPolicyType.AllowNone;
            [Obsolete("Please use RemObjects.SDK.Server.ClientAccessPolicyType.AllowAll instead of HttpServerChannel.ClientAccessPolicyType.AllowAll")]
            public const RemObjects.SDK.Server.ClientAccessPolicyType AllowAll = RemObjects.SDK.Server.ClientAccessPolicyType.AllowAll;
            [Obsolete("Please use RemObjects.SDK.Server.ClientAccessPolicyType.Custom instead of HttpServerChannel.ClientAccessPolicyType.Custom")]
            public const RemObjects.SDK.Server.ClientAccessPolicyType Custom = RemObjects.SDK.Server.ClientAccessPolicyType.Custom;
        }

        protected const string DEFAULT_SERVER_NAME = "RemObjects SDK for .NET HTTP Server";

        private bool fServeInfoPage = true;
        private bool fSendExceptionsAs500 = true;
        private ServerSecurityOptions fSecurityOptions;
        private ExtendedDispatcherList fExtendedDispatchers;

        private RemObjects.SDK.Server.ClientAccessPolicyType fSendClientAccessPolicyXml;

        /// <summary>
        /// policyContent is passed by ref, so a handler can replace the policy text; with several
        /// handlers attached, each one receives the value left by the one before it.
        /// </summary>
        public delegate void OnCustomClientAccessPolicyHandler(object sender, ref string policyContent);

        private OnCustomClientAccessPolicyHandler fOnCustomClientAccessPolicy;

        private bool fSendCrossOriginHeader;

        private EventHandler<CustomCrossOriginEventArgs> fOnCustomCrossOrigin;

        /// <summary>
        /// The parameterless form allows several dispatchers; the flag is passed straight to
        /// ServerChannel.
        /// </summary>
        protected HttpServerChannel() : this(true)
        {
        }

        protected HttpServerChannel(bool allowMultipleDispatchers): base(allowMultipleDispatchers)
        {
            // The setter is private, so callers can only change these options, not swap the
            // object; the Content serialization attribute makes the designer persist their members
            // into this instance.
            SecurityOptions = new ServerSecurityOptions(true);
            SendCrossOriginHeader = false;
            fExtendedDispatchers = new ExtendedDispatcherList();
        }

        [DefaultValue(true)]
        [Category("Security")]
        public bool ServeInfoPage
        {
            get
            {
                return fServeInfoPage;
            }
            set
            {
                fServeInfoPage = value;
            }
        }

        [DefaultValue(true)]
        [Category("Server")]
        public bool SendExceptionsAs500
        {
            get { return fSendExceptionsAs500; }
            set { fSendExceptionsAs500 = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Security")]
        public ServerSecurityOptions SecurityOptions
        {
            get { return fSecurityOptions; }
            private set { fSecurityOptions = value; }
        }

        [Browsable(false)]
        public ExtendedDispatcherList ExtendedDispatchers
        {
            get
            {
                return fExtendedDispatchers;
            }
        }

        public override string ChannelType
        {
            get
            {
                return "http";
            }
        }

        /// <summary>
        /// Only a managed dispose releases the extended dispatchers; the base channel is disposed
        /// after them in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ExtendedDispatchers.Dispose();

            base.Dispose(disposing);
        }


        public RemObjects.SDK.Server.ClientAccessPolicyType SendClientAccessPolicyXml
        {
            get
            {
                return fSendClientAccessPolicyXml;
            }
            set
            {
                fSendClientAccessPolicyXml = value;
            }
        }

        public event OnCustomClientAccessPolicyHandler OnCustomClientAccessPolicy
        {
            // Synchronized locks on the channel instance, so adding and removing handlers from
            // different threads cannot lose a subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                fOnCustomClientAccessPolicy += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                fOnCustomClientAccessPolicy -= value;
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached, leaving aPolicyContent as the caller passed
        /// it.
        /// </summary>
        protected virtual void TriggerOnCustomClientAccessPolicy(ref string aPolicyContent)
        {
            if (fOnCustomClientAccessPolicy != null)
                fOnCustomClientAccessPolicy(this, ref aPolicyContent);
        }


        public bool SendCrossOriginHeader
        {
            get { return fSendCrossOriginHeader; }
            set { fSendCrossOriginHeader = value; }
        }

        public event EventHandler<CustomCrossOriginEventArgs> OnCustomCrossOrigin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                fOnCustomCrossOrigin += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                fOnCustomCrossOrigin -= value;
            }
        }

        /// <summary>
        /// Raises OnCustomCrossOrigin with this channel as sender; nothing happens when no handler
        /// is attached.
        /// </summary>
        protected virtual void TriggerOnCustomCrossOrigin(CustomCrossOriginEventArgs e)
        {
            if (fOnCustomCrossOrigin != null)
                fOnCustomCrossOrigin(this, e);
        }


        /// <summary>
        /// Dispatchers registered through IHttpServer go into ExtendedDispatchers, the same list
        /// that Dispose releases.
        /// </summary>
        void IHttpServer.Register(IHttpDispatcher dispatcher)
        {
            ExtendedDispatchers.Register(dispatcher);
        }

        void IHttpServer.Unregister(IHttpDispatcher dispatcher)
        {
            ExtendedDispatchers.Unregister(dispatcher);
        }
    }
}
