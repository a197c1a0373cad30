/*
 * Declares the synchronous ScaleService contract: seven operations, all void except Ping, and six
 * of them take a StationName.
 */
using RemObjects.SDK;

namespace Unattended
{
    public interface IScaleService : RemObjects.SDK.IROService
    {
		
		void CompleteStep(string StationName, string Entry);
		void ResetStation(string StationName);
		bool Ping();
		void ConfirmSuccess(string StationName);
		void CardScanned(int SiteCode, int AccessCode, string StationName);
		void CreditCard(string Track1, string Track2, string Track3, string StationName);
		void SaveSignature(string StationName, RemObjects.SDK.Types.Binary Signature);

    }


}
