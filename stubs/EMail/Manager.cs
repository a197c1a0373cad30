// Stand-in for the device maker's mail library (EMail.Client.Manager), which the printer's
// paper alerts and PrinterStatusEmail's test button call. It sends through System.Net.Mail to the
// SMTP server stored by EmailForm.
using System.Net;
using System.Net.Mail;
using EMail.Configuration;

namespace EMail.Client
{
    public static class Manager
    {
        public static void SendEmail(string[] to, string[] cc, string[] bcc, string subject, string body)
        {
            EmailSettings settings = EmailSettings.Load();
            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress(settings.From);
                foreach (string address in to)
                    message.To.Add(address);
                foreach (string address in cc)
                    message.CC.Add(address);
                foreach (string address in bcc)
                    message.Bcc.Add(address);
                message.Subject = subject;
                message.Body = body;

                using (SmtpClient client = new SmtpClient(settings.Server, settings.Port))
                {
                    client.EnableSsl = settings.EnableSsl;
                    if (!string.IsNullOrEmpty(settings.UserName))
                        client.Credentials = new NetworkCredential(settings.UserName, settings.Password);
                    client.Send(message);
                }
            }
        }
    }
}
