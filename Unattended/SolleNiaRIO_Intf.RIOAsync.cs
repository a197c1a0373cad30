/*
 * Declares the Begin/End asynchronous form of IScaleService, with one pair for each of its seven
 * operations. Begin methods take the synchronous arguments plus a callback and user state, and
 * they return an IAsyncResult. End methods accept that result. Only EndPing returns a value, the
 * bool result of Ping. ScaleService_AsyncProxy implements this interface.
 */
using System;
using RemObjects.SDK;

namespace Unattended
{
    public interface IScaleService_Async : RemObjects.SDK.IROService_Async
    {
        System.IAsyncResult BeginCompleteStep(string StationName, string Entry, System.AsyncCallback __Callback, object __UserData);
        void EndCompleteStep(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginResetStation(string StationName, System.AsyncCallback __Callback, object __UserData);
        void EndResetStation(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginPing(System.AsyncCallback __Callback, object __UserData);
        Boolean EndPing(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginConfirmSuccess(string StationName, System.AsyncCallback __Callback, object __UserData);
        void EndConfirmSuccess(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginCardScanned(int SiteCode, int AccessCode, string StationName, System.AsyncCallback __Callback, object __UserData);
        void EndCardScanned(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginCreditCard(string Track1, string Track2, string Track3, string StationName, System.AsyncCallback __Callback, object __UserData);
        void EndCreditCard(System.IAsyncResult __AsyncResult);

        /// <summary>
        /// Signature is sent as a Binary payload alongside the station name.
        /// </summary>
        System.IAsyncResult BeginSaveSignature(string StationName, RemObjects.SDK.Types.Binary Signature, System.AsyncCallback __Callback, object __UserData);
        void EndSaveSignature(System.IAsyncResult __AsyncResult);

    }
}
