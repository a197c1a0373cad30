/*
 * Keeps two zero-monitor settings, an on/off flag and a weight threshold, in LocalSettings under
 * the "ZeroStateControl" section, and lets an admin panel edit them. Other code can read the
 * static properties, but only the panel writes them. OnShown loads the stored values into the
 * switch and the edit box, and OnSave writes them back.
 */
using System;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Utility;

namespace SolleNia.Admin
{
    public partial class ZeroStateControl : AdminPanel
    {
        #region properties
        public static bool Enabled
        {
            get { return LocalSettings.ReadBool("ZeroStateControl", "Enabled", false); }
            private set { LocalSettings.WriteBool("ZeroStateControl", "Enabled", value); }
        }
        public static double WeightThreshold
        {
            get { return LocalSettings.ReadDouble("ZeroStateControl", "WeightThreshold", 1000); }
            private set { LocalSettings.WriteDouble("ZeroStateControl", "WeightThreshold", value); }
        }
        #endregion

        #region constructors
        public ZeroStateControl()
        {
            InitializeComponent();
        }
        #endregion

        #region event-handling
        private void ZeroStateControl_OnSave()
        {
            Enabled = (slideSwitchEnabled.State == SlideSwitch.SwitchState.ON);
            double threshold;
            // Text that does not parse, such as "abc", leaves the stored threshold unchanged,
            // while "12.5" stores 12.5; the switch state is saved either way.
            if (double.TryParse(editBoxWeightThreshold.Text, out threshold))
            {
                WeightThreshold = threshold;
            }
        }
        private void ZeroStateControl_OnShown()
        {
            if (Enabled)
            {
                slideSwitchEnabled.State = SlideSwitch.SwitchState.ON;
            }
            else
            {
                slideSwitchEnabled.State = SlideSwitch.SwitchState.OFF;
            }

            editBoxWeightThreshold.Text = WeightThreshold.ToString();
        }
        #endregion
    }
}
