namespace SeltaTro.Controls
{
	/// <summary>
	/// The way into the settings from a screen: a keyboard of one LOGO key. Held for TimerDuration
	/// seconds it asks for a password; the user or tech password opens the settings menu of the
	/// form's assembly, any other entry goes to OnPassword. BeforePassword and AfterPassword are
	/// raised around that step.
	/// </summary>
	public class LogoButton : CustomKeyboard
	{
		public delegate void LogoEventHandler();
		public event LogoEventHandler BeforePassword;
		public event LogoEventHandler AfterPassword;

		public LogoButton()
		{
			Columns = 1;
			Rows = 1;
			KeyboardKey key = new KeyboardKey();
			key.SpecialKey = KeyboardKey.SpecialKeyCode.LOGO;
			AddKey(key);
		}

		/// <summary>
		/// True while the button is held down
		/// </summary>
		public bool IsPressed
		{
			get { return IsKeyPressed; }
			set { IsKeyPressed = value; }
		}

		protected override void DoSetup()
		{
			if (BeforePassword != null)
				BeforePassword();
			base.DoSetup();
			if (AfterPassword != null)
				AfterPassword();
		}
	}
}
