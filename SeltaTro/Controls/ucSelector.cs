/*
 * Shows the rows of a DataTable in a list bound to a DataView, narrows that view as the user types
 * in a search box, and reports the chosen row, a cancel or a new row through three events. Callers
 * load data with ClearAndLoadData, which clears the old table and view and then has LoadData bind
 * a new view sorted according to Sort. SearchBox_TextChanged rewrites the view's RowFilter on the
 * column kept in CurrentDisplayMember, using text escaped by EscapeLikeValue. Key presses from the
 * search box, list, header, button bar, keyboard and the control itself all go to one handler that
 * moves the selection, confirms or cancels. The button captions are only filled in by the ShowAdd
 * setter, and the side keyboard is loaded in the constructor from a file, or from an embedded
 * resource that is then written to that file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Diagnostics;

namespace SeltaTro.Controls
{
    /// <summary>
    /// A look up control that lists the rows of a DataTable and lets the user pick one of them.
    /// Entry is restricted to the loaded data; the search box filters the list on the display member.
    /// </summary>
    public class ucSelector : UserControl
    {
        #region [ Constants ]
        /// <summary>
        /// Layout file for the side keyboard; the constructor creates it from the embedded resource
        /// when it does not exist.
        /// </summary>
        private const string KeyboardTemplate = @"\NAND_FLASH\EXTERN\KEYBOARDS\SIDEKEYBOARD.KB";
        /// <summary>
        /// Folder of the template file; it must exist before the constructor saves the template
        /// into it.
        /// </summary>
        private const string KeyboardPath = @"\NAND_FLASH\EXTERN\KEYBOARDS";

        /// <summary>
        /// These captions are also the values ButtonBar_ButtonClick switches on, so changing one
        /// changes both the label and which action the button runs.
        /// </summary>
        private const string OkText = "OK";
        private const string CancelText = "CANCEL";
        private const string AddText = "ADD";
        #endregion

        #region [ Visual Components ]
        private CustomKeyboard Keyboard;
        private HeaderControl HeaderControl;
        private ButtonBar ButtonBar;
        private TextBox SearchBox;
        private ListBox ListBox;
        private Panel ListBoxPanel;
        private Panel panel1;
        #endregion

        #region [ Components ]
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region [ Private Fields ]
        /// <summary>
        /// Table from the last load; the ADD button appends rows to it and ClearData disposes it,
        /// so the control takes ownership of any table passed in.
        /// </summary>
        private DataTable CurrentData = null;
        /// <summary>
        /// The list is bound to this view, and its Sort and RowFilter decide which rows appear and
        /// in what order.
        /// </summary>
        private DataView CurrentView = null;
        /// <summary>
        /// Column used for the list text, the sort expression and the search filter.
        /// </summary>
        private string CurrentDisplayMember = string.Empty;
        #endregion

        #region [ Protected implementations ]
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region [ Event Subscriptions ]

        /// <summary>
        /// Raised with the DataRow behind the current list selection when OK is pressed or Enter is
        /// hit.
        /// </summary>
        public event DataRowSelected OnItemSelected;        
        public event CancelSelected OnCancelSelected;
        /// <summary>
        /// The handler gets a blank row from CurrentData.NewRow() and returns the row that is then
        /// added to CurrentData.
        /// </summary>
        public event AddSelected OnAddSelected;

        #endregion

        #region [ Component Designer generated code ]
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SearchBox = new System.Windows.Forms.TextBox();
            this.ListBox = new System.Windows.Forms.ListBox();
            this.ListBoxPanel = new System.Windows.Forms.Panel();
            this.ButtonBar = new ButtonBar();
            this.HeaderControl = new HeaderControl();
            this.Keyboard = new SeltaTro.Controls.CustomKeyboard();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ListBoxPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SearchBox
            // 
            this.SearchBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.SearchBox.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.SearchBox.Location = new System.Drawing.Point(0, 43);
            this.SearchBox.Name = "SearchBox";
            this.SearchBox.Size = new System.Drawing.Size(440, 35);
            this.SearchBox.TabIndex = 3;
            this.SearchBox.TextChanged += new System.EventHandler(this.SearchBox_TextChanged);
            this.SearchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            // 
            // ListBox
            // 
            this.ListBox.BackColor = System.Drawing.Color.White;
            this.ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListBox.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.ListBox.Location = new System.Drawing.Point(0, 0);
            this.ListBox.Name = "ListBox";
            this.ListBox.Size = new System.Drawing.Size(440, 321);
            this.ListBox.TabIndex = 4;
            this.ListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            // 
            // ListBoxPanel
            // 
            this.ListBoxPanel.BackColor = System.Drawing.Color.White;
            this.ListBoxPanel.Controls.Add(this.ListBox);
            this.ListBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListBoxPanel.Location = new System.Drawing.Point(0, 78);
            this.ListBoxPanel.Name = "ListBoxPanel";
            this.ListBoxPanel.Size = new System.Drawing.Size(440, 342);
            this.ListBoxPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Keyboard_MouseDown);
            // 
            // ButtonBar
            // 
            this.ButtonBar.ArrowColor = System.Drawing.Color.Green;
            this.ButtonBar.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.ButtonBar.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.ButtonBar.BorderColor = System.Drawing.Color.Black;
            this.ButtonBar.BorderWidth = 2;
            this.ButtonBar.ButtonColorPressed = System.Drawing.Color.Empty;
            this.ButtonBar.ButtonsPerPage = 2;
            this.ButtonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonBar.ForeColor = System.Drawing.Color.White;
            this.ButtonBar.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.ButtonBar.GradientStart = System.Drawing.Color.RoyalBlue;
            this.ButtonBar.HighlightColor = System.Drawing.Color.White;
            this.ButtonBar.Location = new System.Drawing.Point(0, 420);
            this.ButtonBar.Name = "ButtonBar";
            this.ButtonBar.Offset = 1;
            this.ButtonBar.Orientation = SeltaTro.Controls.ButtonBar.ButtonBarOrientation.Horizontal;
            this.ButtonBar.ShadowColor = System.Drawing.Color.DimGray;
            this.ButtonBar.Size = new System.Drawing.Size(440, 60);
            this.ButtonBar.TabIndex = 2;
            this.ButtonBar.Text = "buttonBar1";
            this.ButtonBar.TextColorPressed = System.Drawing.Color.Black;
            this.ButtonBar.TextStyle = SeltaTro.TextStyle.Shadow;
            this.ButtonBar.UseTheme = false;
            this.ButtonBar.ButtonClick += new ButtonBar.ButtonClickEventHandler(this.ButtonBar_ButtonClick);
            this.ButtonBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            // 
            // HeaderControl
            // 
            this.HeaderControl.ArrowColor = System.Drawing.Color.Green;
            this.HeaderControl.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.HeaderControl.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.HeaderControl.BorderColor = System.Drawing.Color.Black;
            this.HeaderControl.BorderWidth = 2;
            this.HeaderControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderControl.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
            this.HeaderControl.ForeColor = System.Drawing.Color.White;
            this.HeaderControl.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.HeaderControl.GradientStart = System.Drawing.Color.RoyalBlue;
            this.HeaderControl.HighlightColor = System.Drawing.Color.White;
            this.HeaderControl.Icon = null;
            this.HeaderControl.Location = new System.Drawing.Point(0, 0);
            this.HeaderControl.Name = "HeaderControl";
            this.HeaderControl.Offset = 1;
            this.HeaderControl.Orientation = SeltaTro.Controls.HeaderControl.ButtonBarOrientation.Horizontal;
            this.HeaderControl.SelectedItemIndex = 0;
            this.HeaderControl.ShadowColor = System.Drawing.Color.DimGray;
            this.HeaderControl.ShowCloseButton = false;
            this.HeaderControl.Size = new System.Drawing.Size(440, 43);
            this.HeaderControl.TabIndex = 1;
            this.HeaderControl.Text = "Header";
            this.HeaderControl.TextStyle = SeltaTro.TextStyle.Shadow;
            this.HeaderControl.UseTheme = false;
            this.HeaderControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            // 
            // Keyboard
            // 
            this.Keyboard.BackColor = System.Drawing.Color.White;
            this.Keyboard.Columns = 3;
            this.Keyboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Keyboard.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
            this.Keyboard.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.Keyboard.GradientStart = System.Drawing.Color.RoyalBlue;
            this.Keyboard.Location = new System.Drawing.Point(440, 0);
            this.Keyboard.Name = "Keyboard";
            this.Keyboard.Radius = 8;
            this.Keyboard.Rows = 4;
            this.Keyboard.Size = new System.Drawing.Size(200, 480);
            this.Keyboard.Spacing = 2;
            this.Keyboard.TabIndex = 0;
            this.Keyboard.TechPassword = null;
            this.Keyboard.Text = "customKeyboard1";
            this.Keyboard.Timer = 0;
            this.Keyboard.UseGradient = false;
            this.Keyboard.UserPassword = null;
            this.Keyboard.UseTheme = true;
            this.Keyboard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Keyboard_MouseDown);
            this.Keyboard.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ListBoxPanel);
            this.panel1.Controls.Add(this.SearchBox);
            this.panel1.Controls.Add(this.ButtonBar);
            this.panel1.Controls.Add(this.HeaderControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(440, 480);
            // 
            // ucSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.Keyboard);
            this.Controls.Add(this.panel1);
            this.Name = "ucSelector";
            this.Size = new System.Drawing.Size(640, 480);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucSelector_KeyDown);
            this.ListBoxPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region [ Private Methods ]

        #region LoadData
        /// <summary>
        /// Binds the list to a view of the given data, sorted on the display member as requested...
        /// </summary>
        private void LoadData(DataTable Data, string DisplayMember)
        {
            try
            {
                // The list is detached first, so it is only bound again once the new view has its
                // sort set.
                ListBox.DataSource = null;
                CurrentData = Data;
                CurrentView = new DataView(CurrentData);
                // The sort is the column name plus a direction; DisplayMember "Name" with
                // Ascending gives "Name ASC".
                switch (Sort)
                {
                    case SortType.Ascending:
                        CurrentView.Sort = string.Format("{0} ASC", DisplayMember);
                        break;
                    case SortType.Descending:
                        CurrentView.Sort = string.Format("{0} DESC", DisplayMember);
                        break;
                    case SortType.NoSort:
                        CurrentView.Sort = string.Empty;
                        break;
                }
                ListBox.DataSource = CurrentView;
                CurrentDisplayMember = DisplayMember;
                ListBox.DisplayMember = CurrentDisplayMember;
            }
            catch (Exception dbgEx)
            {
                Trace.WriteLine(dbgEx.ToString());
                // The error is traced and passed on to the caller, and the finally block still
                // refreshes the list.
                throw dbgEx;
            }
            finally
            {
                ListBox.Refresh();
            }
        }
        #endregion

        #region EscapeLikeValue
        /// <summary>
        /// Escapes a value so it can be used as literal text inside a LIKE filter expression...
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Wraps '*', '%', '[' and ']' in brackets so LIKE treats them literally, and doubles a
            // single quote so it stays inside the quoted literal; "50%" becomes "50[%]" and
            // "O'Neil" becomes "O''Neil".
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
        #endregion

        #endregion

        #region [ Public Constructors ]
        public ucSelector()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Load the keyboard...
            //
            if (File.Exists(KeyboardTemplate))
                Keyboard.LoadFromFile(KeyboardTemplate);
            else
            {
                // Created here because SaveToFile below writes the template into this folder.
                if (!Directory.Exists(KeyboardPath))
                    Directory.CreateDirectory(KeyboardPath);

                Assembly MyAssem = Assembly.GetExecutingAssembly();
                // ChangeExtension with "" keeps the trailing dot, so a module named "App.exe"
                // gives the resource name "App.SIDEKEYBOARD.kb".
                string ResourcePath = string.Format("{0}SIDEKEYBOARD.kb", Path.ChangeExtension(MyAssem.ManifestModule.Name, ""));
                Stream MyStream = MyAssem.GetManifestResourceStream(ResourcePath);
                // Without the resource the keyboard keeps its designer settings, nothing is
                // written, and the next construction tries again.
                if (MyStream != null)
                {
                    Keyboard.LoadFromStream(MyStream);
                    // Once saved, later constructions load the file and skip the resource.
                    Keyboard.SaveToFile(KeyboardTemplate);
                }
            }

        }
        #endregion

        #region [ Public Properties ]

        #region HeaderFont
        public Font HeaderFont
        {
            get { return HeaderControl.Font; }
            set { HeaderControl.Font = value; }
        }
        #endregion
        #region HeaderColor's

        #region HeaderGradiantStart
        public Color HeaderGradiantStart
        {
            get { return HeaderControl.GradientStart; }
            set { HeaderControl.GradientStart = value; }
        }
        #endregion
        #region HeaderGradiantEnd
        public Color HeaderGradiantEnd
        {
            get { return HeaderControl.GradientEnd; }
            set { HeaderControl.GradientEnd = value; }
        }
        #endregion

        #endregion
        #region HeaderText
        public string HeaderText
        {
            get { return HeaderControl.Text; }
            set { HeaderControl.Text = value; }
        }
        #endregion
        #region HeaderTextColor
        public Color HeaderTextColor
        {
            // The header's text color is stored in its HighlightColor, not its ForeColor.
            get { return HeaderControl.HighlightColor; }
            set { HeaderControl.HighlightColor = value; }
        }
        #endregion

        #region ListFont
        public Font ListFont
        {
            get { return ListBox.Font; }
            set { ListBox.Font = value; }
        }
        #endregion
        #region Sort
        /// <summary>
        /// Only LoadData reads this, so a change takes effect on the next load; the default is
        /// Ascending, the first enum member.
        /// </summary>
        public SortType Sort { get; set; }
        #endregion
        #region ShowAdd
        private bool _ShowAdd = false;
        public bool ShowAdd
        {
            get
            {
                return _ShowAdd;
            }
            set
            {
                try
                {
                    // The bar is disabled while its items are rebuilt and is re-enabled in the
                    // finally block even if adding an item fails.
                    ButtonBar.Enabled = false;
                    _ShowAdd = value;
                    if (_ShowAdd)
                    {
                        ButtonBar.Items.Clear();
                        ButtonBar.AddItem(OkText);
                        ButtonBar.AddItem(CancelText);
                        ButtonBar.AddItem(AddText);
                        // The page size matches the item count so every button fits on one page.
                        ButtonBar.ButtonsPerPage = 3;
                    }
                    else
                    {
                        ButtonBar.Items.Clear();
                        ButtonBar.AddItem(OkText);
                        ButtonBar.AddItem(CancelText);
                        ButtonBar.ButtonsPerPage = 2;
                    }
                    ButtonBar.Refresh();
                }
                finally
                {
                    ButtonBar.Enabled = true;
                }
            }
        }
        #endregion
        #region ShowKeyboard
        /// <summary>
        /// Determines if the selector control shows the keyboard as part of the display...
        /// </summary>
        public bool ShowKeyboard
        {
            get { return Keyboard.Visible; }
            set { Keyboard.Visible = value; }
        }
        #endregion

        #endregion

        #region [ Public Methods ]
        #region ClearAndLoadData
        /// <summary>
        /// Clears the SearchBox and the current data, then loads the new data into the list...
        /// </summary>
        /// <param name="Data">The DataTable that has the needed data...</param>
        /// <param name="DisplayMember">The Column Name the list Show</param>
        public void ClearAndLoadData(DataTable Data, string DisplayMember)
        {
            // Clearing the text raises TextChanged, which resets the old view's filter; before the
            // first load CurrentView is null and that handler catches and traces the error.
            SearchBox.Text = string.Empty;
            ListBox.DataSource = null;
            // ClearData disposes the previous table and view before LoadData replaces them.
            ClearData();
            LoadData(Data, DisplayMember);
            base.Focus();
        }
        #endregion

        #region ClearData
        public void ClearData()
        {
            try
            {
                SearchBox.Text = string.Empty;
                ListBox.DataSource = null;

                // Each dispose has its own try, so a null field before the first load, or a
                // failing dispose, does not stop the other; both fields keep pointing at the
                // disposed objects until the next LoadData.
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

                base.Focus();
            }
            catch (Exception dbgEx)
            {
                Trace.WriteLine(dbgEx.ToString());
                throw dbgEx;
            }
            finally
            {
                ListBox.Refresh();
            }
        }
        #endregion
        #endregion

        #region [ Events ]

        #region ButtonBar_ButtonClick
        private void ButtonBar_ButtonClick(ButtonBarItem item)
        {
            try
            {
                // The bar stays disabled while the handler runs; exceptions are caught below, so
                // it is always enabled again afterwards.
                this.ButtonBar.Enabled = false;
                switch (item.Caption)
                {
                    case OkText:
                        if (OnItemSelected != null)
                        {
                            //
                            // Call the event for the item selected...
                            //
                            DataRowView RV = (DataRowView)ListBox.SelectedItem;
                            // With nothing selected SelectedItem is null and reading Row throws;
                            // the catch below only traces it.
                            OnItemSelected(RV.Row);
                        }
                        break;
                    case CancelText:
                        if (OnCancelSelected != null)
                        {
                            OnCancelSelected();
                        }
                        break;
                    case AddText:
                        if (OnAddSelected != null)
                        {
                            // If the handler returns null, Rows.Add throws and the catch traces
                            // it; an added row also shows up in the bound view if it passes the
                            // current filter.
                            CurrentData.Rows.Add(OnAddSelected(CurrentData.NewRow()));
                        }
                        break;
                    default:
                        // Captions other than the three constants are only traced.
                        Trace.WriteLine(string.Format("Selector Button Bar Item: {0} was pressed?", item.Value));
                        break;
                }
            }
            catch (Exception dbgEx)
            {
                Trace.WriteLine(dbgEx.ToString());
            }

            this.ButtonBar.Enabled = true;
        }
        #endregion

        #region Keyboard_MouseDown
        /// <summary>
        /// When the keyboard (or the list panel) is clicked, focus on the search box...
        /// </summary>
        private void Keyboard_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Clicks on the keyboard or list panel move focus to the search box, so keyboard
                // input keeps reaching it.
                if (!SearchBox.Focused)
                {
                    SearchBox.Focus();
                }
            }
            catch (Exception dbgEx)
            {
                Trace.WriteLine(dbgEx.ToString());
            }
        }
        #endregion

        #region SearchBox_TextChanged
        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Empty search text removes the filter and shows every row again.
                if (string.IsNullOrEmpty(SearchBox.Text))
                {
                    CurrentView.RowFilter = string.Empty;
                }
                else
                {
                    // Column "Name" and text "ab" give "CONVERT(Name, System.String) LIKE '*ab*'",
                    // matching any value containing "ab"; CONVERT lets non-text columns be
                    // searched as text.
                    string query = string.Format("CONVERT({0}, System.String) LIKE '*{1}*'", CurrentDisplayMember, EscapeLikeValue(SearchBox.Text));
                    CurrentView.RowFilter = query;
                }
            }
            catch (Exception dbgEx)
            {
                // A filter that fails, such as one on an unknown column, falls back to no filter;
                // the null check covers a search before any data was loaded.
                Trace.WriteLine(dbgEx.ToString());
                if (CurrentView != null)
                    CurrentView.RowFilter = string.Empty;
            }
            finally
            {
                // The display member is set again after every filter change.
                ListBox.DisplayMember = CurrentDisplayMember;
            }
        }
        #endregion

        #region ucSelector_KeyDown
        private void ucSelector_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Focus is moved to the search box first so later typed characters land there.
                if (!SearchBox.Focused)
                {
                    SearchBox.Focus();
                }
                //
                // Allow the arrow keys, enter and escape to be acceptable...
                //
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        if (OnItemSelected != null)
                        {
                            // With no selection the cast gives null and reading Row throws; the
                            // catch traces it and nothing is raised.
                            DataRowView RV = (DataRowView)ListBox.SelectedValue;
                            OnItemSelected(RV.Row);
                        }
                        break;
 
                    case Keys.Escape:
                        if (OnCancelSelected != null)
                        {
                            OnCancelSelected();
                        }
                        break;

                    case Keys.Up:
                        // Selection wraps: with 5 items, Up at index 0 goes to 4 and Down at index
                        // 4 goes to 0; on an empty list Down tries index 0 and the exception is
                        // caught.
                        if (ListBox.SelectedIndex > 0)
                            ListBox.SelectedIndex--;
                        else
                            ListBox.SelectedIndex = ListBox.Items.Count - 1;
                        break;

                    case Keys.Down:
                        if (ListBox.SelectedIndex < ListBox.Items.Count - 1)
                            ListBox.SelectedIndex++;
                        else
                            ListBox.SelectedIndex = 0;
                        break;
                }
            }
            catch (Exception dbgEx)
            {
                Trace.WriteLine(dbgEx.ToString());
            }
        }
        #endregion

        #endregion

        #region [ Support objects ]
        /// <summary>
        /// Ascending has value 0, so it is the default for Sort.
        /// </summary>
        public enum SortType
        {
            Ascending,
            Descending,
            NoSort
        }

        public delegate void DataRowSelected(DataRow Row);
        public delegate void CancelSelected();
        /// <summary>
        /// Gets a blank row with the table's columns and returns the row to be added to that table.
        /// </summary>
        public delegate DataRow AddSelected(DataRow Row);
        #endregion
    }
}
