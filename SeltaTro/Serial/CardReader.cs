using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Ports;

namespace SeltaTro.Serial
{
    /// <summary>
    /// Allows access to the card that was swiped through the reader
    /// </summary>
    public class CardReader : UniPort
    {
        /// <summary>
        /// Cleared while a card is decoded and OnCardScanned runs, so characters arriving then are
        /// dropped. The finally in processCardInfo always sets it back.
        /// </summary>
        private bool CanScan = true;
        private string data;
        private IContainer components = null;

        #region PUBLIC DELEGATES

        /// <summary>
        /// Delegate for on card read
        /// </summary>
        /// <param name="sender">Object that is raising this event</param>
        public delegate void CardScanned(object sender);

        #endregion PUBLIC DELEGATES

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Access code that was just scanned
        /// </summary>
        public ulong AccessCode { get; protected set; }

        /// <summary>
        /// Model of card reader being used
        /// </summary>
        public CardReaderModel Model { get; set; }

        /// <summary>
        /// Site code that was just scanned
        /// </summary>
        public ulong SiteCode { get; protected set; }

        #endregion PUBLIC PROPERTIES

        #region PUBLIC EVENTS

        /// <summary>
        /// Raised when a card is swiped
        /// </summary>
        public event CardScanned OnCardScanned;

        #endregion PUBLIC EVENTS

        /// <summary>Ctr()</summary>
        public CardReader()
        {
            InitializeComponent();
        }

        /// <summary>Ctr()</summary>
        public CardReader(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        #region PUBLIC OVERRIDDEN METHODS

        /// <summary>
        /// 0x01 and 0x0A start a new card by clearing the buffer, and 0x02 and 0x0D decode what has
        /// been collected. The buffer is not cleared after decoding, so without a reset character
        /// later input appends to the old data. Before the first reset the buffer is null, which
        /// processCardInfo ignores.
        /// </summary>
        protected override void DoCharacterReceived(char c)
        {
            // if we are allowing scanning
            if (!CanScan)
                return;

            // start of card data resets the buffer, end of card data processes it
            switch (c)
            {
                case (char)0x01: // ^A
                case (char)0x0A: // newline
                    data = string.Empty;
                    break;

                // start of text
                case (char)0x02:
                    processCardInfo(data);
                    break;

                // a carriage return
                case (char)0x0D: // ^M
                    processCardInfo(data);
                    break;

                default:

                    // add the char that was read from the port
                    data += c;
                    break;
            }
        }

        #endregion PUBLIC OVERRIDDEN METHODS

        #region PROTECTED METHODS

        /// <summary>
        /// Needs at least 12 leading hex digits, or Substring or Convert throws. Twelve hex digits
        /// are 48 bits and always fit in a ulong.
        /// </summary>
        private ulong CardData(string Data)
        {
            // take the first 12 hex characters
            string hexCard = Data.Substring(0, 12);

            // convert hex to a number
            ulong card = Convert.ToUInt64(hexCard, 16);

            return card;
        }

        /// <summary>Decode the data from the card</summary>
        /// <param name="Data">Data that was obtaiend from the card</param>
        /// <returns>Access code from card</returns>
        protected virtual ulong DecodeAccessCode(string Data)
        {
            // only Process Site Code if Valid Card read
            if (Data.Length == 14)
            {
                // Any length other than 14 returns 0, the same as a real code of 0.
                ulong card = CardData(Data);

                // drop the lowest bit
                card >>= 1;
                // The access code is bits 1 to 16 of the 48-bit value. Example: a card value of
                // 0x20003 shifts to 0x10001 and masks to 1.
                return card & 0x0000FFFF; // keep the lowest 16 bits
            }
            else
                return 0;
        }

        /// <summary>Decode the data from the card</summary>
        /// <param name="Data">Data that was obtaiend from the card</param>
        /// <returns>Site Code from card</returns>
        protected virtual ulong DecodeSiteCode(string Data)
        {
            // only Process Site Code if Valid Card read
            if (Data.Length == 14)
            {
                ulong card = CardData(Data);

                // shift so that we get only the data we want
                card >>= 17;
                // The site code is bits 17 to 20; the same 0x20003 gives 1.
                return card & 0x000F; // keep the lowest 4 bits
            }
            else
                return 0;
        }

        private void processCardInfo(string RFIDcode)
        {
            try
            {
                if (string.IsNullOrEmpty(RFIDcode))
                    return;

                CanScan = false;

                Trace.WriteLine(RFIDcode);

                // This model sends a decimal number: the whole string is parsed and only the low
                // 16 bits are kept. Non-digit input throws, and the exception leaves
                // DoCharacterReceived after CanScan is restored.
                if (Model == CardReaderModel.Chinese)
                {
                    SiteCode = 0;
                    AccessCode = Convert.ToUInt64(RFIDcode) & 0x0000FFFF;
                }
                else
                {
                    SiteCode = DecodeSiteCode(RFIDcode);
                    AccessCode = DecodeAccessCode(RFIDcode);
                }
                DoCardScanned();
            }
            finally
            {
                CanScan = true;
            }
        }

        /// <summary>
        /// Handler exceptions are traced rather than rethrown, so they do not propagate into
        /// character reception.
        /// </summary>
        protected virtual void DoCardScanned()
        {
            try
            {
                if (OnCardScanned != null)
                    OnCardScanned(this);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion PROTECTED METHODS
    }
}
