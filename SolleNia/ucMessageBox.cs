/*
 * Presents a caption, a message and a row of answer buttons. A button press sends that button's
 * Value to Controller.MainForm.CompleteStep, while a click on the header icon calls ResetStation.
 * The buttons come either from the Items setter or from AddItems, which builds them from a
 * DataTable. Both paths end in RefreshMenu, which rebuilds the button bar from Items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using System.Diagnostics;

namespace SolleNia
{
    public partial class ucMessageBox : UserControl
    {
        delegate void MethodInvoker();
        private List<ButtonBarItem> _Items = new List<ButtonBarItem>();

        public string Caption
        {
            get { return headerControl1.Text; }

            set { headerControl1.Text = value; }
        }

        /// <summary>
        /// Maps to the centre label rather than to the control's own text.
        /// </summary>
        public string Text
        {
            get { return label3D1.Text; }

            set { label3D1.Text = value; }
        }

        public List<ButtonBarItem> Items
        {
            get { return _Items; }

            // Assigning a new list redraws the buttons at once; changing the list in place has no
            // visible effect until RefreshMenu is called.
            set { _Items = value; RefreshMenu(); }
        }

        public ucMessageBox()
	    {
		    InitializeComponent();
            headerControl1.Icon = SolleNia.Properties.Resources.home_48;
	    }

        public void RefreshMenu()
        {
            // When called off the UI thread, the rebuild is queued with BeginInvoke, and this call
            // returns before the rebuild runs.
            if (this.InvokeRequired)
            {
                this.BeginInvoke( new MethodInvoker( RefreshMenu ) );
            }
            else
            {
                buttonBar1.Items.Clear();
                buttonBar1.AddItems( Items );
                // Sets one page to hold the whole set, so every button is shown at once.
                buttonBar1.ButtonsPerPage = Items.Count;
                buttonBar1.Refresh();
            }
        }

        public void AddItems(string DisplayMember, string ValueMember, DataTable Data)
        {
            try
            {
                // Clears whatever list Items currently holds, including a list that a caller
                // assigned.
                Items.Clear();

                ButtonBarItem item;

                foreach (DataRow row in Data.Rows)
                {
                    item = new ButtonBarItem();

                    // A null cell becomes the caption "Empty" or an empty Value instead of causing
                    // a failure.
                    if (!row.IsNull( DisplayMember ))
                        item.Caption = row[DisplayMember].ToString();
                    else
                        item.Caption = "Empty";

                    if (!row.IsNull( ValueMember ))
                        item.Value = row[ValueMember].ToString();
                    else
                        item.Value = string.Empty;

                    Trace.WriteLine( String.Format( "{0} ('{1}')", item.Caption, item.Value.ToString() ) );

                    Items.Add( item );
                }

                RefreshMenu();
            }
            catch (Exception exc)
            {
                // A failure partway through the table is only traced. The rows added so far stay
                // in Items, but RefreshMenu is skipped, so the bar keeps showing the old buttons.
                Trace.WriteLine( exc.ToString() );
            }
        }

        private void buttonBar1_ButtonClick(ButtonBarItem item)
        {
            if (Controller.MainForm != null)
            {
                string row = item.Value.ToString();
                Controller.MainForm.CompleteStep( row );
            }
        }

        private void headerControl1_OnIconClicked()
        {
            Controller.MainForm.ResetStation();
        }
    }
}
