namespace SeltaTro.Serial
{
    public class EpsonTM295 : PrinterDriver
    {
        public EpsonTM295(Printer printer)
            : base(printer)
        { }

        public override void EndPrint()
        {
            base.EndPrint ();

            // Runs after base.EndPrint, so this finishing command follows whatever the base sends.
            Printer.Send("\x1bq");
        }

        /// <summary>
        /// DLE EOT 4: the paper sensor status, answered at once with one byte.
        /// </summary>
        public override void CheckStatus()
        {
            RequestStatus("\x10\x04\x04");
        }

        /// <summary>
        /// The answer has the form 0xx1xx10: bits 2 and 3 are set when the paper is near its end,
        /// bits 5 and 6 when it is out. Other bytes are no answer.
        /// </summary>
        public override void ProcessCharacter(char c)
        {
            if ((c & 0x93) != 0x12)
                return;

            IsOnline = true;
            IsPaperLow = (c & 0x0C) != 0;
            IsPaperOut = (c & 0x60) != 0;
            StatusAnswered();
        }
    }
}
