/*
 * Loads the scale connection settings into the controls when the panel is shown and writes them
 * back on save, all under the "ScalePort" section of LocalSettings. Combo boxes are saved by
 * selected index rather than text, so the Items order set in the designer decides what each stored
 * number means. The connection fields in panel3 show only when the viewer choice is index 1,
 * "Remote Scale".
 */
using System;

using SeltaTro.Utility;
using SeltaTro.Controls;
using SeltaTro;

namespace SolleNia.Admin
{
    public partial class ScaleViewerSettings : AdminPanel
    {
        public ScaleViewerSettings()
            : base()
        {
            InitializeComponent();


        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting comboBox1.SelectedIndex in OnShown raises this handler, so visibility
            // follows the loaded value as well as user picks.
            panel3.Visible = (comboBox1.SelectedIndex == 1);
        }

        void ScaleViewerSettings_OnSave()
        {
            // An empty selection saves -1, and reordering the designer Items would change what
            // saved indexes mean.
            LocalSettings.WriteInt("ScalePort", "Panel", comboBox1.SelectedIndex);
            LocalSettings.WriteInt("ScalePort", "Mode", comboBox2.SelectedIndex);
            LocalSettings.WriteString("ScalePort", "Host", textBox1.Text);
            LocalSettings.WriteString("ScalePort", "Port", textBox2.Text);
            LocalSettings.WriteInt("ScalePort", "Baud", comboBox3.SelectedIndex);
            LocalSettings.WriteInt("ScalePort", "Parity", comboBox4.SelectedIndex);
            LocalSettings.WriteInt("ScalePort", "Bits", comboBox5.SelectedIndex);
            LocalSettings.WriteInt("ScalePort", "Format", comboBox6.SelectedIndex);
            panel3.Visible = (comboBox1.SelectedIndex == 1);

        }

        void ScaleViewerSettings_OnShown()
        {
            comboBox1.SelectedIndex = LocalSettings.ReadInt("ScalePort", "Panel", 0);
            comboBox2.SelectedIndex = LocalSettings.ReadInt("ScalePort", "Mode", 0);
            textBox1.Text = LocalSettings.ReadString("ScalePort", "Host", string.Empty);
            // Host and port are kept as text; the port default "3" is a string too.
            textBox2.Text = LocalSettings.ReadString("ScalePort", "Port", "3");
            // Index 5 is "9600" baud, as the kiosk reads it; the Bits default, index 1, is "8".
            comboBox3.SelectedIndex = LocalSettings.ReadInt("ScalePort", "Baud", 5);
            comboBox4.SelectedIndex = LocalSettings.ReadInt("ScalePort", "Parity", 0);
            comboBox5.SelectedIndex = LocalSettings.ReadInt("ScalePort", "Bits", 1);
            comboBox6.SelectedIndex = LocalSettings.ReadInt("ScalePort", "Format", 0);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string value = textBox1.Text;
            SeltaTro.Forms.KeyboardDialog.GetStringValue("Host IP Address", ref value);
            textBox1.Text = value;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            int value = 0;
            // Empty or non-numeric text, such as "COM3", starts the dialog at 0.
            if (!string.IsNullOrEmpty(textBox2.Text))
            {
                if (!int.TryParse(textBox2.Text, out value))
                    value = 0;
            }
            SeltaTro.Forms.KeyboardDialog.GetIntegerValue("Port Number", ref value);
            // The text box always gets digits back, whatever the dialog left in value.
            textBox2.Text = value.ToString();
        }
    }
}
