/*
 * Modal picker that lists objects or strings, narrows the list as the user types into a search
 * box, and returns the selected item. The static Choose overloads build a dialog, fill items,
 * DisplayMember and ItemType, set LiveConnection, show it modally and always dispose it.
 * textBox1_TextChanged reads that shared state. In live mode it re-queries the session with a LIKE
 * filter; otherwise it filters the in-memory items by prefix. An optional Add button raises a
 * static event so outside code can act on the typed entry before the dialog closes with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

using SeltaTro.Data;
using System.IO;

using System.Xml.XPath;

namespace SeltaTro.Forms
{
	/// <summary>
	/// Summary description for SelectionDialog.
	/// </summary>
    public class SelectionDialog : Form
    {
        /// <summary>
        /// The constructor loads the side keyboard from this file. If the file is absent, it
        /// extracts an embedded resource and writes it here so later dialogs can load it directly.
        /// </summary>
        private const string KeyboardTemplate = "\\NAND_FLASH\\EXTERN\\KEYBOARDS\\SIDEKEYBOARD.KB";
        private const string KeyboardPath = "\\NAND_FLASH\\EXTERN\\KEYBOARDS";



        private SeltaTro.Controls.HeaderControl headerControl1;
        private SeltaTro.Controls.ButtonBar buttonBar1;
        private TextBox textBox1;
        private ListBox listBox1;
        private Panel pnlKB;
        private Panel panel2;
        private Panel panel3;
        private SeltaTro.Controls.CustomKeyboard customKeyboard1;
        private Panel panel1;


        #region CONSTRUCTOR, DISPOSE
		public SelectionDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            try
            {


                buttonBar1.AddItem("OK");
                buttonBar1.AddItem("CANCEL");






                // Keyboard loading happens once per dialog construction, before any Choose
                // overload has configured the dialog.
                if (File.Exists(KeyboardTemplate))
                    customKeyboard1.LoadFromFile(KeyboardTemplate);
                else
                {
                    if (!Directory.Exists(KeyboardPath))
                        Directory.CreateDirectory(KeyboardPath);

                    Assembly a = Assembly.GetExecutingAssembly();

                    // Path.ChangeExtension with an empty extension keeps the trailing period. For
                    // example, module "App.exe" becomes "App." and the resource name becomes
                    // "App.SIDEKEYBOARD.kb".
                    Stream s = a.GetManifestResourceStream(string.Format("{0}SIDEKEYBOARD.kb", Path.ChangeExtension(a.ManifestModule.Name, "")));
                    // When the resource is missing, no file is written, the keyboard keeps its
                    // default keys, and the next dialog repeats the attempt.
                    if (s != null)
                    {
                        customKeyboard1.LoadFromStream(s);

                        customKeyboard1.SaveToFile(KeyboardTemplate);

                    }

                }


                // The button bar height depends on the list box position, so it is computed after
                // layout and again on every resize.
                SizeButtonBar();
				
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}
		#endregion


		#region VARIABLES/PROPERTIES
        private Timer timer1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static, so every subscriber stays attached across all dialog instances until it is
        /// removed explicitly.
        /// </summary>
        private static AddDelegate addHandler;
        public static event AddDelegate OnAddClick
        {
            add { addHandler += value; }
            remove { addHandler -= value; }
        }

        /// <summary>
        /// Unfiltered source list that the non-live filter scans on each keystroke; the list box's
        /// DataSource is replaced with filtered subsets.
        /// </summary>
        private IList items;

        /// <summary>
        /// Property name used both to display and to filter items. When it is null or empty, the
        /// non-live filter treats every item as a string.
        /// </summary>
        private string DisplayMember;
        private Type ItemType;

        private Session session;

        /// <summary>
        /// True makes each keystroke re-run a database query through session; false filters items
        /// in memory.
        /// </summary>
        private bool _LiveConnection;
        public bool LiveConnection
        {
            get { return _LiveConnection; }
            set { _LiveConnection = value; }
        }

        public string Entry
        {
            get { return this.textBox1.Text; }
            set { this.textBox1.Text = value; }
        }


        #endregion

        #region METHODS
        
        public void AddItem(object item)
        {
            // The new entry also becomes the selected one.
            this.listBox1.SelectedIndex = this.listBox1.Items.Add(item);
        }

		// METHOD: InitializeComponent()
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.components = new System.ComponentModel.Container();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.pnlKB = new System.Windows.Forms.Panel();
            this.customKeyboard1 = new SeltaTro.Controls.CustomKeyboard();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonBar1 = new SeltaTro.Controls.ButtonBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.headerControl1 = new SeltaTro.Controls.HeaderControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlKB.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.textBox1.Location = new System.Drawing.Point(0, 43);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(448, 43);
            this.textBox1.TabIndex = 2;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // listBox1
            // 
            this.listBox1.BackColor = System.Drawing.Color.White;
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
            this.listBox1.ForeColor = System.Drawing.Color.Black;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(448, 306);
            this.listBox1.TabIndex = 3;
            // 
            // pnlKB
            // 
            this.pnlKB.BackColor = System.Drawing.Color.White;
            this.pnlKB.Controls.Add(this.customKeyboard1);
            this.pnlKB.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlKB.Location = new System.Drawing.Point(448, 0);
            this.pnlKB.Name = "pnlKB";
            this.pnlKB.Size = new System.Drawing.Size(190, 455);
            // 
            // customKeyboard1
            // 
            this.customKeyboard1.BackColor = System.Drawing.Color.Transparent;
            this.customKeyboard1.Columns = 4;
            this.customKeyboard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customKeyboard1.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.customKeyboard1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.customKeyboard1.Location = new System.Drawing.Point(0, 0);
            this.customKeyboard1.Name = "customKeyboard1";
            this.customKeyboard1.Radius = 8;
            this.customKeyboard1.Rows = 10;
            this.customKeyboard1.Size = new System.Drawing.Size(190, 455);
            this.customKeyboard1.Spacing = 2;
            this.customKeyboard1.TabIndex = 0;
            this.customKeyboard1.TechPassword = null;
            this.customKeyboard1.Text = "customKeyboard1";
            this.customKeyboard1.Timer = 0;
            this.customKeyboard1.UseGradient = false;
            this.customKeyboard1.UserPassword = null;
            this.customKeyboard1.UseTheme = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.headerControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(448, 455);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.buttonBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 395);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(448, 60);
            // 
            // buttonBar1
            // 
            this.buttonBar1.ArrowColor = System.Drawing.Color.Green;
            this.buttonBar1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.buttonBar1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.buttonBar1.BorderColor = System.Drawing.Color.Black;
            this.buttonBar1.BorderWidth = 2;
            this.buttonBar1.ButtonColorPressed = System.Drawing.Color.Empty;
            this.buttonBar1.ButtonsPerPage = 2;
            this.buttonBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBar1.ForeColor = System.Drawing.Color.White;
            this.buttonBar1.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.buttonBar1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.buttonBar1.HighlightColor = System.Drawing.Color.White;
            this.buttonBar1.Images = null;
            this.buttonBar1.Location = new System.Drawing.Point(0, 0);
            this.buttonBar1.Name = "buttonBar1";
            this.buttonBar1.Offset = 1;
            this.buttonBar1.Orientation = SeltaTro.Controls.ButtonBar.ButtonBarOrientation.Horizontal;
            this.buttonBar1.ShadowColor = System.Drawing.Color.DimGray;
            this.buttonBar1.Size = new System.Drawing.Size(448, 60);
            this.buttonBar1.TabIndex = 1;
            this.buttonBar1.Text = "buttonBar1";
            this.buttonBar1.TextColorPressed = System.Drawing.Color.Black;
            this.buttonBar1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.buttonBar1.UseTheme = true;
            this.buttonBar1.ButtonClick += new SeltaTro.Controls.ButtonBar.ButtonClickEventHandler(this.buttonBar1_ButtonClick);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.listBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 86);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(448, 311);
            // 
            // headerControl1
            // 
            this.headerControl1.ArrowColor = System.Drawing.Color.Green;
            this.headerControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.headerControl1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.headerControl1.BorderColor = System.Drawing.Color.Black;
            this.headerControl1.BorderWidth = 2;
            this.headerControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerControl1.ForeColor = System.Drawing.Color.White;
            this.headerControl1.GradientEnd = System.Drawing.Color.DodgerBlue;
            this.headerControl1.GradientStart = System.Drawing.Color.RoyalBlue;
            this.headerControl1.HighlightColor = System.Drawing.Color.White;
            this.headerControl1.Icon = null;
            this.headerControl1.Location = new System.Drawing.Point(0, 0);
            this.headerControl1.Name = "headerControl1";
            this.headerControl1.Offset = 1;
            this.headerControl1.Orientation = SeltaTro.Controls.HeaderControl.ButtonBarOrientation.Horizontal;
            this.headerControl1.SelectedItemIndex = 0;
            this.headerControl1.ShadowColor = System.Drawing.Color.DimGray;
            this.headerControl1.ShowCloseButton = false;
            this.headerControl1.Size = new System.Drawing.Size(448, 43);
            this.headerControl1.TabIndex = 0;
            this.headerControl1.Text = "headerControl1";
            this.headerControl1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.headerControl1.UseTheme = true;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SelectionDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlKB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SelectionDialog";
            this.Text = "SelectionDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.SelectionDialog_Activated);
            this.pnlKB.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region SHOW METHODs
       
        /// <summary>
        /// Same as the next overload with no Add button.
        /// </summary>
        public static object Choose(SeltaTro.Data.DataRepository repository, Type BOType, string DisplayMember, string Caption, bool SideKeyboard)
        {
            return Choose(repository, BOType, DisplayMember, Caption, SideKeyboard, false);
        }

        public static object Choose(SeltaTro.Data.DataRepository repository, Type BOType, string DisplayMember, string Caption, bool SideKeyboard, bool AllowAdd)
        {
            SelectionDialog d = new SelectionDialog();
            try
            {
                // For BOType Customer and DisplayMember "Name", the statement is SELECT TOP (10) *
                // FROM [Customer] WHERE [Name] LIKE @Param1 ORDER BY [Name]. The text box is still
                // empty at this point, so the parameter is "%%".
                string statement = string.IsNullOrEmpty(DisplayMember) ?
                    string.Format("SELECT TOP(10) * FROM [{0}] ORDER BY [{0}]",
                        BOType.Name) :
                    string.Format("SELECT TOP (10) * FROM [{0}] WHERE [{1}] LIKE @Param1 ORDER BY [{1}]",
                        BOType.Name, DisplayMember);

                List<SimpleObject> source = repository.session.GetObjects(BOType,
                    statement,
                    new object[] { "%" + d.textBox1.Text + "%" });

                d.headerControl1.Text = Caption;
                // Only the first ten rows are held, and later keystrokes re-query instead of
                // filtering this list.
                d.items = source;
                d.DisplayMember = DisplayMember;
                d.listBox1.DisplayMember = DisplayMember;
                d.listBox1.DataSource = source;

                d.pnlKB.Visible = SideKeyboard;
                // ItemType and session must both be set for textBox1_TextChanged to build its
                // query.
                d.LiveConnection = true;
                d.ItemType = BOType;
                d.session = repository.session;

                if (AllowAdd)
                {
                    d.buttonBar1.AddItem("Add");
                }

                // Returns the highlighted row, or null on Cancel. The finally block disposes the
                // dialog either way.
                if (d.ShowDialog() == DialogResult.OK)
                    return d.listBox1.SelectedItem;
                else
                    return null;
            }
            finally
            {
                d.Dispose();
            }
        }

        /// <summary>
        /// Same as the next overload with no Add button.
        /// </summary>
        public static object Choose(object DataSource, string DisplayMember, string Caption, bool SideKeyboard)
        {
            return Choose(DataSource, DisplayMember, Caption, SideKeyboard, false);
        }

        public static object Choose(object DataSource, string DisplayMember, string Caption, bool SideKeyboard, bool AllowAdd)
        {
            SelectionDialog d = new SelectionDialog();
            try
            {
                // The list and its item type are what the search box filters.
                d.items = (IList)DataSource;
                // For an empty list, ItemType is object, which has no DisplayMember property, so
                // typing stops the filter early.
                d.ItemType = d.items.Count > 0 ? d.items[0].GetType() : typeof(object);
                d.headerControl1.Text = Caption;
                d.DisplayMember = DisplayMember;
                d.listBox1.DisplayMember = DisplayMember;
                d.listBox1.DataSource = DataSource;

                d.pnlKB.Visible = SideKeyboard;
                d.LiveConnection = false;

                if (AllowAdd)
                {
                    d.buttonBar1.AddItem("Add");
                }

                if (d.ShowDialog() == DialogResult.OK)
                    return d.listBox1.SelectedItem;
                else
                    return null;
            }
            finally
            {
                d.Dispose();
            }
        }

        /// <summary>
        /// Same as the next overload with no Add button.
        /// </summary>
        public static T Choose<T>(List<T> DataSource, string DisplayMember, string Caption, bool SideKeyboard)
        {
            return Choose<T>(DataSource, DisplayMember, Caption, SideKeyboard, false);
        }

        /// <summary>
        /// Unlike the object overloads, exceptions are reported through MessageDialog and turn into
        /// default(T) instead of propagating.
        /// </summary>
        public static T Choose<T>(List<T> DataSource, string DisplayMember, string Caption, bool SideKeyboard, bool AllowAdd)
        {
            SelectionDialog d = new SelectionDialog();
            try
            {
                d.items = DataSource;
                d.DisplayMember = DisplayMember;
                // ItemType comes from T rather than from the first element, so property filtering
                // works even on an empty list.
                d.ItemType = typeof(T);

                d.headerControl1.Text = Caption;
                d.listBox1.DisplayMember = DisplayMember;
                d.listBox1.DataSource = DataSource;

                d.pnlKB.Visible = SideKeyboard;
                d.LiveConnection = false;

                if (AllowAdd)
                {
                    d.buttonBar1.AddItem("Add");
                }

                if (d.ShowDialog() == DialogResult.OK)
                    return (T)d.listBox1.SelectedItem;
                else
                    return default(T);
            }
            catch (Exception err)
            {
                MessageDialog.ShowException(err);

                return default(T);
            }
            finally
            {
                d.Dispose();
            }
        }

        /// <summary>
        /// Same as the next overload with no Add button.
        /// </summary>
        public static string Choose(List<string> values, string Caption, bool SideKeyboard)
        {
            return Choose(values, Caption, SideKeyboard, false);
        }

        /// <summary>
        /// DisplayMember stays unset, so typing filters with a case-insensitive prefix match on the
        /// strings themselves.
        /// </summary>
        public static string Choose(List<string> values, string Caption, bool SideKeyboard, bool AllowAdd)
        {
            SelectionDialog d = new SelectionDialog();
            try
            {
                d.headerControl1.Text = Caption;
                d.LiveConnection = false;
                d.pnlKB.Visible = SideKeyboard;

                d.listBox1.DataSource = values;
                d.items = values;

                if (AllowAdd)
                {
                    d.buttonBar1.AddItem("Add");

                    // Makes room for OK, CANCEL and Add on one page, where the designer default
                    // shows two.
                    d.buttonBar1.ButtonsPerPage = 3;
                }

                // Cancel and errors both yield String.Empty, so callers cannot tell them apart
                // from an empty selection.
                if (d.ShowDialog() == DialogResult.OK)
                    return (string)d.listBox1.SelectedItem;
                else
                    return String.Empty;
            }
            catch (Exception err)
            {
                MessageDialog.ShowException(err);

                return string.Empty;
            }
            finally
            {
                d.Dispose();
            }
        }
        #endregion

        #endregion

        #region EVENT HANDLERS
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            SizeButtonBar();
        }

        /// <summary>
        /// Fills the space below the list box with a 4-pixel gap. With a client height of 455, a
        /// list box top of 0 and a list box height of 306, the result is 455 - 306 - 4 = 145.
        /// </summary>
        private void SizeButtonBar()
        {
            buttonBar1.Height = this.ClientRectangle.Height-(listBox1.Height+listBox1.Top)-4;
        }

        private void SelectionDialog_Activated(object sender, EventArgs e)
        {
            //Show dialog doesn't focus the control automatically.
            textBox1.Focus();
        }

        /// <summary>
        /// Receives the dialog itself, so handlers can read Entry before the dialog closes.
        /// </summary>
        public delegate void AddDelegate(SelectionDialog Sender);

        /// <summary>
        /// Add requires non-empty text and calls every subscriber before closing with OK. The
        /// caller still gets listBox1's SelectedItem, not the typed entry. Any caption other than
        /// Add or OK cancels.
        /// </summary>
        private void buttonBar1_ButtonClick(SeltaTro.Controls.ButtonBarItem item)
        {
            if (item.Caption == "Add")
            {
                if (string.IsNullOrEmpty(this.Entry))
                {
                    MessageDialog.ShowMessage("ERROR", "Please enter a value first.", 10);
                }
                else
                {

                    if (addHandler != null)
                        addHandler(this);

                    this.DialogResult = DialogResult.OK;
                }

            }
            else
                if (item.Caption == "OK")
                    this.DialogResult = DialogResult.OK;
                else
                    this.DialogResult = DialogResult.Cancel;

        }



        /// <summary>
        /// Live mode keeps at most ten database matches containing the typed text anywhere.
        /// Non-live mode keeps the items whose display text starts with it.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (LiveConnection)
            {
                // If DisplayMember is empty or not a property of ItemType, the keystroke leaves
                // the list unchanged.
                if (string.IsNullOrEmpty(DisplayMember))
                    return;

                PropertyInfo dispName = ItemType.GetProperty(DisplayMember);

                if (dispName == null)
                    return;

                // The DataSource is cleared before the query so the list is rebuilt from the new
                // results instead of the old binding.
                listBox1.DataSource = null;

                string q = string.Format("SELECT TOP (10) * FROM [{0}] WHERE [{1}] LIKE @Param1 ORDER BY [{1}]",
                        ItemType.Name, DisplayMember);

                List<SimpleObject> options = session.GetObjects(ItemType,
                    q,
                    new object[] { "%" + textBox1.Text + "%" });

                listBox1.DataSource = options;
                // Clearing DataSource above also cleared DisplayMember.
                listBox1.DisplayMember = DisplayMember;

            }
            else
            {
                // String items are compared case-insensitively and property values
                // case-sensitively. For example, with items "Apple" and "banana", typing "B"
                // matches "banana" only in string mode.
                List<object> options = new List<object>();

                listBox1.DataSource = null;

                if (string.IsNullOrEmpty(DisplayMember))
                {
                    foreach (string o in items)
                    {
                        if (o.ToLower().StartsWith(textBox1.Text.ToLower()))
                            options.Add(o);
                    }
                }
                else
                {
                    PropertyInfo dispName = ItemType.GetProperty(DisplayMember);

                    if (dispName == null)
                        return;

                    String s;

                    foreach (object o in items)
                    {
                        s = dispName.GetValue(o, null).ToString();
                        if (s.StartsWith(textBox1.Text))
                            options.Add(o);
                    }
                }

                // With no matches, DataSource stays null and the list shows nothing.
                if (options.Count > 0)
                {
                    listBox1.DataSource = options;
                    listBox1.DisplayMember = DisplayMember;
                }
            }


        }

        /// <summary>
        /// Fires once, 250 ms after the timer starts, to take focus again, then disables itself.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            textBox1.Focus();
        }


        #endregion
    }
}
