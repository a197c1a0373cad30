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
    }
}
