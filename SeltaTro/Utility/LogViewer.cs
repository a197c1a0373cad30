using System;
using System.Windows.Forms;
using SeltaTro.Controls;

namespace SeltaTro.Utility
{
    public partial class LogViewer : AdminPanel
    {
  
        public LogViewer()
            : base()
        {
            InitializeComponent();
            // Index 0 is "All". The items are added in InitializeComponent, so this must run after
            // it.
            dateTimePicker1.Value = DateTime.Now;
            comboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// CLEAR deletes every stored event and empties the list.
        /// </summary>
        private void dataView1_ButtonClick(object sender, SeltaTro.DataControls.NavigatorButtonClickedArgs args)
        {
            if (args.ButtonType == SeltaTro.DataControls.DatabaseNavigator.NavigatorButton.Clear)
            {
                EventLog.ClearEvents();
                ShowEvents();
            }
        }

        private void imageButton1_Click(object sender, EventArgs e)
        {
            ShowEvents();
        }

        /// <summary>
        /// The events of the day picked, of the level picked; the combo's index is the level, 0
        /// shows every level.
        /// </summary>
        private void ShowEvents()
        {
            DateTime day = dateTimePicker1.Value.Date;
            EventLog.EventLevel level = (EventLog.EventLevel)comboBox1.SelectedIndex;
            dataView1.DataSource = EventLog.GetEvents(day, day.AddDays(1).AddTicks(-1)).FindAll(item => level == EventLog.EventLevel.lgNone || item.Level == level);
        }

     }
}
