namespace SeltaTro.Serial
{
    public class StarTUP542 : PrinterDriver
    {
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
    }
}
