/*
 * Declares the Begin/End asynchronous form of the unattended service contract, with one pair for
 * each operation of IUnattendedService. Each Begin method takes the same arguments as its
 * synchronous counterpart, plus a completion callback and caller state, and returns an
 * IAsyncResult. The matching End method takes that result and yields the operation's return value,
 * or nothing for void operations. Each End method must receive the result produced by its own
 * Begin call.
 */
using System;
using RemObjects.SDK.Types;

namespace SolleNia
{
    /// <summary>
    /// Extends RemObjects.SDK.IROService_Async, so any implementation can also be used wherever
    /// that base interface is expected.
    /// </summary>
    public interface IUnattendedService_Async : RemObjects.SDK.IROService_Async
    {
        /// <summary>
        /// Icon travels as a Binary payload, and __Callback and __UserData are carried through to
        /// the completion side.
        /// </summary>
        System.IAsyncResult BeginAddItem(string Caption, string Entry, Binary Icon, System.AsyncCallback __Callback, object __UserData);
        void EndAddItem(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginAddItems(string DisplayMember, string ValueMember, Binary Data, System.AsyncCallback __Callback, object __UserData);
        void EndAddItems(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginClearItems(System.AsyncCallback __Callback, object __UserData);
        void EndClearItems(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginConfigureClient(string Host, int Port, string StationName, System.AsyncCallback __Callback, object __UserData);
        void EndConfigureClient(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginConfirmEntries(Binary Entries, System.AsyncCallback __Callback, object __UserData);
        void EndConfirmEntries(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetEntry(System.AsyncCallback __Callback, object __UserData);
        /// <summary>
        /// EndGetEntry yields the string that GetEntry returns. EndGetMode and EndPing likewise
        /// carry the int and bool results.
        /// </summary>
        String EndGetEntry(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetMode(System.AsyncCallback __Callback, object __UserData);
        int EndGetMode(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginLoadCustomKeyboard(string Filename, System.AsyncCallback __Callback, object __UserData);
        void EndLoadCustomKeyboard(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginPing(System.AsyncCallback __Callback, object __UserData);
        Boolean EndPing(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginSelectKeyboard(int Keyboard, System.AsyncCallback __Callback, object __UserData);
        void EndSelectKeyboard(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginSetCaption(string Caption, System.AsyncCallback __Callback, object __UserData);
        void EndSetCaption(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginSetEntry(string Entry, System.AsyncCallback __Callback, object __UserData);
        void EndSetEntry(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginSetMode(int Mode, System.AsyncCallback __Callback, object __UserData);
        void EndSetMode(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginShowMessage(string Caption, string Msg, System.AsyncCallback __Callback, object __UserData);
        void EndShowMessage(System.IAsyncResult __AsyncResult);

    }
}
