using System;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;

namespace SeltaTro.Forms
{
    /// <summary>
    /// Shows an AdminPanel modally under a header with its caption and icon: the panel loads its
    /// settings when the dialog is shown, OK saves them, CANCEL drops them and HELP shows the
    /// panel's help text.
    /// </summary>
    public static class PopupDlg
    {
        /// <summary>
        /// Creates a panel of the given type, shows it and disposes it.
        /// </summary>
        public static void ShowPanel(Type panelType)
        {
            using (AdminPanel panel = (AdminPanel)Activator.CreateInstance(panelType))
            {
                ShowPanel(panel);
            }
        }

        /// <summary>
        /// Shows the caller's panel; the caller disposes it.
        /// </summary>
        public static void ShowPanel(AdminPanel panel)
        {
            using (BaseDialog dlg = new BaseDialog())
            {
                HeaderControl header = new HeaderControl();
                header.Dock = DockStyle.Top;
                header.Size = new Size(640, 65);
                header.ShowCloseButton = false;
                header.Text = panel.Caption;
                header.Icon = panel.Icon;

                ButtonBar buttons = new ButtonBar();
                buttons.Dock = DockStyle.Bottom;
                buttons.Size = new Size(640, 64);
                buttons.ButtonsPerPage = 3;
                buttons.AddItem("OK");
                buttons.AddItem("CANCEL");
                buttons.AddItem("HELP");
                buttons.ButtonClick += delegate(ButtonBarItem item)
                {
                    switch (item.Caption)
                    {
                        case "OK":
                            panel.Save();
                            dlg.DialogResult = DialogResult.OK;
                            break;
                        case "CANCEL":
                            panel.Cancel();
                            dlg.DialogResult = DialogResult.Cancel;
                            break;
                        default:
                            MessageDialog.ShowMessage(panel.Caption, panel.GetHelp());
                            break;
                    }
                };

                panel.Dock = DockStyle.Fill;
                dlg.Controls.Add(panel);
                dlg.Controls.Add(buttons);
                dlg.Controls.Add(header);
                dlg.ClientSize = new Size(640, 480);
                dlg.ControlBox = false;
                dlg.FormBorderStyle = FormBorderStyle.None;
                dlg.WindowState = FormWindowState.Maximized;
                dlg.Text = panel.Caption;
                dlg.OnShown += delegate(object sender) { panel.Load(); };
                dlg.ShowDialog();
                dlg.Controls.Remove(panel);
            }
        }
    }
}
