// Stand-in for the SMTP settings form of the device maker's mail library: it shows the stored
// settings, and OK stores what was entered.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EMail.Configuration
{
    public class EmailForm : Form
    {
        private TextBox server = new TextBox();
        private TextBox port = new TextBox();
        private TextBox from = new TextBox();
        private TextBox userName = new TextBox();
        private TextBox password = new TextBox();
        private CheckBox enableSsl = new CheckBox();

        public EmailForm()
        {
            EmailSettings settings = EmailSettings.Load();
            Text = "E-Mail Server";
            ClientSize = new Size(400, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Add("Server", server, settings.Server, 0);
            Add("Port", port, settings.Port.ToString(), 1);
            Add("From", from, settings.From, 2);
            Add("User", userName, settings.UserName, 3);
            Add("Password", password, settings.Password, 4);
            password.UseSystemPasswordChar = true;
            enableSsl.Text = "SSL";
            enableSsl.Checked = settings.EnableSsl;
            enableSsl.Location = new Point(110, 175);
            Controls.Add(enableSsl);

            Button ok = new Button { Text = "OK", Name = "ok", DialogResult = DialogResult.OK, Location = new Point(110, 210) };
            Button cancel = new Button { Text = "Cancel", Name = "cancel", DialogResult = DialogResult.Cancel, Location = new Point(220, 210) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Add(string caption, TextBox box, string value, int row)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(10, 13 + row * 33), Size = new Size(95, 20) });
            box.Name = caption;
            box.Text = value;
            box.Location = new Point(110, 10 + row * 33);
            box.Size = new Size(280, 25);
            Controls.Add(box);
        }

        public static void ShowEmailConfigurationForm()
        {
            using (EmailForm form = new EmailForm())
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                EmailSettings settings = new EmailSettings();
                settings.Server = form.server.Text;
                settings.Port = Convert.ToInt32(form.port.Text);
                settings.From = form.from.Text;
                settings.UserName = form.userName.Text;
                settings.Password = form.password.Text;
                settings.EnableSsl = form.enableSsl.Checked;
                settings.Save();
            }
        }
    }
}
