/*
 * A touch list picker: a data table is shown sorted in a list box, narrowed as text builds up in a
 * search box, and the chosen row's value is handed to Controller.MainForm.CompleteStep. Callers on
 * other threads go through ClearItems or AddItems, which re-post themselves onto the control's
 * thread with BeginInvoke. Side-keyboard keys are written into SearchBox, and its TextChanged
 * handler calls ShowItems to rebuild the row filter. OK or ENTER accepts the selection, while
 * CANCEL and the header icon call ResetStation.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SeltaTro.Controls;

namespace SolleNia
{
    public partial class ucList : UserControl
    {
        private delegate void MethodInvoker();
        private delegate void AddItemInvoker(string DisplayMember, string ValueMember, DataTable Data);

        private DataTable Data;
        private String DisplayMember;
        private String ValueMember;
        private DataView View;

        public String Caption
        {
            get { return headerControl1.Text; }
            set { headerControl1.Text = value; }
        }


        public ucList()
        {
            InitializeComponent();
            
            try
            {
                ButtonBar.AddItem("OK");
                ButtonBar.AddItem("CANCEL");
                ButtonBar.ButtonsPerPage = 2;

                // The embedded layout is looked up under the module name with its extension
                // replaced by a bare period, so a module "App.dll" gives "App.SIDEKEYBOARD.kb". A
                // layout file on flash, if present, is loaded afterwards and so takes precedence.
                // Any exception skips the remaining steps and is only traced.
                Assembly asm = Assembly.GetExecutingAssembly();
                String kbname = String.Format("{0}SIDEKEYBOARD.kb", Path.ChangeExtension(asm.ManifestModule.Name, ""));

                Stream s = asm.GetManifestResourceStream(kbname);
                if (s != null)
                {
                    this.Keyboard.LoadFromStream(s);
                }

                headerControl1.Icon = Properties.Resources.home_48;

                String kbfile = @"\NAND_FLASH\EXTERN\KEYBOARDS\SIDEKEYBOARD.KB";
                if (File.Exists(kbfile))
                {
                    Keyboard.LoadFromFile(kbfile);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            
            
        }

        public void ClearItems()
        {
            if (ListBox.InvokeRequired)
            {
                // BeginInvoke returns at once, so the clear runs later on the control's thread and
                // has not yet happened when this call returns.
                BeginInvoke(new MethodInvoker(ClearItems), null);
                return;
            }

            if (View != null)
            {
                View.Dispose();
                View = null;
            }

            if (Data != null)
            {
                Data.Dispose();
                Data = null;
            }

            ListBox.DataSource = null;
        }

        public void AddItems(String DisplayMember, String ValueMember, DataTable Data)
        {
            if (SearchBox.InvokeRequired)
            {
                AddItemInvoker i = new AddItemInvoker(AddItems);
                // The table is copied before posting so the queued call works on its own snapshot
                // rather than the caller's table; the UI-thread pass copies it once more.
                BeginInvoke(i, new object[] { DisplayMember, ValueMember, Data.Copy() });
                return;
            }

            this.ClearItems();

            this.Data = Data.Copy();
            this.DisplayMember = DisplayMember;
            this.ValueMember = ValueMember;


            View = new DataView(this.Data);
            View.Sort = String.Format("{0} ASC", DisplayMember);

            this.SearchBox.Text = string.Empty;

            //display the items;
            ShowItems();
        }



        private void ShowItems()
        {
            try
            {
                if (Data == null)
                {
                    return;
                }

                // The list is detached before the filter changes and rebound afterwards. If
                // building the filter throws, the filter is reset to show every row.
                ListBox.DataSource = null;

                if (String.IsNullOrEmpty(SearchBox.Text))
                {
                    View.RowFilter = String.Empty;
                }
                else
                {
                    // The text may match anywhere in the display column, and the column is
                    // converted to string so numeric columns can be searched too; typing "12"
                    // keeps every row whose display value contains 12.
                    View.RowFilter = String.Format("CONVERT({0}, System.String) LIKE '*{1}*'", DisplayMember, EscapeLikeValue(SearchBox.Text));
                }

                ListBox.DataSource = View;
                ListBox.DisplayMember = DisplayMember;
                ListBox.ValueMember = ValueMember;
            }

            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());

                if (View != null)
                {
                    View.RowFilter = String.Empty;
                }

            }
        }

        /// <summary>
        /// Makes user text literal inside a LIKE pattern: wildcards and brackets are wrapped in
        /// brackets, and a single quote is doubled so it stays inside the quoted literal, so
        /// "a*b's" becomes "a[*]b''s".
        /// </summary>
        private static String EscapeLikeValue(String value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;

                    case '\'':
                        sb.Append("''");
                        break;

                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }



        private void headerControl1_OnIconClicked()
        {
            Controller.MainForm.ResetStation();
        }

        private void Keyboard_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (!SearchBox.Focused)
                {
                    SearchBox.Focus();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void SearchBox_TextChanged(object sender, EventArgs e)
        {

            if (!String.IsNullOrEmpty(SearchBox.Text))
            {
                // Keeps the caret after the last character, since the keyboard only appends to or
                // trims the end of the text.
                SearchBox.SelectionStart = SearchBox.Text.Length;
                SearchBox.SelectionLength = 0;
            }
            ShowItems();
        }

        private void ButtonBar_ButtonClick(SeltaTro.Controls.ButtonBarItem item)
        {
            if (item.Caption == "OK")
            {
                Accept();
            }
            else
            {
                Controller.MainForm.ResetStation();
            }
        }
        private void Accept()
        {
            // Nothing happens without a selection. The selected item is a DataRowView because the
            // list is bound to View, and the value is taken from the ValueMember column and
            // converted to string.
            if (ListBox.SelectedItem != null)
            {
                DataRow row = ((DataRowView)ListBox.SelectedItem).Row;
                Controller.MainForm.CompleteStep(row[ValueMember].ToString());
            }
        }

        private void Keyboard_OnKeyPreview(KeyPreviewArgs args)
        {
            //automatically forward it to the input field
            args.Ignore = true;

            // Every key is consumed here, and plain keys append their keystrokes. Each assignment
            // fires TextChanged, so every key press filters the list again; keys with other
            // special codes are dropped.
            if (args.key.SpecialKey == KeyboardKey.SpecialKeyCode.NONE)
            {
                SearchBox.Text = SearchBox.Text + args.key.KeyStrokes;
            }
            else
            {
                switch (args.key.SpecialKey)
                {
                    case KeyboardKey.SpecialKeyCode.ENTER:
                        Accept();
                        break;

                    case KeyboardKey.SpecialKeyCode.SPACE:
                        SearchBox.Text = SearchBox.Text + " ";
                        break;

                    case KeyboardKey.SpecialKeyCode.CLEAR:
                        SearchBox.Text = String.Empty;
                        break;

                    case KeyboardKey.SpecialKeyCode.BACKSPACE:
                    // Both keys remove the last character, since the text is only edited at its
                    // end.
                    case KeyboardKey.SpecialKeyCode.DELETE:
                        if (!String.IsNullOrEmpty(SearchBox.Text))
                        {
                            SearchBox.Text = SearchBox.Text.Substring(0, SearchBox.Text.Length - 1);
                        }
                        break;
                }
            }

            return;
        }


        private void ucList_Resize(object sender, EventArgs e)
        {
            // The keyboard panel takes 40 percent of the width: at the designed 693 pixels it
            // becomes 277.
            panel1.Width = (int)(base.Width * 0.4);
        }
    }
}
