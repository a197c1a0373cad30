/*
 * Client-side worker of a SuperTcp channel: it passes incoming packages, unknown no-acks and the
 * received client GUID to its owning channel, and sets ConnectEvent once the main loop is set up.
 * When it finishes, and only if it is still the owner's current worker, it detaches, reports the
 * disconnect and keeps retrying the connection while the owner stays active with AutoReconnect on.
 * The idle check in the timer can disconnect it and block that reconnect.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using CFHelpers;
using RemObjects.InternetPack;

namespace RemObjects.SDK {
	public class SCClientWorker : SuperTcpChannelWorker {

		private bool fConnected = false;
		public bool Connected
		{
			get { return fConnected; }
			set { fConnected = value; }
		}
		SuperTcpClientChannel fOwner;
		CFHelpers.EventHandle fConnectEvent;
		public CFHelpers.EventHandle ConnectEvent
		{
			get { return fConnectEvent; }
		}

		public SCClientWorker(SuperTcpClientChannel aOwner) {
			fConnectEvent = new CFHelpers.EventHandle(false);
			fOwner = aOwner;
		}

		/// <summary>
		/// Set by the idle timeout, so that Done ends without reconnecting.
		/// </summary>
		bool fSkipReconnect = false;

		protected override void UnknownNoAck(int aId, byte aError) {
			if (fOwner != null) fOwner.UnknownNoAck(aId, aError);
		}

		public override void Done() {
			base.Done();

			var o = fOwner;
			if (o == null)
				return;

			// A stale worker whose owner has already moved on just stops.
			if (o.fWorker != this)
				return;

			// Clearing fOwner turns this worker's later owner callbacks into no-ops.
			fOwner = null;
			o.fWorker = null;

			o.TriggerDisconnected();

            while (o.Active && o.AutoReconnect && !fSkipReconnect)
            {
                Thread.Sleep(o.ReconnectTimeout);
                try
                {
                    Connection c = o.fTcpClient.Connect(o.Hostname, o.Port);
                    var wrkr = new SCClientWorker(o);
                    wrkr.DataConnection = c;
                    wrkr.SkipAck = o.SkipAck;
                    wrkr.AckWaitTimeout = o.AckWaitTimeout;
                    wrkr.ClientGuid = o.ClientGuid;
                    wrkr.Setup();
                    wrkr.Connected = true;
                    o.fWorker = wrkr;
                }
                catch (Exception)
                {
                    // A failed connect sleeps ReconnectTimeout again before the next try.
                    continue;
                }
                break;
            }

			fConnectEvent.Reset();

            fSkipReconnect = false;
		}

		public override int MaxPackageLen {
			get { return fOwner.MaxPackageSize; }
		}
		protected override void SetupMainLoop() {
			base.SetupMainLoop();
			fConnected = true;

			// Wakes anything waiting on ConnectEvent for the connection to come up.
			fConnectEvent.Set();

			var o = fOwner;
			if (o == null)
				return;

			o.TriggerConnected();
		}

		protected override void DoSetup() {
			IsServer = false;
			fConnected = false;
			// Reset before setup, so waiters block until SetupMainLoop sets the event again.
			fConnectEvent.Reset();
			base.DoSetup();
		}

		protected override void IncomingData(SCPackage aPackage) {
			if (fOwner != null) fOwner.IncomingData(aPackage);
		}

		protected override void HaveGuid() {
			if (fOwner != null) fOwner.ClientGuid = ClientGuid;
		}

		protected override void CbTimer(object aState) {
			var o = fOwner;
			if (o == null)
				return;

			base.CbTimer(aState);

			if (o.IdleTimeoutMinutes > 0) {
				// For example, with IdleTimeoutMinutes 30 and 31 whole minutes since LastData,
				// diff 31 >= 30 disconnects.
				var diff = (int)(DateTime.Now - LastData).TotalMinutes;
				if (diff >= o.IdleTimeoutMinutes) {
					DataConnection.Disconnect();
					fSkipReconnect = true;
				}
			}
		}
	}
}
