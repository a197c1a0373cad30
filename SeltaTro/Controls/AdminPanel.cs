using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


namespace SeltaTro.Controls
	{
	/// <summary>
	/// A PopupPanel that contains the AdminGroup for the control.
	/// <para>In the Admin_OnSave() and Admin_OnCancel() functions place the information to save on a save and return the settings to original on
	/// a cancel.</para>
	/// <para>In the Admin_OnShown() function place the information needed to display your current settings.</para>
	/// <para>In the OnPaintBackground() function the GradientStart and GradientEnd properties manage the colors that are used to paint the
	/// background of the panel</para>
	/// </summary>
	public class AdminPanel: PopupPanel
		{
		#region Declarations
		/// <summary>
		/// These defaults apply until the properties are set: the gradient runs from LightSkyBlue
		/// at the top to Navy at the bottom.
		/// </summary>
		Color _GradientEnd = Color.Navy;
		Color _GradientStart = Color.LightSkyBlue;



		private string mGroupName;
		private bool mHidden;
		private AdminGroup mMode;

		#endregion
		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion
		#region Constructors
		/// <summary>
		/// Creates a new instance of the AdminPanel class
		/// </summary>
		public AdminPanel()
			{
			// This call is required by the designer
			InitializeComponent();
			}

	

		#endregion
		#region Overrides

		protected override void OnPaintBackground(PaintEventArgs e)
			{
			// The gradient is drawn only on Windows CE. On any other platform the background is
			// cleared to BackColor, and the gradient colors have no visible effect.
			if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
			GraphicsExtension.GradientFill(e.Graphics, this.ClientRectangle,
	GradientStart, GradientEnd, GraphicsExtension.FillDirection.TopToBottom);
			else
				e.Graphics.Clear(this.BackColor);

		
			}


		#endregion
		#region Properties


		/// <summary>
		/// Gets or sets the color used to paint the end of the gradient in the OnPaintBackground function
		/// </summary>
		public System.Drawing.Color GradientEnd
			{
			get { return _GradientEnd; }
			set
				{
				_GradientEnd = value;
				// Refresh repaints at once so the new color shows; setting both colors in a row
				// repaints twice.
				this.Refresh();
				}
			}

		/// <summary>
		/// Gets or sets the color used to paint the beginning of the gradient in the OnPaintBackground function.
		/// </summary>
		public System.Drawing.Color GradientStart
			{
			get { return _GradientStart; }
			set
				{
				_GradientStart = value;
				this.Refresh();
				}
			}

		/// <summary>
		/// Gets or sets the name of the group that the panel belongs to
		/// </summary>
		public string GroupName
			{
			// These properties only store their values and trigger no repaint.
			get { return mGroupName; }
			set { mGroupName = value; }
			}

		/// <summary>
		/// Gets or sets a value that determines if the panel is hidden from the tree
		/// </summary>
		public bool Hidden
			{
			get { return mHidden; }
			set { mHidden = value; }
			}
		
		/// <summary>
		/// Gets or sets the required user mode
		/// </summary>
		public AdminGroup Mode
			{
			get { return mMode; }
			set { mMode = value; }
			}
		#endregion
		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
			{
			if (disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
			{
			this.SuspendLayout();
			// 
			// AdminControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "AdminControl";
			this.Size = new System.Drawing.Size(495, 377);
			this.ResumeLayout(false);

			}

		#endregion


		} // AdminPanel
	} // namespace
