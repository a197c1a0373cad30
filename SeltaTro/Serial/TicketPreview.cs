using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Serial;

namespace ZENDALIA_Controls.Printers
{
    /// <summary>
    /// Shows the preview image of a ticket, scrolled when it is larger than the control. It keeps
    /// the printer, copies, template and variables it was drawn from (Printer.ShowPreview sets
    /// them), so Print prints the ticket shown.
    /// </summary>
    public class TicketPreview : UserControl
    {
        private PictureBox pictureBox1;

        public TicketPreview()
        {
            pictureBox1 = new PictureBox();
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            AutoScroll = true;
            BackColor = Color.DimGray;
            Controls.Add(pictureBox1);
        }

        public Printer Printer { get; set; }
        public int Copies { get; set; }
        public string Format { get; set; }
        public Dictionary<string, object> Variables { get; set; }

        public Image Image
        {
            get { return pictureBox1.Image; }
            set { pictureBox1.Image = value; }
        }

        /// <summary>Prints the ticket shown on its printer.</summary>
        public void Print()
        {
            Printer.Print(Copies, Format, Variables);
        }
    }
}
