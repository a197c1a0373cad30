using System.ComponentModel;

namespace SeltaTro.Themes
{
	/// <summary>
	/// The Theme Manager Control.  
	/// This control manages the current Theme.  It talks to all the controls and ensures
	/// that they update whever the theme changes.
	/// </summary>
	public class ThemeMgr : System.ComponentModel.Component
	{
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		public ThemeMgr()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Adding to the container ties this component's disposal to the container's owner.
		/// </summary>
		public ThemeMgr(System.ComponentModel.IContainer container)
		{			
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Forwards to the static ThemeManager, so every ThemeMgr shares one theme; setting it here
		/// affects all of them.
		/// </summary>
		public Theme CurrentTheme
		{
			get { return ThemeManager.CurrentTheme; }
			set { ThemeManager.CurrentTheme = value; }
		}

		/// <summary>
		/// Also static, so disabling themes through any instance disables them for all.
		/// </summary>
		public bool DisableThemes
		{
			get { return ThemeManager.DisableThemes; }
			set { ThemeManager.DisableThemes = value; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows.Forms Internals
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion		
	}
}
