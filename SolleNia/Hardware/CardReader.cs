/*
 * Turns characters arriving on a serial port into card scans. DoCharacterReceived collects the
 * characters between framing marks into a buffer, and a closing mark hands that buffer to
 * processCardInfo. processCardInfo fills SiteCode and AccessCode, by decimal parsing for the
 * Chinese model and by hex bit decoding for any other model. It then raises OnCardScanned through
 * DoCardScanned. The event carries only the sender, so handlers read the codes from this reader's
 * properties.
 */
using System;
using SeltaTro.Serial;
using System.Diagnostics;

namespace SolleNia.Hardware
{
    public class CardReader : UniPort
    {
        private System.ComponentModel.IContainer components = null;

        public delegate void CardScanned(object sender);
        public event CardScanned OnCardScanned;

        private string data;
        /// <summary>
        /// Set to false for the whole of processCardInfo and restored in its finally block;
        /// characters that arrive while it is false are dropped.
        /// </summary>
        private Boolean CanScan = true;

        public UInt64 AccessCode { get;protected set; }
        public CardReaderModel Model { get; set; }
        public UInt64 SiteCode { get; protected set; }

        public CardReader()
            : base()
        {
            InitializeComponent();
        }

        public CardReader(System.ComponentModel.IContainer container) : base()
        {
            // Registering with the container lets the container dispose this reader along with its
            // other components.
            container.Add( this );
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        protected override void DoCharacterReceived(char c)
        {
            if (CanScan)
            {
                // The buffer is not cleared after a closing mark; only a following LF or SOH
                // clears it. On the first frame data is null, which += treats as an empty string.
                switch (c)
                {
                    case '\x1': // Start of Header
                    case '\n':
                        data = string.Empty;
                        break;

                    case '\r':
                    case '\x2': // Start of Text
                        processCardInfo( data );
                        break;

                    default:
                        data += c;
                        break;
                }
            }
        }

        /// <summary>
        /// Parses the first 12 characters as hex into a value of up to 48 bits; the last two
        /// characters of a 14-character string are ignored, and non-hex text throws.
        /// </summary>
        private ulong CardData(string Data)
        {
            string rfid_site = Data.Substring( 0, 12 );
            UInt64 rfid_code = Convert.ToUInt64( rfid_site, 16 );

            return rfid_code;
        }

        protected virtual UInt64 DecodeAccessCode(string Data)
        {
            if (Data.Length == 14)
            {
                UInt64 val = CardData( Data );
                // Keeps bits 1 to 16. For hex 000000020003 (0x20003), shifting by 1 gives 0x10001
                // and the mask leaves 1.
                val >>= 1;

                return val & 0xFFFF;
            }
            return 0;
        }

        protected virtual UInt64 DecodeSiteCode(string Data)
        {
            if (Data.Length == 14)
            {
                UInt64 val = CardData( Data );
                // Keeps bits 17 to 20. The same 0x20003 shifted by 17 gives 1, so the site code is
                // 1. Both decoders return 0 for any length other than 14.
                val >>= 17;

                return val & 0xF;
            }
            return 0;
        }

        private void processCardInfo(string RFIDcode)
        {
            // Parse errors are not caught here and escape to the caller, but the finally block
            // still re-enables scanning.
            try
            {
                // A closing mark with nothing buffered raises no event.
                if (string.IsNullOrEmpty( RFIDcode ))
                {
                    // nothing to do
                    return;
                }

                CanScan = false;

                // debugging code to see what the raw RFID card looks like
                Trace.WriteLine( RFIDcode );

                if (Model == CardReaderModel.Chinese)
                {
                    SiteCode = 0;
                    // Parses decimal text, not hex, and keeps only the low 16 bits, so "70000"
                    // becomes 4464.
                    AccessCode = (Convert.ToUInt64( RFIDcode ) & 0xFFFF);
                }
                else
                {
                    SiteCode = DecodeSiteCode( RFIDcode );
                    AccessCode = DecodeAccessCode( RFIDcode );
                }

                DoCardScanned();
            }
            finally
            {
                CanScan = true;
            }
        }

        protected virtual void DoCardScanned()
        {
            // Exceptions thrown by handlers are traced and swallowed, so they never reach the
            // character-processing path.
            try
            {
                if (OnCardScanned != null)
                    OnCardScanned( this );
            }
            catch (Exception exc)
            {
                Trace.WriteLine( exc.ToString() );
            }
        }
    }
}
