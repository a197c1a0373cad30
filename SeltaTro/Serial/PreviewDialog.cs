using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Serial;

namespace ZENDALIA_Controls.Printers
{
    /// <summary>
    /// Shows a ticket's preview full screen under a header: PRINT prints it and closes with OK,
    /// CLOSE closes with Cancel. One preview is open at a time; ClosePreview closes it from any
    /// thread.
    /// </summary>
    public class PreviewDialog : BaseDialog
    {
        private static PreviewDialog current;

        private TicketPreview ticketPreview1;

        public PreviewDialog()
        {
            HeaderControl header = new HeaderControl();
            header.Dock = DockStyle.Top;
            header.Size = new Size(640, 65);
            header.ShowCloseButton = false;
            header.Text = "Ticket Preview";

            ButtonBar buttons = new ButtonBar();
            buttons.Dock = DockStyle.Bottom;
            buttons.Size = new Size(640, 64);
            buttons.ButtonsPerPage = 2;
            buttons.AddItem("PRINT");
            buttons.AddItem("CLOSE");
            buttons.ButtonClick += delegate(ButtonBarItem item)
            {
                if (item.Caption == "PRINT")
                {
                    ticketPreview1.Print();
                    DialogResult = DialogResult.OK;
                }
                else
                    DialogResult = DialogResult.Cancel;
            };

            ticketPreview1 = new TicketPreview();
            ticketPreview1.Dock = DockStyle.Fill;
            Controls.Add(ticketPreview1);
            Controls.Add(buttons);
            Controls.Add(header);
            ClientSize = new Size(640, 480);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            Text = "Ticket Preview";
        }

        public static void ClosePreview()
        {
            PreviewDialog dialog = current;
            if (dialog != null && dialog.IsHandleCreated)
                dialog.Invoke(new MethodInvoker(dialog.Close));
        }

        public static DialogResult ShowPreview(Printer printer, int copies, string format, Dictionary<string, object> variables)
        {
            using (PreviewDialog dialog = new PreviewDialog())
            {
                printer.ShowPreview(dialog.ticketPreview1, copies, format, variables);
                current = dialog;
                try
                {
                    return dialog.ShowDialog();
                }
                finally
                {
                    current = null;
                }
            }
        }
    }
}
