using System.Text;

namespace SeltaTro.Serial
{
    public class StarTUP542 : PrinterDriver
    {
        private StringBuilder _Status = new StringBuilder();

        public StarTUP542(Printer printer)
            : base(printer)
        {
        }

        /// <summary>
        /// The base sequence runs first, so this command is the last thing sent for the job.
        /// </summary>
        public override void EndPrint()
        {
            base.EndPrint();
            Printer.Send("\u001Bd1");
        }

        /// <summary>
        /// ESC ACK SOH: the real-time status, answered at once in the automatic status format.
        /// </summary>
        public override void CheckStatus()
        {
            RequestStatus("\u001B\u0006\u0001");
        }

        /// <summary>
        /// The answer starts with a header of the form 0xx0xxx1 whose bits 5 and 3 to 1 give the
        /// answer's length in bytes (0x0F: 7, 0x23: 9); the status bytes that follow keep bit 0
        /// clear. In the third byte bit 3 is set when the printer is offline; in the sixth bit 2
        /// when the paper is near its end and bit 3 when it is out.
        /// </summary>
        public override void ProcessCharacter(char c)
        {
            if (_Status.Length == 0 && (c & 0x91) != 0x01)
                return;

            _Status.Append(c);
            int length = ((_Status[0] >> 2) & 0x08) | ((_Status[0] >> 1) & 0x07);
            if (_Status.Length < 6 || _Status.Length < length)
                return;

            IsOnline = (_Status[2] & 0x08) == 0;
            IsPaperLow = (_Status[5] & 0x04) != 0;
            IsPaperOut = (_Status[5] & 0x08) != 0;
            _Status.Length = 0;
            StatusAnswered();
        }
    }
}
