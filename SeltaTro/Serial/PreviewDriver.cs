using System;
using System.Collections.Generic;
using System.Drawing;
using SeltaTro.Serial;

namespace ZENDALIA_Controls.Printers
{
    /// <summary>
    /// A driver that draws the ticket's text into a bitmap instead of sending it to the printer:
    /// each character goes into the current line, a carriage return or line feed starts the next
    /// one, other control characters (printer commands) are left out. EndPrint draws the lines
    /// black on white in a fixed-pitch font into Ticket, as wide as the longest line.
    /// </summary>
    public class PreviewDriver : PrinterDriver
    {
        private const int Margin = 4;

        private List<string> lines = new List<string>();
        private string line = string.Empty;
        private Bitmap _Ticket;

        public PreviewDriver(Printer printer)
            : base(printer)
        {
        }

        /// <summary>The drawn ticket; set by EndPrint.</summary>
        public Bitmap Ticket
        {
            get { return _Ticket; }
        }

        public override void BeginPrint()
        {
            lines.Clear();
            line = string.Empty;
        }

        public void DrawText(string text)
        {
            foreach (char c in text)
                DrawChar(c);
        }

        public void DrawChar(char c)
        {
            if (c == '\r' || c == '\n')
            {
                lines.Add(line);
                line = string.Empty;
            }
            else if (!Char.IsControl(c))
                line += c;
        }

        public override void EndPrint()
        {
            if (line.Length > 0)
                DrawChar('\r');

            using (Font font = new Font(FontFamily.GenericMonospace, 10F))
            {
                int width = 100;
                int height;
                using (Bitmap measure = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(measure))
                {
                    foreach (string text in lines)
                        width = Math.Max(width, (int)Math.Ceiling(g.MeasureString(text, font).Width) + 2 * Margin);
                    height = Math.Max(1, lines.Count) * font.Height + 2 * Margin;
                }

                if (_Ticket != null)
                    _Ticket.Dispose();
                _Ticket = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(_Ticket))
                {
                    g.Clear(Color.White);
                    for (int i = 0; i < lines.Count; i++)
                        g.DrawString(lines[i], font, Brushes.Black, Margin, Margin + i * font.Height);
                }
            }
        }

        public override void Dispose()
        {
            if (_Ticket != null)
                _Ticket.Dispose();
            _Ticket = null;
            base.Dispose();
        }
    }
}
