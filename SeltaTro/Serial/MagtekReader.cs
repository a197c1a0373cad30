using System;
using System.Diagnostics;

namespace SeltaTro.Serial
{
    /// <summary>
    /// Reads the tracks of a card through a Magtek card reader. The reader sends each track between
    /// a start sentinel ('%' for track 1, ';' for track 2 and then track 3, '+' for track 3) and the
    /// end sentinel '?', and a carriage return after the last track. A track it could not read comes
    /// as "E".
    /// </summary>
    public class MagtekReader : UniPort
    {
        /// <summary>
        /// The card being received; null while no card is present.
        /// </summary>
        private string data;

        #region PUBLIC DELEGATES

        /// <summary>
        /// State of the reader
        /// </summary>
        public enum ReaderState
        {
            /// <summary>No card in the reader.</summary>
            NOCARD,
            /// <summary>A card is being read.</summary>
            CARDPRESENT
        }

        /// <summary>
        /// Delegate for a change of the reader's state
        /// </summary>
        /// <param name="sender">Object that is raising this event</param>
        /// <param name="State">The new state</param>
        public delegate void ReaderStateChanged(object sender, ReaderState State);

        /// <summary>
        /// Delegate for on card read
        /// </summary>
        /// <param name="sender">Object that is raising this event</param>
        public delegate void CardScanned(object sender);

        #endregion PUBLIC DELEGATES

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Track 1 of the last card, without its sentinels; empty if it was not read
        /// </summary>
        public string Track1 { get; protected set; }

        /// <summary>
        /// Track 2 of the last card, without its sentinels; empty if it was not read
        /// </summary>
        public string Track2 { get; protected set; }

        /// <summary>
        /// Track 3 of the last card, without its sentinels; empty if it was not read
        /// </summary>
        public string Track3 { get; protected set; }

        #endregion PUBLIC PROPERTIES

        #region PUBLIC EVENTS

        /// <summary>
        /// Raised when a card arrives (CARDPRESENT) and when it has been read (NOCARD)
        /// </summary>
        public event ReaderStateChanged OnStateChanged;

        /// <summary>
        /// Raised when a card has been read; the tracks are in Track1, Track2 and Track3
        /// </summary>
        public event CardScanned OnCardScanned;

        /// <summary>
        /// Raised when no track of a card could be read
        /// </summary>
        public event CardScanned OnFailedRead;

        #endregion PUBLIC EVENTS

        #region PUBLIC OVERRIDDEN METHODS

        /// <summary>
        /// A start sentinel begins a card, a carriage return ends it; other characters between
        /// cards are dropped.
        /// </summary>
        protected override void DoCharacterReceived(char c)
        {
            if (data == null)
            {
                if (c != '%' && c != ';' && c != '+')
                    return;

                data = string.Empty;
                DoStateChanged(ReaderState.CARDPRESENT);
            }

            if (c == '\r')
            {
                processCard(data);
                data = null;
                DoStateChanged(ReaderState.NOCARD);
            }
            else
                data += c;
        }

        #endregion PUBLIC OVERRIDDEN METHODS

        #region PROTECTED METHODS

        private void processCard(string card)
        {
            string[] tracks = { string.Empty, string.Empty, string.Empty };
            int track = -1;
            string value = null;

            foreach (char c in card)
            {
                if (value == null)
                {
                    // between tracks only a start sentinel counts
                    if (c == '%')
                        track = 0;
                    else if (c == ';')
                        track = track >= 1 ? 2 : 1;
                    else if (c == '+')
                        track = 2;
                    else
                        continue;

                    value = string.Empty;
                }
                else if (c == '?')
                {
                    if (value != "E")
                        tracks[track] = value;
                    value = null;
                }
                else
                    value += c;
            }

            Track1 = tracks[0];
            Track2 = tracks[1];
            Track3 = tracks[2];

            Trace.WriteLine(string.Format("Magtek tracks: {0}|{1}|{2}", Track1, Track2, Track3));

            if (Track1.Length == 0 && Track2.Length == 0 && Track3.Length == 0)
                DoCardScanned(OnFailedRead);
            else
                DoCardScanned(OnCardScanned);
        }

        /// <summary>
        /// Handler exceptions are traced rather than rethrown, so they do not propagate into
        /// character reception.
        /// </summary>
        protected virtual void DoCardScanned(CardScanned handler)
        {
            try
            {
                if (handler != null)
                    handler(this);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Handler exceptions are traced rather than rethrown.
        /// </summary>
        protected virtual void DoStateChanged(ReaderState State)
        {
            try
            {
                if (OnStateChanged != null)
                    OnStateChanged(this, State);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion PROTECTED METHODS
    }
}
