/*
 * Shows and stores a port's connection settings: mode, host, port number, baud, parity and data
 * bits. LoadSettings fills the six controls from LocalSettings entries under KeyName, and
 * SaveSettings writes their current text back under the same names, so KeyName must be set before
 * either call.
 */
using System.Windows.Forms;
using SeltaTro.Utility;

namespace SeltaTro.Serial
{
    public partial class PortSettingsControl : UserControl
    {
        public PortSettingsControl()
        {
            InitializeComponent();
        }

        #region Functions

        /// <summary>
        /// The defaults are entries from the designer's lists (plus "0" for the port), so a first
        /// run shows COM mode, 9600 baud, no parity and db8.
        /// </summary>
        public void LoadSettings()
        {
            comboBox1.Text = LocalSettings.ReadString(KeyName, "Mode", "COM");
            editBox1.Text = LocalSettings.ReadString(KeyName, "IPAddress", string.Empty);
            editBox2.Text = LocalSettings.ReadString(KeyName, "Port", "0");
            comboBox2.Text = LocalSettings.ReadString(KeyName, "BaudRate", "9600");
            comboBox3.Text = LocalSettings.ReadString(KeyName, "Parity", "none");
            comboBox4.Text = LocalSettings.ReadString(KeyName, "DataWidth", "db8");
        }

        /// <summary>
        /// Uses the same six entry names that LoadSettings reads, so the values round-trip. Text is
        /// stored as shown and is not checked against the list items.
        /// </summary>
        public void SaveSettings()
        {
            LocalSettings.WriteString(KeyName, "Mode", comboBox1.Text);
            LocalSettings.WriteString(KeyName, "IPAddress", editBox1.Text);
            LocalSettings.WriteString(KeyName, "Port", editBox2.Text);
            LocalSettings.WriteString(KeyName, "BaudRate", comboBox2.Text);
            LocalSettings.WriteString(KeyName, "Parity", comboBox3.Text);
            LocalSettings.WriteString(KeyName, "DataWidth", comboBox4.Text);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Names the settings section that both LoadSettings and SaveSettings use.
        /// </summary>
        public string KeyName { get; set; }

        #endregion
    }
}
