/*
 * Shows a header strip above a paged grid of buttons built from the rows of a DataTable. LoadData
 * adds one gallery item per row, labelled from a chosen column and carrying the DataRow itself as
 * the item value. Clicking an item raises OnItemSelected with that row, and the header's close
 * button raises OnCancelSelected. The public properties forward straight to the two child
 * controls, so they depend on the constructor having run InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;


namespace SeltaTro.Controls
{
	/// <summary>
	/// Summary description for ucGallery.
	/// </summary>
	public class ucGallery : UserControl
	{
		#region Member
		/// <summary>
		/// Holds the table last passed to LoadData, so that ClearData can dispose it later.
		/// </summary>
		DataTable CurrentTable;
		private HeaderControl HeaderControl;
		private GalleryControl GalleryControl;
		#endregion
		#region Events
		public delegate void DataRowSelected( DataRow Row );
		/// <summary>
		/// Raised with the DataRow that LoadData stored as the clicked item's value.
		/// </summary>
		public event DataRowSelected OnItemSelected;

		public delegate void CancelSelected();
		public event CancelSelected OnCancelSelected;
		
		#endregion
		#region Properties
		public Font HeaderFont{ get{ return HeaderControl.Font; } set{HeaderControl.Font = value;} }
		public Color HeaderGradiantStart{ get{ return HeaderControl.GradientStart; } set{HeaderControl.GradientStart = value;} }
		public Color HeaderGradiantEnd{ get{ return HeaderControl.GradientEnd; } set{HeaderControl.GradientEnd = value;} }
		public string HeaderText{ get{ return HeaderControl.Text; } set{HeaderControl.Text = value;} }
		public Color HeaderTextColor{ get{ return HeaderControl.HighlightColor; } set{HeaderControl.HighlightColor = value;} }
		/// <summary>
		/// This is the only property that checks for a missing HeaderControl: reads return false
		/// and writes are ignored.
		/// </summary>
		public bool ShowCloseButton
		{
			get
			{
				if( HeaderControl != null )
					return( HeaderControl.ShowCloseButton );
				return false;
			}
			set
			{
				if( HeaderControl != null )
					HeaderControl.ShowCloseButton = value;
			}
		}

		public Color ArrowColor{ get{ return GalleryControl.ArrowColor; } set{ GalleryControl.ArrowColor = value; } }
		public Color ArrowColorDisabled{ get{ return GalleryControl.ArrowColorDisabled; } set{ GalleryControl.ArrowColorDisabled = value; } }
		public Color ArrowColorPressed{ get{ return GalleryControl.ArrowColorPressed; } set{ GalleryControl.ArrowColorPressed = value; } }
		public Color ButtonBorderColor{ get{ return GalleryControl.ButtonBorderColor; } set{ GalleryControl.ButtonBorderColor = value; } }
		public int ButtonBorderWidth{ get{ return GalleryControl.ButtonBorderWidth; } set{ GalleryControl.ButtonBorderWidth = value; } }
		public Color ButtonColor{ get{ return GalleryControl.ButtonColor; } set{ GalleryControl.ButtonColor = value; } }
		public Color ButtonColorPressed{ get{ return GalleryControl.ButtonColorPressed; } set{ GalleryControl.ButtonColorPressed = value; } }
		public int Columns{ get{ return GalleryControl.Columns; } set{ GalleryControl.Columns = value; } }
		public Font ButtonFont{ get{ return GalleryControl.Font; } set{ GalleryControl.Font = value; } }
		public int Rows{ get{ return GalleryControl.Rows; } set{ GalleryControl.Rows = value; } }
		public Color TextColor{ get{ return GalleryControl.TextColor; } set{ GalleryControl.TextColor = value; } }
		public Color TextColorPressed{ get{ return GalleryControl.TextColorPressed; } set{ GalleryControl.TextColorPressed = value; } }
		public TextStyle ButtonTextStyle{ get{ return GalleryControl.TextStyle; } set{ GalleryControl.TextStyle = value; } }
		#endregion
		#region Public Members
		/// <summary>
		/// Appends to the existing items without clearing them, so loading twice shows every row
		/// twice; ClearAndLoadData replaces them instead. A null table or an unknown column name
		/// throws; the error is traced and rethrown, and items added before the failing row stay in
		/// the gallery.
		/// </summary>
		public void LoadData( DataTable Data, string DisplayMember )
		{
			try
			{
				CurrentTable = Data;
				for( int Index = 0; Index < CurrentTable.Rows.Count; Index ++ )
				{
					// The label is the column value's ToString(), so a DBNull cell gives an empty
					// label. The item has no image, and its value is the row.
					this.GalleryControl.AddItem( CurrentTable.Rows[Index][DisplayMember].ToString(), null, CurrentTable.Rows[Index] );
				}
			}
			catch( Exception Ex )
			{
				Trace.WriteLine(Ex.ToString() ) ;
				throw( Ex );
			}
		}
		public void ClearAndLoadData( DataTable Data, string DisplayMember )
		{
			ClearData();
			LoadData( Data, DisplayMember );
		}
		public void ClearData()
		{
			try
			{
				this.GalleryControl.ClearAll();
				// When nothing has been loaded, CurrentTable is null and the
				// NullReferenceException is swallowed here. The field is not reset afterwards.
				try{ CurrentTable.Dispose(); }catch{}
			}
			catch( Exception Ex )
			{
				Trace.WriteLine(Ex.ToString() ) ;
				throw( Ex );
			}
		}
		#endregion
		#region Controls Events

		/// <summary>
		/// The control stays disabled while subscribers run, which blocks further clicks.
		/// Afterwards the selection is cleared so that no item stays highlighted.
		/// </summary>
		private void GalleryControl_ItemClicked(object sender, GalleryItem item)
		{
			Enabled = false;
			if( this.OnItemSelected != null )
				OnItemSelected( (DataRow) item.Value);
			GalleryControl.SelectedItems.Clear();
			Enabled = true;
		}

		/// <summary>
		/// Reachable only when ShowCloseButton has been set to true; InitializeComponent sets it to
		/// false.
		/// </summary>
		private void HeaderControl_OnClosePressed()
		{
			if( this.OnCancelSelected != null )
				OnCancelSelected();
		}


		#endregion	
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ucGallery()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			base.Dispose( disposing );
		}

		/// <summary>
		/// HeaderControl is added last, and WinForms docks controls in reverse order of the
		/// collection. The header therefore takes the top strip, and the gallery fills the
		/// remaining space.
		/// </summary>
		private void InitializeComponent()
		{
			this.GalleryControl = new SeltaTro.Controls.GalleryControl();
			this.HeaderControl = new SeltaTro.Controls.HeaderControl();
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
			this.GalleryControl.TabIndex = 1;
			this.GalleryControl.Text = "galleryControl1";
			this.GalleryControl.TextColor = System.Drawing.Color.Black;
			this.GalleryControl.TextColorPressed = System.Drawing.Color.White;
			this.GalleryControl.TextStyle = SeltaTro.TextStyle.Flat;
			this.GalleryControl.UseTheme = false;
			this.GalleryControl.ItemClicked += new SeltaTro.Controls.GalleryControl.ItemClickedHandler(this.GalleryControl_ItemClicked);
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
			this.HeaderControl.Size = new System.Drawing.Size(640, 43);
			this.HeaderControl.TabIndex = 0;
			this.HeaderControl.Text = "Header";
			this.HeaderControl.TextStyle = SeltaTro.TextStyle.Shadow;
			this.HeaderControl.UseTheme = false;
			this.HeaderControl.OnClosePressed += new SeltaTro.Controls.HeaderControl.HeaderControlClose(this.HeaderControl_OnClosePressed);
			// 
			// ucGallery
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.GalleryControl);
			this.Controls.Add(this.HeaderControl);
			this.Name = "ucGallery";
			this.Size = new System.Drawing.Size(640, 480);
			this.ResumeLayout(false);

		}
		#endregion
		
	}
}
