/*
 * Edits and stores the Magtek connection settings under the "Magtek" section of LocalSettings.
 * MagtekSettings_OnShown fills four combo boxes and two text boxes from stored values, falling
 * back to fixed defaults. The two buttons open the on-screen keyboard to edit the host and port
 * text. MagtekSettings_OnSave writes all six values back under the same keys that
 * MagtekSettings_OnShown reads.
 */
namespace SolleNia.Admin
{
    using SeltaTro.Controls;
    using SeltaTro.Forms;
    using SeltaTro.Utility;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class MagtekSettings : AdminPanel
    {
        private Button button1;
        private Button button2;
        private ComboBox comboBox2;
        private ComboBox comboBox3;
        private ComboBox comboBox4;
        private ComboBox comboBox5;
        private IContainer components;
        private Label3D label3D2;
        private Label3D label3D3;
        private Label3D label3D4;
        private Label3D label3D5;
        private Label3D label3D6;
        private Label3D label3D7;
        private Panel panel3;
        private TextBox textBox1;
        private TextBox textBox2;

        public MagtekSettings()
        {
            this.InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string Value = this.textBox1.Text;
            // Value goes in as the current text, and whatever it holds after the dialog returns
            // replaces that text.
            KeyboardDialog.GetStringValue("Host IP Address", ref Value);
            this.textBox1.Text = Value;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            int Value = 0;
            if (!string.IsNullOrEmpty(this.textBox2.Text))
            {
                // Empty text, or text that is not an integer, starts the editor at 0.
                int.TryParse(this.textBox2.Text, out Value);
            }
            KeyboardDialog.GetIntegerValue("Port Number", ref Value);
            // The text is rewritten in integer form, so input such as "abc" becomes "0" here
            // unless the dialog changes it.
            this.textBox2.Text = Value.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void MagtekSettings_OnSave()
        {
            // Combo boxes are stored by SelectedIndex, not by item text, so reordering their items
            // changes what saved values mean; no selection stores -1.
            LocalSettings.WriteInt("Magtek", "Mode", this.comboBox2.SelectedIndex);
            LocalSettings.WriteString("Magtek", "Host", this.textBox1.Text);
            LocalSettings.WriteString("Magtek", "Port", this.textBox2.Text);
            LocalSettings.WriteInt("Magtek", "Baud", this.comboBox3.SelectedIndex);
            LocalSettings.WriteInt("Magtek", "Parity", this.comboBox4.SelectedIndex);
            LocalSettings.WriteInt("Magtek", "Bits", this.comboBox5.SelectedIndex);
        }

        private void MagtekSettings_OnShown()
        {
            // A stored index outside a combo box's item range makes the SelectedIndex assignment
            // throw ArgumentOutOfRangeException.
            this.comboBox2.SelectedIndex = LocalSettings.ReadInt("Magtek", "Mode", 0);
            this.textBox1.Text = LocalSettings.ReadString("Magtek", "Host", string.Empty);
            // The port is kept as a string, with default "3", unlike the integer-index settings
            // around it.
            this.textBox2.Text = LocalSettings.ReadString("Magtek", "Port", "3");
            this.comboBox3.SelectedIndex = LocalSettings.ReadInt("Magtek", "Baud", 5);
            this.comboBox4.SelectedIndex = LocalSettings.ReadInt("Magtek", "Parity", 0);
            this.comboBox5.SelectedIndex = LocalSettings.ReadInt("Magtek", "Bits", 1);
        }
    }
}
