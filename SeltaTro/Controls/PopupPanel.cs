using System.Windows.Forms;
using System.ComponentModel;



namespace SeltaTro.Controls
	{
	/// <summary>
	/// Creates a base class for all popup panels
	/// </summary>
	public class PopupPanel: UserControl
		{
		#region Declarations
		/// <summary>
		/// Handlers take no arguments, so a handler cannot tell which panel raised it unless it
		/// holds its own reference.
		/// </summary>
		public delegate void AdminEventHandler();
		/// <summary>
		/// The events are backed by private delegate fields with explicit accessors so that Load,
		/// Cancel and Save can raise them from this class.
		/// </summary>
		private AdminEventHandler eOnCancel;
		private AdminEventHandler eOnSave;
		private AdminEventHandler eOnShown;
		private string mCaption;
		private System.Drawing.Image mIcon;

		#endregion
		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new instance of the PopupPanel class
		/// </summary>
		public PopupPanel()
			{
			// This call is required by the designer
			InitializeComponent();
			}

		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets the title of the panel
		/// </summary>
		public string Caption
			{
			get { return mCaption; }
			set { mCaption = value; }
			}

		/// <summary>
		/// Gets or sets the icon to display in the admin tree
		/// </summary>
		public System.Drawing.Image Icon
			{
			get { return mIcon; }
			set { mIcon = value; }
			}

		#endregion
		#region Events

		/// <summary>
		/// Event that gets fired when the panel is cancelled
		/// </summary>
		public event AdminEventHandler OnCancel
			{
			add { eOnCancel += value; }
			remove { eOnCancel -= value; }
			}

		/// <summary>
		/// Event that gets fired when the panel is saved
		/// </summary>
		public event AdminEventHandler OnSave
			{
			add { eOnSave += value; }
			remove { eOnSave -= value; }
			}

		/// <summary>
		/// Event that gets fired when the panel is first shown
		/// </summary>
		public event AdminEventHandler OnShown
			{
			add { eOnShown += value; }
			remove { eOnShown -= value; }
			}

		#endregion
		#region Public Functions

		/// <summary>
		/// Called when the panel is first opened
		/// </summary>
		public void Load()
			{
			// The null check is needed because invoking a delegate with no handlers attached
			// throws NullReferenceException.
			if (eOnShown != null) eOnShown();

			}

		/// <summary>
		/// Called when the cancel button is pressed
		/// </summary>
		public void Cancel()
			{
			if (eOnCancel != null) eOnCancel();
			}

		/// <summary>
		/// Called when the save button is pressed
		/// </summary>
		public void Save()
			{
			if (eOnSave != null) eOnSave();
			}

		/// <summary>
		/// Called when the help button is pressed
		/// </summary>
		/// <returns>The help text for the panel</returns>
		public virtual string GetHelp()
			{
			// Subclasses override GetHelp to supply panel-specific text; this text is returned
			// when they do not.
			return "There is no help available for this panel. Please refer to the documentation provided with your software for assistance.";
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			}

		#endregion

		} // PopupPanel
	} // namespace
