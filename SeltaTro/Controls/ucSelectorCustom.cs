/*
 * Shows a DataTable as a searchable, keyboard-driven pick list and reports the user's choice
 * through events. ClearAndLoadData wraps the table in a DataView, sorts it by the display column
 * and binds it to the ListBox. Each edit of SearchBox rewrites that view's RowFilter, so the list
 * narrows live. KeyDown handlers on the control, list, search box and side keyboard all pull focus
 * back to SearchBox, then map Enter, Escape, Up and Down to accept, cancel and wrap-around
 * movement. The image buttons raise the same accept and cancel events, and the add button appends
 * a row built by the host to the loaded table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


namespace SeltaTro.Controls
{
    public partial class ucSelectorCustom : UserControl
    {
        /// <summary>
        /// Side-keyboard layout file; the constructor reads it if present, otherwise creates it
        /// once from an embedded resource.
        /// </summary>
        const String KeyboardTemplate = "\\NAND_FLASH\\EXTERN\\KEYBOARDS\\CUSTOMSIDEKEYBOARD.KB";
        const String KeyboardPath = "\\NAND_FLASH\\EXTERN\\KEYBOARDS";

        public enum SortType
        {
            Ascending,
            Descending,
            NoSort
        }

        private const string OkText = "OK";
        private const string CancelText = "CANCEL";
        private const string AddText = "ADD";


        /// <summary>
        /// Raised with the underlying DataRow of the chosen list item, from Enter or the accept
        /// button.
        /// </summary>
        public delegate void DataRowSelected(DataRow Row);

        public delegate void CancelSelected();

        /// <summary>
        /// The handler gets a new, detached row shaped like the loaded table and must return a row
        /// that pictureBoxAdd_Click can add to that same table.
        /// </summary>
        public delegate DataRow AddSelected(DataRow Row);

        public event DataRowSelected OnItemSelected;

        public event CancelSelected OnCancelSelected;

        public event AddSelected OnAddSelected;

        #region Private Variabled

        private System.ComponentModel.IContainer components = null;

        private bool _ShowAdd = false;
        /// <summary>
        /// Table from the last load. ClearData disposes it on the next load, so the control treats
        /// the caller's table as its own.
        /// </summary>
        private DataTable CurrentData = null;
        /// <summary>
        /// View over CurrentData that is the ListBox data source; SearchBox_TextChanged filters it.
        /// </summary>
        private DataView CurrentView = null;
        private string CurrentDisplayMember = string.Empty;

        #endregion

        public ucSelectorCustom()
        {
            InitializeComponent();
            if (!System.IO.File.Exists(KeyboardTemplate))
            {
                if (!System.IO.Directory.Exists(KeyboardPath)) 
                    System.IO.Directory.CreateDirectory(KeyboardPath);

                // Save Keyboard Resource as a File if we don't find it
                System.Reflection.Assembly assm = System.Reflection.Assembly.GetExecutingAssembly();
                // Path.ChangeExtension with "" keeps the trailing dot, so a module named App.exe
                // gives the resource name App.CUSTOMSIDEKEYBOARD.kb.
                string name = string.Format("{0}{1}", System.IO.Path.ChangeExtension(assm.ManifestModule.Name, ""), "CUSTOMSIDEKEYBOARD.kb");
                System.IO.Stream manifestStream = assm.GetManifestResourceStream(name);
                // If the resource is absent, nothing is written and the keyboard keeps its
                // designer layout; the next construction tries the resource again.
                if (manifestStream != null)
                {
                    this.Keyboard.LoadFromStream(manifestStream);
                    this.Keyboard.SaveToFile(KeyboardTemplate);
                }
            }
            else this.Keyboard.LoadFromFile(KeyboardTemplate);

            // Captured after InitializeComponent so these hold the designer images; the MouseUp
            // handlers and ShowAdd restore them.
            AcceptImage = pictureBoxAccept.Image;
            CancelImage = pictureBoxCancel.Image;
            AddImage = this.pictureBoxAdd.Image;

            AcceptImagePressed = Properties.Resources.ACCEPTPressed;
            CancelImagePressed = Properties.Resources.CANCELPressed;
            AddImagePressed = Properties.Resources.ADD_Pressed;
            AddIncativeImage = Properties.Resources.ADD_INACTIVE;
        }

        #region Custom Properties/Methods

        public Font HeaderFont
        {
            get
            {
                if (label1 != null)
                {
                    return label1.Font;
                }
                return null;
            }
            set
            {
                if (label1 != null)
                {
                    label1.Font = value;
                }
            }
        }

        public Color HeaderBackColor
        {
            get
            {
                if (label1 != null)
                {
                    return label1.BackColor;
                }
                return Color.White;
            }
            set
            {
                if (label1 != null)
                {
                    label1.BackColor = value;
                }
            }
        }

        public string HeaderText
        {
            get
            {
                if (label1 != null)
                {
                    return label1.Text;
                }
                return null;
            }
            set
            {
                if (label1 != null)
                {
                    label1.Text = value;
                }
            }
        }

        public Color HeaderTextColor
        {
            get
            {
                if (label1 != null)
                {
                    return label1.ForeColor;
                }
                return Color.White;
            }
            set
            {
                if (label1 != null)
                {
                    label1.ForeColor = value;
                }
            }
        }

        public Font ListFont
        {
            get
            {
                return ListBox.Font;
            }
            set
            {
                ListBox.Font = value;
            }
        }



        /// <summary>
        /// Read only inside LoadData, so a change takes effect on the next ClearAndLoadData, not on
        /// the list already shown.
        /// </summary>
        private SortType _Sort;

        public SortType Sort
        {
            get
            {
                return _Sort;
            }
            set
            {
                _Sort = value;
            }
        }



        public bool ShowKeyboard
        {
            get
            {
                return Keyboard.Visible;
            }
            set
            {
                Keyboard.Visible = value;
            }
        }

        public Color KeyboardBackColor
        {
            get
            {
                return Keyboard.BackColor;
            }
            set
            {
                Keyboard.BackColor = value;
            }
        }

        public bool ShowAdd
        {
            get
            {
                return _ShowAdd;
            }
            set
            {
                _ShowAdd = value;
                // Disabling the PictureBox stops it from receiving clicks and presses, so the
                // inactive image cannot be swapped for the pressed one.
                if (value)
                {
                    this.pictureBoxAdd.Image = AddImage;
                    this.pictureBoxAdd.Enabled = true;
                }
                else
                {
                    this.pictureBoxAdd.Image = this.AddIncativeImage;
                    this.pictureBoxAdd.Enabled = false;
                }
            }
        }

        public void ClearAndLoadData(DataTable Data, string DisplayMember)
        {
            // Clearing the text raises SearchBox_TextChanged against the previous view before it
            // is disposed, which resets its filter.
            SearchBox.Text = string.Empty;
            ListBox.DataSource = null;
            ClearData();
            LoadData(Data, DisplayMember);
            Focus();
        }

        public void ClearData()
        {
            try
            {
                SearchBox.Text = string.Empty;
                ListBox.DataSource = null;
                // The empty catches ignore a table or view that is null, as on the first call
                // before any load.
                try
                {
                    CurrentData.Dispose();
                }
                catch { }
                try
                {
                    CurrentView.Dispose();
                }
                catch { }

                Focus();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                throw ex;
            }
            finally
            {
                ListBox.Refresh();
            }
        }

        void Keyboard_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Wired to the keyboard and both panels so a tap anywhere leaves SearchBox focused
                // and key presses go to the search box.
                if (!SearchBox.Focused)
                {
                    SearchBox.Focus();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        private void LoadData(DataTable Data, string DisplayMember)
        {
            try
            {
                ListBox.DataSource = null;

                CurrentData = Data;

                // A fresh view on every load resets the previous filter; the search text was
                // already cleared by the caller.
                CurrentView = new DataView(CurrentData);
                switch (Sort)
                {
                    case SortType.Ascending:
                        // With DisplayMember "Name" and Ascending this yields "Name ASC". The
                        // column name is inserted unbracketed, so it must be a plain DataView
                        // column name.
                        CurrentView.Sort = string.Format("{0} ASC", DisplayMember);
                        break;
                    case SortType.Descending:
                        CurrentView.Sort = string.Format("{0} DESC", DisplayMember);
                        break;
                    case SortType.NoSort:
                        CurrentView.Sort = string.Empty;
                        break;
                    default:
                        break;
                }

                // The data source is set before DisplayMember; until DisplayMember is set the
                // ListBox shows each DataRowView's ToString.
                ListBox.DataSource = CurrentView;

                CurrentDisplayMember = DisplayMember;
                

                ListBox.DisplayMember = CurrentDisplayMember;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                throw ex;
            }
            finally
            {
                ListBox.Refresh();
            }
        }

        /// <summary>
        /// Escapes text for a DataView LIKE pattern: the wildcards and brackets are wrapped in
        /// brackets so they match literally, and a quote is doubled to stay inside the quoted
        /// literal. For example, 50% becomes 50[%] and O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeLikeValue(string value)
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

        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(SearchBox.Text))
                {
                    CurrentView.RowFilter = string.Empty;
                }
                else
                {
                    // CONVERT lets non-string columns be searched, and the surrounding asterisks
                    // match the text anywhere. For column Name and text ab the filter is
                    // CONVERT(Name, System.String) LIKE '*ab*'.
                    string val = string.Format("CONVERT({0}, System.String) LIKE '*{1}*'", CurrentDisplayMember, EscapeLikeValue(SearchBox.Text));
                    CurrentView.RowFilter = val;
                }
            }
            catch (Exception ex)
            {
                // Reached when nothing is loaded yet (CurrentView is null) or the filter
                // expression is rejected; the list is then shown unfiltered where possible.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                if (CurrentView != null)
                    CurrentView.RowFilter = string.Empty;
            }
            finally
            {
                // Reapplied after every filter change so the displayed column stays the one chosen
                // at load.
                ListBox.DisplayMember = CurrentDisplayMember;
            }
        }
        #endregion

        private void ucSelector_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Any key first returns focus to SearchBox, so typed characters go into the search
                // even when the list held focus.
                if (!SearchBox.Focused)
                {
                    SearchBox.Focus();
                }
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        if (OnItemSelected != null)
                        {
                            // With no ValueMember, SelectedValue is the DataRowView itself. With
                            // nothing selected the cast yields null, and the exception is only
                            // traced below.
                            OnItemSelected((ListBox.SelectedValue as System.Data.DataRowView).Row);
                        }
                        break;
                    case Keys.Escape:
                        if (OnCancelSelected != null)
                        {
                            OnCancelSelected();
                        }
                        break;
                    case Keys.Up:
                        // Wraps from the top: with 3 items, Up at index 0 moves to 2. On an empty
                        // list this sets -1, which clears the selection.
                        if (ListBox.SelectedIndex > 0)
                        {
                            this.ListBox.SelectedIndex -= 1;
                        }
                        else
                        {
                            this.ListBox.SelectedIndex = this.ListBox.Items.Count - 1;
                        }
                        break;
                    case Keys.Down:
                        {
                            // Wraps from the bottom: with 3 items, Down at index 2 moves to 0, and
                            // with no selection (-1) it moves to 0.
                            if (ListBox.SelectedIndex < this.ListBox.Items.Count - 1)
                            {
                                this.ListBox.SelectedIndex += 1;
                            }
                            else
                            {
                                this.ListBox.SelectedIndex = 0;
                            }

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        private void SetButtonEnabled(bool Enabled)
        {
            pictureBoxAccept.Enabled = Enabled;
            pictureBoxCancel.Enabled = Enabled;
            // The add button follows Enabled only while ShowAdd is true; otherwise it stays
            // disabled.
            if (ShowAdd)
            {
                pictureBoxAdd.Enabled = Enabled;
            }
            else
            {
                pictureBoxAdd.Enabled = false;
            }
        }

        private void pictureBoxAccept_Click(object sender, EventArgs e)
        {
            // The type check keeps an empty selection from reaching the handler, unlike the Enter
            // path.
            if (OnItemSelected != null && ListBox.SelectedItem is System.Data.DataRowView)
            {
                OnItemSelected((ListBox.SelectedItem as System.Data.DataRowView).Row);
            }
        }

        

        private void pictureBoxCancel_Click(object sender, EventArgs e)
        {
            if (OnCancelSelected != null)
            {
                OnCancelSelected();
            }
        }

        private void pictureBoxAdd_Click(object sender, EventArgs e)
        {
            if (OnAddSelected != null)
            {
                // Needs a prior load, since CurrentData must be set. Because CurrentView wraps
                // this table, the added row appears in the list at once, placed by the current
                // sort and filter.
                this.CurrentData.Rows.Add(OnAddSelected(this.CurrentData.NewRow()));                
            }
        }

        /// <summary>
        /// These MouseDown/MouseUp pairs show the pressed image while the button is held and then
        /// restore the one captured in the constructor.
        /// </summary>
        private void pictureBoxAccept_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxAccept.Image = AcceptImagePressed;
        }

        private void pictureBoxAccept_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxAccept.Image = AcceptImage;
        }

        private void pictureBoxCancel_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxCancel.Image = CancelImagePressed;
        }

        private void pictureBoxCancel_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxCancel.Image = CancelImage;
        }

        private void pictureBoxAdd_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxAdd.Image = AddImagePressed;
        }

        private void pictureBoxAdd_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxAdd.Image= AddImage;
        }

        
    }
}
