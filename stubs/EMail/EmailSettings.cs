// Stand-in for the SMTP settings of the device maker's mail library: the server the mail goes
// through, kept in the device's \NAND_Flash\Extern\EMail\EMail.config.
using System.IO;
using System.Xml.Serialization;

namespace EMail.Configuration
{
    public class EmailSettings
    {
        public const string FileName = @"\NAND_Flash\Extern\EMail\EMail.config";

        public string Server = "localhost";
        public int Port = 25;
        public string From = "device@localhost";
        public string UserName = string.Empty;
        public string Password = string.Empty;
        public bool EnableSsl;

        /// <summary>The stored settings, or the defaults when none are stored.</summary>
        public static EmailSettings Load()
        {
            if (!File.Exists(FileName))
                return new EmailSettings();
            using (FileStream file = File.OpenRead(FileName))
                return (EmailSettings)new XmlSerializer(typeof(EmailSettings)).Deserialize(file);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            using (FileStream file = File.Create(FileName))
                new XmlSerializer(typeof(EmailSettings)).Serialize(file, this);
        }
    }
}
