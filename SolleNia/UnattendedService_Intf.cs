/*
 * Declares the synchronous unattended service contract: fourteen operations over strings, ints and
 * Binary payloads, of which only GetEntry, GetMode and Ping return values.
 */
using RemObjects.SDK.Types;

namespace SolleNia
{
    public interface IUnattendedService : RemObjects.SDK.IROService
    {
        void AddItem(string Caption, string Entry, Binary Icon);
        void AddItems(string DisplayMember, string ValueMember, Binary Data);
        void ClearItems();
        void ConfigureClient(string Host, int Port, string StationName);
        void ConfirmEntries(Binary Entries);
        string GetEntry();
        int GetMode();
        void LoadCustomKeyboard(string Filename);
        bool Ping();
        void SelectKeyboard(int Keyboard);
        void SetCaption(string Caption);
        void SetEntry(string Entry);
        void SetMode(int Mode);
        void ShowMessage(string Caption, string Msg);
    }

    namespace Hardware
    {
        /// <summary>
        /// Chinese and HID take the default values 0 and 1 in declaration order, so reordering them
        /// changes any stored or sent integer.
        /// </summary>
        public enum CardReaderModel
        {
            Chinese, HID
        }
    }

}
