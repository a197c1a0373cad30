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

        private void dataView1_ButtonClick(object sender, SeltaTro.DataControls.NavigatorButtonClickedArgs args)
        {
        }

        private void imageButton1_Click(object sender, EventArgs e)
        {
  
        }

     }
}
