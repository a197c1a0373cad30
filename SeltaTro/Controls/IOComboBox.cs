using System.Windows.Forms;
using ManagedFramework.Device.IO;

namespace SeltaTro.Controls
{
    /// <summary>
    /// A drop-down list of the device's I/O points of the kind Mode names; Value is the chosen
    /// point's name (empty when none is chosen, or when the name set is not on the list).
    /// </summary>
    public class IOComboBox : ComboBox
    {
        public enum IOType
        {
            Output,
        }

        private IOType _Mode;

        public IOComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Mode = IOType.Output;
        }

        public IOType Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                Items.Clear();
                Items.AddRange(IOManager.Outputs);
            }
        }

        public string Value
        {
            get { return SelectedItem == null ? string.Empty : (string)SelectedItem; }
            set { SelectedIndex = Items.IndexOf(value); }
        }
    }
}
