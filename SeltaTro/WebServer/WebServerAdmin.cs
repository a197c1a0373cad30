/*
 * Shows a bool setting as an on/off switch: on show it loads node WebServer, key Enabled,
 * defaulting to false; on save it writes the switch state back.
 */
using SeltaTro.Utility;
using Microsoft.Win32;

namespace SeltaTro.WebServer
	{
	public partial class WebServerAdmin: SeltaTro.Controls.AdminPanel
		{
		#region Constructors
		public WebServerAdmin()
			{
			InitializeComponent();
			}


		#endregion
		#region Events


		private void WebServerAdmin_OnShown()
			{
			//get enabled state
			if (LocalSettings.ReadBool("WebServer", "Enabled", false))
				slideSwitch1.State = SeltaTro.Controls.SlideSwitch.SwitchState.ON;
			else
				slideSwitch1.State = SeltaTro.Controls.SlideSwitch.SwitchState.OFF;


			}


		private void WebServerAdmin_OnSave()
			{
			// ON is stored as true; any other switch state is stored as false.
			LocalSettings.WriteBool("WebServer", "Enabled", (slideSwitch1.State == SeltaTro.Controls.SlideSwitch.SwitchState.ON));
			}



		#endregion
		} // WebServerAdmin
	} // namespace
