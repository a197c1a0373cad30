/*
 * Shows the rows of a DataTable as buttons in a gallery grid, under a header label that has a
 * close image in its corner. Callers load a table with LoadData or ClearAndLoadData and name the
 * column whose text labels each button. Each button keeps its DataRow, so a click raises
 * OnItemSelected with that row. A click on the close image raises OnCancelSelected. The public
 * properties forward to label1, pictureBox1 or the GalleryControl field, and CurrentTable holds
 * the loaded table between a load and the next clear.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Utility;
using SeltaTro.Properties;


namespace SeltaTro.Controls
{
	///<summary>
	/// ucGalleryCustom  
	/// </summary>
	public class ucGalleryCustom : UserControl
	{
		/// <summary>
		/// Row is the DataRow that LoadData stored as the clicked item's value.
		/// </summary>
		public delegate void DataRowSelected(DataRow Row);
		public delegate void CancelSelected();

		/// <summary>
		/// Raised from GalleryControl_ItemClicked, once per click, while this control is disabled.
		/// </summary>
		public event DataRowSelected OnItemSelected;
		/// <summary>
		/// Raised by both pictureBox1_Click and HeaderControl_OnClosePressed.
		/// </summary>
		public event CancelSelected OnCancelSelected;

		/// <summary>
		/// notPressed keeps the close image that the designer loaded, and Pressed is the resource
		/// image that pictureBox1_MouseDown swaps in.
		/// </summary>
		private Image notPressed;
		private Image Pressed;

		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// This is the gallery that receives the loaded items and that every button, arrow and
		/// background property forwards to. The properties never touch galleryControl1.
		/// </summary>
		private GalleryControl GalleryControl;
		private System.Windows.Forms.Label label1;
		private GalleryControl galleryControl1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucGalleryCustom));
			this.GalleryControl = new SeltaTro.Controls.GalleryControl();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.galleryControl1 = new SeltaTro.Controls.GalleryControl();
			this.SuspendLayout();
			// 
			// GalleryControl
			// 
			this.GalleryControl.ArrowColor = System.Drawing.Color.Black;
			this.GalleryControl.ArrowColorDisabled = System.Drawing.Color.DarkGray;
			this.GalleryControl.ArrowColorPressed = System.Drawing.Color.Green;
			this.GalleryControl.BorderColor = System.Drawing.Color.Black;
			this.GalleryControl.BorderWidth = 0;
			this.GalleryControl.ButtonBorderColor = System.Drawing.Color.Transparent;
			this.GalleryControl.ButtonBorderWidth = 1;
			this.GalleryControl.ButtonColor = System.Drawing.Color.White;
			this.GalleryControl.ButtonColorPressed = System.Drawing.Color.Black;
			this.GalleryControl.Columns = 3;
			this.GalleryControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GalleryControl.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.GalleryControl.ForeColor = System.Drawing.Color.Black;
			this.GalleryControl.GradientEnd = System.Drawing.Color.DimGray;
			this.GalleryControl.GradientStart = System.Drawing.Color.DimGray;
			this.GalleryControl.HighlightColor = System.Drawing.Color.White;
			this.GalleryControl.Images = null;
			this.GalleryControl.Location = new System.Drawing.Point(0, 43);
			this.GalleryControl.MultiSelect = false;
			this.GalleryControl.Name = "GalleryControl";
			this.GalleryControl.Rows = 3;
			this.GalleryControl.SelectedPage = 0;
			this.GalleryControl.ShadowColor = System.Drawing.Color.Empty;
			this.GalleryControl.ShadowDepth = 0;
			this.GalleryControl.Size = new System.Drawing.Size(640, 437);
			this.GalleryControl.Spacing = 4;
			this.GalleryControl.TabIndex = 4;
			this.GalleryControl.Text = "galleryControl1";
			this.GalleryControl.TextColor = System.Drawing.Color.Black;
			this.GalleryControl.TextColorPressed = System.Drawing.Color.White;
			this.GalleryControl.TextStyle = SeltaTro.TextStyle.Flat;
			this.GalleryControl.UseTheme = false;
			this.GalleryControl.ItemClicked += new SeltaTro.Controls.GalleryControl.ItemClickedHandler(this.GalleryControl_ItemClicked);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(640, 43);
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(601, 4);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(35, 35);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// galleryControl1
			// 
			this.galleryControl1.ArrowColor = System.Drawing.Color.Green;
			this.galleryControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
			this.galleryControl1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
			this.galleryControl1.BorderColor = System.Drawing.Color.Black;
			this.galleryControl1.BorderWidth = 2;
			this.galleryControl1.ButtonBorderColor = System.Drawing.Color.Black;
			this.galleryControl1.ButtonBorderWidth = 1;
			this.galleryControl1.ButtonColor = System.Drawing.Color.White;
			this.galleryControl1.ButtonColorPressed = System.Drawing.Color.Black;
			this.galleryControl1.Columns = 3;
			this.galleryControl1.ForeColor = System.Drawing.Color.Black;
			this.galleryControl1.GradientEnd = System.Drawing.Color.ForestGreen;
			this.galleryControl1.GradientStart = System.Drawing.Color.LightGreen;
			this.galleryControl1.HighlightColor = System.Drawing.Color.White;
			this.galleryControl1.Images = null;
			this.galleryControl1.Location = new System.Drawing.Point(247, 173);
			this.galleryControl1.MultiSelect = false;
			this.galleryControl1.Name = "galleryControl1";
			this.galleryControl1.Rows = 2;
			this.galleryControl1.SelectedPage = 0;
			this.galleryControl1.ShadowColor = System.Drawing.Color.DimGray;
			this.galleryControl1.ShadowDepth = 1;
			this.galleryControl1.Size = new System.Drawing.Size(8, 8);
			this.galleryControl1.Spacing = 4;
			this.galleryControl1.TabIndex = 6;
			this.galleryControl1.Text = "galleryControl1";
			this.galleryControl1.TextColor = System.Drawing.Color.Black;
			this.galleryControl1.TextColorPressed = System.Drawing.Color.White;
			this.galleryControl1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.galleryControl1.UseTheme = true;
			// 
			// ucGalleryCustom
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.galleryControl1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.GalleryControl);
			this.Controls.Add(this.label1);
			this.Name = "ucGalleryCustom";
			this.Size = new System.Drawing.Size(640, 480);
			this.ResumeLayout(false);

		}

		#endregion

		public ucGalleryCustom()
		{
			InitializeComponent();
			// Read after InitializeComponent, because pictureBox1.Image is only loaded from
			// resources inside that call.
			notPressed = pictureBox1.Image;
			Pressed = Resources.SMALL_CANCELPressed;
		}
		
		#region Values


		#region Header
		/// <summary>
		/// Like the other header properties, the getter falls back to a default when label1 is
		/// null, and the setter then does nothing.
		/// </summary>
		public System.Drawing.Font HeaderFont
		{
			get
			{

				if (this.label1 != null)
				{
					return this.label1.Font;
				}
				return null;
			}
			set
			{
				if (this.label1 != null)
				{
					this.label1.Font = value;
				}
			}
		}
		public System.Drawing.Color HeaderBackColor
		{
			get
			{

				if (this.label1 != null)
				{
					return this.label1.BackColor;
				}
				return Color.White;
			}
			set
			{
				if (this.label1 != null)
				{
					this.label1.BackColor = value;
				}
			}
		}
		/// <summary>
		/// HeaderGradiantStart and HeaderGradiantEnd both map to the one label BackColor, so the
		/// header shows a single colour. Whichever of the two is set last wins, and both getters
		/// return the same value.
		/// </summary>
		public System.Drawing.Color HeaderGradiantStart
		{
			get
			{
				return HeaderBackColor;
			}
			set
			{
				HeaderBackColor = value;
			}
		}
		public System.Drawing.Color HeaderGradiantEnd
		{
			get
			{
				return HeaderBackColor;
			}
			set
			{
				HeaderBackColor = value;
			}
		}
		public string HeaderText
		{
			get
			{

				if (this.label1 != null)
				{
					return this.label1.Text;
				}
				return string.Empty;
			}
			set
			{
				if (this.label1 != null)
				{
					this.label1.Text = value;
				}
			}
		}
		
		public Color HeaderTextColor
		{
			get
			{

				if (this.label1 != null)
				{
					return this.label1.ForeColor;
				}
				return Color.White;
			}
			set
			{
				if (this.label1 != null)
				{
					this.label1.ForeColor = value;
				}
			}
		}
		/// <summary>
		/// Hides or shows the close image that raises OnCancelSelected.
		/// </summary>
		public bool ShowCloseButton
		{
			get
			{

				if (this.pictureBox1 != null)
				{
					return this.pictureBox1.Visible;
				}
				return false;
			}
			set
			{
				if (this.pictureBox1 != null)
				{
					this.pictureBox1.Visible = value;
				}
			}
		}
		#endregion
		#region Arrows
		/// <summary>
		/// Color of the button Arrows
		/// </summary>
		public Color ArrowColor
		{
			get { return GalleryControl.ArrowColor; }
			set { GalleryControl.ArrowColor = value; }
		}
		/// <summary>
		/// Color of the Button Arrow when disabled
		/// </summary>
		public Color ArrowColorDisabled
		{
			get { return GalleryControl.ArrowColorDisabled; }
			set { GalleryControl.ArrowColorDisabled = value; }
		}
		/// <summary>
		/// Color of the Button Arrow when pressed
		/// </summary>
		public Color ArrowColorPressed
		{
			get { return GalleryControl.ArrowColorPressed; }
			set { GalleryControl.ArrowColorPressed = value; }
		}
		#endregion
		#region Buttons


		/// <summary>
		/// Button Border Color
		/// </summary>
		public Color ButtonBorderColor
		{
			get { return GalleryControl.ButtonBorderColor; }
			set { GalleryControl.ButtonBorderColor = value; }
		}
		/// <summary>
		/// Button Border width
		/// </summary>
		public int ButtonBorderWidth
		{
			get { return GalleryControl.ButtonBorderWidth; }
			set { GalleryControl.ButtonBorderWidth = value; }
		}
		/// <summary>
		/// Button Color
		/// </summary>
		public Color ButtonColor
		{
			get { return GalleryControl.ButtonColor; }
			set { GalleryControl.ButtonColor = value; }
		}
		/// <summary>
		/// Button Color When Pressed
		/// </summary>
		public Color ButtonColorPressed
		{
			get { return GalleryControl.ButtonColorPressed; }
			set { GalleryControl.ButtonColorPressed = value; }
		}
		/// <summary>
		/// Number of button columns
		/// </summary>
		public int Columns
		{
			get { return GalleryControl.Columns; }
			set { GalleryControl.Columns = value; }
		}
		
		/// <summary>
		/// Button Font
		/// </summary>
		public System.Drawing.Font ButtonFont
		{
			// Maps to the gallery's own Font, which the designer sets to Arial 14.
			get { return GalleryControl.Font; }
			set { GalleryControl.Font = value; }
		}
		/// <summary>
		/// Number of Rows
		/// </summary>
		public int Rows
		{
			get { return GalleryControl.Rows; }
			set { GalleryControl.Rows = value; }
		}
		/// <summary>
		/// The TextColor
		/// </summary>
		public Color TextColor
		{
			get { return GalleryControl.TextColor; }
			set { GalleryControl.TextColor = value; }
		}
		/// <summary>
		/// The TextColor when Pressed
		/// </summary>
		public Color TextColorPressed
		{
			get { return GalleryControl.TextColorPressed; }
			set { GalleryControl.TextColorPressed = value; }
		}
		/// <summary>
		/// Button Text Style
		/// </summary>
		public TextStyle ButtonTextStyle
		{
			get { return GalleryControl.TextStyle; }
			set { GalleryControl.TextStyle = value; }
		}
		#endregion
		#region Background


		/// <summary>
		/// Background Gradiant Start
		/// </summary>
		public Color BackGradiantStart
		{
			get { return GalleryControl.GradientStart; }
			set { GalleryControl.GradientStart = value; }
		}
		/// <summary>
		/// Background Gradiant End
		/// </summary>
		public Color BackGradiantEnd
		{
			get { return GalleryControl.GradientEnd; }
			set { GalleryControl.GradientEnd = value; }
		}
		#endregion
		#endregion

		#region Methods
		/// <summary>
		/// Clear And Load Data
		/// </summary>
		/// <param name="Data">The Data to load</param>
		/// <param name="DisplayMember">The Display member</param>
		public void ClearAndLoadData(DataTable Data, string DisplayMember)
		{
			// Clears first so the old buttons and the old table are gone before the new rows are
			// added. LoadData on its own appends to any items already shown.
			ClearData();
			LoadData(Data, DisplayMember);
		}

		/// <summary>
		/// Clears the Control
		/// </summary>
		public void ClearData()
		{
			try
			{

				this.GalleryControl.ClearAll();
				// On the first call CurrentTable is still null. The empty catch swallows the
				// resulting NullReferenceException, or any Dispose failure, so the gallery stays
				// cleared.
				try
				{
					this.CurrentTable.Dispose();
				}
				catch { }
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				throw ex;
			}
		}

		/// <summary>
		/// Loads the data and builds the buttons
		/// </summary>
		/// <param name="Data">The Data to Load</param>
		/// <param name="DisplayMember">The column to use to create the buttons</param>
		public void LoadData(DataTable Data, string DisplayMember)
		{
			try
			{
				// Only the reference is kept, so a later ClearData disposes the caller's own
				// DataTable.
				this.CurrentTable = Data;
				int Count = this.CurrentTable.Rows.Count;
				for (int i = 0; i < Count; i++)
				{
					// Each row's DisplayMember value, turned into a string, becomes the button
					// text, and a DBNull value gives an empty string. The row itself becomes the
					// item value that the click handler casts back. A missing column throws part
					// way through the loop, and the buttons added before the failure stay in the
					// gallery.
					this.GalleryControl.AddItem(this.CurrentTable.Rows[i][DisplayMember].ToString(), null, this.CurrentTable.Rows[i]);
				}
			}
			catch (Exception ex)
			{
				
				Trace.WriteLine(ex.ToString());
				throw ex;
			}
		}
		private DataTable CurrentTable;
		#endregion

		#region Events
		/// <summary>
		/// The control is disabled while subscribers run so that further clicks are ignored. The
		/// selection is then cleared so that no button stays drawn as pressed.
		/// </summary>
		private void GalleryControl_ItemClicked(object sender, GalleryItem item)
		{
			//Prevent Multiple Button Clicks
			this.Enabled = false;
			if (OnItemSelected != null)
			{
				// The cast holds for items added by LoadData, because each one's value is a
				// DataRow.
				OnItemSelected((DataRow)item.Value);
			}
			//Reset Buttons
			GalleryControl.SelectedItems.Clear();
			this.Enabled = true;
		}
		
		/// <summary>
		/// Does the same as a click on the close image: it raises OnCancelSelected only when there
		/// is a subscriber.
		/// </summary>
		private void HeaderControl_OnClosePressed()
		{
			//Process Close
			if (OnCancelSelected != null)
			{
				OnCancelSelected();
			}
		}
		#endregion

		private void pictureBox1_Click(object sender, EventArgs e)
		{
			if (OnCancelSelected != null)
			{
				OnCancelSelected();
			}
		}

		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			// Shows the pressed close image while the mouse button is down.
			pictureBox1.Image = Pressed;
		}

		private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
		}
	}

}
