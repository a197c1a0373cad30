// Stand-in for the remote scale server's ScaleService (library "ServerLibrary"), which the repo does not hold: the
// kiosk reports to it what the driver did. Each call is printed with its values and kept in Received, in the order
// the calls came; a signature's bytes are kept in Signatures. Ping answers true.
using System;
using System.Collections.Generic;
using RemObjects.SDK.Server;
using RemObjects.SDK.Server.ClassFactories;
using RemObjects.SDK.Types;
using Unattended;

namespace ServerLibrary
{
    [StandardClassFactory]
    [Service(Name = "ScaleService", InvokerClass = typeof(ScaleService_Invoker), ActivatorClass = typeof(ScaleService_Activator))]
    public class ScaleService : Service, IScaleService
    {
        /// <summary>
        /// Each call received, as printed: its name and its values, such as "CompleteStep Station1 42".
        /// </summary>
        public static readonly List<string> Received = new List<string>();
        public static readonly List<byte[]> Signatures = new List<byte[]>();

        private static void Receive(string aName, params object[] aValues)
        {
            string lLine = aName;
            foreach (object lValue in aValues)
                lLine += " " + lValue;
            lock (Received)
                Received.Add(lLine);
            Console.WriteLine(lLine);
        }

        public void CompleteStep(string StationName, string Entry)
        {
            Receive("CompleteStep", StationName, Entry);
        }

        public void ResetStation(string StationName)
        {
            Receive("ResetStation", StationName);
        }

        public bool Ping()
        {
            Receive("Ping");
            return true;
        }

        public void ConfirmSuccess(string StationName)
        {
            Receive("ConfirmSuccess", StationName);
        }

        public void CardScanned(int SiteCode, int AccessCode, string StationName)
        {
            Receive("CardScanned", SiteCode, AccessCode, StationName);
        }

        public void CreditCard(string Track1, string Track2, string Track3, string StationName)
        {
            Receive("CreditCard", Track1, Track2, Track3, StationName);
        }

        public void SaveSignature(string StationName, Binary Signature)
        {
            lock (Received)
                Signatures.Add(Signature.ToArray());
            Receive("SaveSignature", StationName, Signature.Length + " bytes");
        }
    }
}
