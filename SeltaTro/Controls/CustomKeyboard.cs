/*
 * Draws a grid of on-screen keys into an offscreen bitmap and turns taps on them into keystrokes
 * sent through GraphicsExtension.SendKeys. The control is divided into Columns by Rows cells, and
 * each KeyboardKey sits at a row and column and may span several columns; painting and hit-testing
 * both use that same division. A press is recorded in OnMouseDown and only acted on in OnMouseUp,
 * which calls KeyPressed. Holding the LOGO key instead runs a chain of timers that ends in a
 * password prompt and the admin settings dialogs. A watchdog sends escape after Timer seconds
 * without a key, and the layout can be saved to and loaded from a binary stream.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using SeltaTro.Forms;
using SeltaTro.Utility;
using SeltaTro.Properties;

namespace SeltaTro.Controls
{
	/// <summary>
	/// Derives from TransparentControl: when BackColor is Transparent the background comes from
	/// DrawBackground, otherwise from a gradient or a flat clear.
	/// </summary>
	public class CustomKeyboard : TransparentControl
	{
		#region Attributes
		private IContainer components = null;
		/// <summary>
		/// True between BeginUpdate and EndUpdate; while set, OnPaint draws nothing and
		/// DrawKeyboard leaves the new bitmap blank.
		/// </summary>
		private bool IsUpdating = false;
		/// <summary>
		/// Position of the press that started the current key press. OnMouseUp hit-tests this
		/// point, not the release point, so sliding off a key before lifting still fires it.
		/// </summary>
		private Point ClickPoint = new Point();
		/// <summary>
		/// Offscreen image of the whole keyboard. OnPaint copies it to the screen and DrawKey
		/// paints single keys into it; DoDrawKeyboard replaces it each time.
		/// </summary>
		private Bitmap buffer;
		/// <summary>
		/// Deadline checked by the watchdog; it only matters while Timer is above zero.
		/// </summary>
		private DateTime TimeOut;
		private int _Columns = 3;
		private bool _IsKeyPressed;
		private int _Rows = 4;
		private List<KeyboardKey> _Keys = new List<KeyboardKey>();
		private Color _GradientEnd = Color.RoyalBlue;
		private Color _GradientStart = Color.DodgerBlue;
		private int _Timer = 0;
		private Timer timerPassword;
		private Timer tmrSetup;
		private Timer WatchDog;
		private int _Radius = 8;
		private int _Spacing = 2;
		private string _TechPassword;
		private bool _UseGradient;
		private string _UserPassword;
		public event PasswordEventHandler OnPassword;
		public event KeyPreviewHandler OnKeyPreview;
		#endregion

		#region Constructors
		public CustomKeyboard()
		{
			InitializeComponent();
			// A tap on the keys leaves the focus on the control they type into.
			SetStyle(ControlStyles.Selectable, false);

			// One-shot delay: KeyPressed enables it for the LOGO key, and its tick opens the
			// password prompt from a later tick rather than from inside OnMouseUp.
			this.timerPassword = new Timer();
			this.timerPassword.Interval = 200;
			this.timerPassword.Tick += new EventHandler(timerPassword_Tick);

			// Long-press timer for the LOGO key; OnMouseDown sets its real interval from
			// TimerDuration before enabling it.
			this.tmrSetup = new Timer();
			this.tmrSetup.Interval = 1000;
			this.tmrSetup.Tick += new EventHandler(tmrSetup_Tick);

			// Watchdog time
			TimeOut = DateTime.Now.AddSeconds(30);
			// Ticks from construction on, but acts only while Timer is above zero.
			WatchDog = new Timer();
			WatchDog.Interval = 1000;		// 1 sec
			WatchDog.Tick += new EventHandler(WatchDog_Tick);
			WatchDog.Enabled = true;

			// InitializeKeyboard is virtual and runs here, so an override in a derived class runs
			// before that class's own constructor body.
			InitializeKeyboard();
		}

		protected override void Dispose(bool disposing)
		{
			// Errors while stopping the timers are swallowed, so the bitmap and components are
			// still released.
			try
			{
				WatchDog.Enabled = false;
				WatchDog.Dispose();
				tmrSetup.Enabled = false;
				tmrSetup.Dispose();
				timerPassword.Enabled = false;
				timerPassword.Dispose();
			}
			catch
			{
			}
			if (buffer != null)
				buffer.Dispose();
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		
		/// <summary>
		/// Sends one escape once the deadline passes. Example: with Timer at 60, a key pressed at
		/// second 5 moves the deadline to second 65, and a tick after that sends escape.
		/// </summary>
		private void WatchDog_Tick(object sender, EventArgs e)
		{
			// Check for the Timeout
			if (Timer > 0)
			{
				if (DateTime.Now > TimeOut)
				{
					// Clearing Timer first makes the escape fire only once; the watchdog then
					// stays idle until Timer is set again.
					Timer = 0;
					SendKeys("\u001B");
				}
			}
		}
		#endregion

		#region Properties, Events and Delegates
		public delegate void KeyPreviewHandler(KeyPreviewArgs args);
		public delegate void PasswordEventHandler(string password);

		/// <summary>
		/// True while a key is held down
		/// </summary>
		protected bool IsKeyPressed
		{
			get { return _IsKeyPressed; }
			set { _IsKeyPressed = value; }
		}
		/// <summary>
		/// Default Columns for the virutal keyboard.  For example, for a 9-key keypad, 3 is the default.
		/// </summary>
		public int Columns
		{
			get { return _Columns; }
			set
			{
				if (_Columns != value)
				{
					_Columns = value;
					DoDrawKeyboard();
				}
			}
		}
		/// <summary>
		/// Gradient-end for the entire keyboard
		/// </summary>
		public Color GradientEnd
		{
			// While UseTheme is set the theme colour is returned, and the stored value only shows
			// once the theme is off; GradientStart and UseGradient work the same way.
			get
			{
				if (UseTheme)
					return Theme.Keyboard_GradientEnd;
				return _GradientEnd;
			}
			set
			{
				if (_GradientEnd != value)
				{
					_GradientEnd = value;
					DoDrawKeyboard();
                    Refresh();
				}
			}
		}
		/// <summary>
		/// Gradient-start for the entire keyboard
		/// </summary>
		public Color GradientStart
		{
			get
			{
				if (UseTheme)
					return Theme.Keyboard_GradientStart;
				return _GradientStart;
			}
			set
			{
				if (_GradientStart != value)
				{
					_GradientStart = value;
					DoDrawKeyboard();
                    Refresh();
				}
			}
		}
		/// <summary>
		/// List of keys that belong to this keyboard
		/// </summary>
		public List<KeyboardKey> Keys
		{
			get { return _Keys; }
		}
		/// <summary>
		/// Default Rows for the virtual keyboard.  For example, for 9-keys and 3 columns, you'll need 3 rows.
		/// </summary>
		public int Rows
		{
			get { return _Rows;}
			set
			{
				if (_Rows != value)
				{
					_Rows = value;
					DoDrawKeyboard();
				}
			}
		}
		/// <summary>
		/// Tech Password
		/// </summary>
		public string TechPassword
		{
			get 
			{
				// Off the Windows desktop (the designer) a stored local setting wins, and a missing or
				// empty one falls back to the value set on this property. In the designer only the
				// property is used.
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				{
					string sz = LocalSettings.ReadString("Passwords", "Tech", _TechPassword);
					if (string.IsNullOrEmpty(sz))
						return _TechPassword;
					return sz;
				}
				return _TechPassword; 
			}
			set { _TechPassword = value; }
		}
		/// <summary>
		/// Inactivity timeout in seconds before an escape is sent
		/// </summary>
		public int Timer
		{
			get { return _Timer; }
			set 
			{
				_Timer = value;
				// A positive value starts a fresh countdown from now; zero stops the watchdog
				// without moving TimeOut.
				if(value>0)	TimeOut = DateTime.Now.AddSeconds(value);
			}
		}
		/// <summary>
		/// Show gradient or solid fill of background
		/// </summary>
		public bool UseGradient
		{
			get
			{
                if (UseTheme)
					return Theme.Keyboard_UseGradient;
				return _UseGradient;
			}
			set
			{
				if (_UseGradient != value)
				{
					_UseGradient = value;
					Refresh();
				}
			}
		}
		/// <summary>
		/// User Password
		/// </summary>
		public string UserPassword
		{
			get 
			{
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				{
					string sz = LocalSettings.ReadString("Passwords", "User", _UserPassword);
					if (string.IsNullOrEmpty(sz))
						return _UserPassword;
					return sz;
				}
				return _UserPassword; 
			}
			set { _UserPassword = value; }
		}

		/// <summary>
		/// Handles the admin page entries registered on a LOGO press, matching them by caption. An
		/// empty or cancelled password entry leaves the stored value as it was.
		/// </summary>
		private void diade_ExecuteAction(AdminPageItem item)
		{
			string s;
			switch (item.Caption)
			{
				case "User Password":
					s = PasswordDialog.GetPassword();
					if (!string.IsNullOrEmpty(s))
						LocalSettings.WriteString("Passwords", "User", s);
					break;
				case "Tech Password":
					s = PasswordDialog.GetPassword();
					if (!string.IsNullOrEmpty(s))
						LocalSettings.WriteString("Passwords", "Tech", s);
					break;
				default:
					MessageDialog.ShowMessage("Admin Error", "Unrecognized action");
					break;
			}
		}
		/// <summary>
		/// Only the first press counts until OnMouseUp clears IsKeyPressed. A press on a hidden key
		/// returns before IsKeyPressed is set and before the base MouseDown event is raised. A
		/// press on empty space still sets IsKeyPressed, so the matching release only clears it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!IsKeyPressed)
			{
				ClickPoint.X = e.X;
				ClickPoint.Y = e.Y;
				KeyboardKey key = GetKeyAtCoordinates(e.X, e.Y);

				if (key != null)
				{
					// Ignore keypress if not visible
					if (!key.Visible)
						return;
					
					// Pressing the LOGO key does not mark it Down at once; it registers the admin
					// password entries and starts the long-press timer.
					if (key.SpecialKey == KeyboardKey.SpecialKeyCode.LOGO)
					{
						// Register two option for User settings
						AdminDialog.RegisterCallback("Passwords", "User Password", AdminGroup.User, 
							Resources.operator_128, new AdminPageItem.CallbackHandler(diade_ExecuteAction));
						// The User Password entry is also offered to the Technician group, so a
						// technician can change both passwords.
						AdminDialog.RegisterCallback("Passwords", "User Password", AdminGroup.Technician, 
							Resources.operator_128, new AdminPageItem.CallbackHandler(diade_ExecuteAction));
						AdminDialog.RegisterCallback("Passwords", "Tech Password", AdminGroup.Technician, 
							Resources.administrator_128, new AdminPageItem.CallbackHandler(diade_ExecuteAction));
						
						System.Diagnostics.Trace.WriteLine("Starting timer");
						// A long press opens the settings: this timer fires only if the logo key
						// is still held after TimerDuration seconds, and its tick marks the key
						// Down. If the key is released earlier, OnMouseUp disables the timer, the
						// key is not Down, and nothing is sent.
						tmrSetup.Interval = TimerDuration * 1000;
						tmrSetup.Enabled = true;
					}
					else
					{
						// DrawKey only paints into the buffer, so the Refresh below is what puts
						// the pressed look on screen.
						key.Down = true;
						DrawKey(key);
					}
					Refresh();
				}
				IsKeyPressed = true;
			}
			base.OnMouseDown(e);
		}
		/// <summary>
		/// Acts only on a key still marked Down at the stored ClickPoint, and draws that key
		/// released before KeyPressed handles it.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (IsKeyPressed)
			{
				IsKeyPressed = false;
				tmrSetup.Enabled = false;

				KeyboardKey key = GetKeyAtCoordinates(ClickPoint.X, ClickPoint.Y);
				if ((key != null) && (key.Down))
				{
					key.Down = false;
					DrawKey(key);
					KeyPressed(key);
					Refresh();
				}
			}
			base.OnMouseUp(e);
		}	
		#endregion

		#region Methods
		protected virtual void KeyPressed(KeyboardKey key)
		{
			// Each accepted key pushes the watchdog deadline Timer seconds forward.
			if(Timer>0) TimeOut = DateTime.Now.AddSeconds(Timer);
			
			// A preview handler can veto the key by setting Ignore; the deadline above has been
			// extended even then.
			if (OnKeyPreview != null)
			{
				KeyPreviewArgs args = new KeyPreviewArgs(key);
				OnKeyPreview(args);
				
				if (args.Ignore)
					return;
			}
			
			switch (key.SpecialKey)   
			{
				case KeyboardKey.SpecialKeyCode.ENTER:
					// Enter and Escape both clear Timer, which stops the watchdog.
					Timer = 0;
					SendKeys("\r");
					break;
				case KeyboardKey.SpecialKeyCode.CLEAR:
					SendKeys("{CLEAR}");
					break;
				case KeyboardKey.SpecialKeyCode.DELETE:
					SendKeys("{DELETE}");
					break;
				case KeyboardKey.SpecialKeyCode.BACKSPACE:
					SendKeys("\u0008");
					break;
				case KeyboardKey.SpecialKeyCode.ESCAPE:
					Timer = 0;
					SendKeys("\u001B");
					break;
				case KeyboardKey.SpecialKeyCode.SPACE:
					SendKeys(" ");
					break;
				// The LOGO key only gets here after a long press. It sends nothing and starts the
				// short password timer instead.
				case KeyboardKey.SpecialKeyCode.LOGO:
					timerPassword.Enabled = true;
					break;
				// Braces are sent as {{} and {}}, in the same braced form as the named keys above;
				// default keys send KeyStrokes unchanged, so any escaping there is left to the
				// key's data.
				case KeyboardKey.SpecialKeyCode.LEFT_BRACE:
					SendKeys("{{}");
					break;
				case KeyboardKey.SpecialKeyCode.RIGHT_BRACE:
					SendKeys("{}}");
					break;
				default:
					SendKeys(key.KeyStrokes);
					break;
			}
		}
		/// <summary>
		/// Cell sizes depend on Width and Height, so every resize rebuilds the bitmap.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			DoDrawKeyboard();
		}
		#endregion

		#region Painting
		/// <summary>
		/// Left empty, so there is no default background fill; OnPaint paints the whole area from
		/// the buffer or the background code.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		protected override void OnPaint(PaintEventArgs pe)
		{
			if (IsUpdating)
				return;

			// In the designer, or with no keys, the background is painted straight to the screen.
			// Otherwise the prebuilt buffer is copied, so key changes show only after
			// DoDrawKeyboard, or after DrawKey plus a repaint.
			if (this.IsDesignMode() || (Keys.Count == 0))
			{
				// Paint background
				if (UseGradient)
					pe.Graphics.GradientFill(this.ClientRectangle, GradientStart, GradientEnd, GraphicsExtension.FillDirection.TopToBottom);
				else
				{
					if (BackColor == Color.Transparent)
						DrawBackground(pe.Graphics);
					else
						pe.Graphics.Clear(BackColor);
				}
			}
			else
				pe.Graphics.DrawImage(buffer, 0, 0);
		}
		/// <summary>
		/// Brackets a batch of changes. Setters still call DoDrawKeyboard but draw nothing while
		/// IsUpdating, and EndUpdate rebuilds the bitmap once.
		/// </summary>
		public void BeginUpdate()
		{
			IsUpdating = true;
		}
		public void EndUpdate()
		{
			IsUpdating = false;
			DoDrawKeyboard();
		}
		/// <summary>
		/// Replaces the buffer with a new bitmap of the current size and draws every visible key
		/// into it. A failure, such as a zero width or height that Bitmap rejects, is written to
		/// the trace, and Refresh runs in either case.
		/// </summary>
		private void DoDrawKeyboard()
		{
			try
			{
				if (buffer != null)
					buffer.Dispose();

				buffer = new Bitmap(Width, Height);
				DrawKeyboard(buffer);
			}
			catch (Exception x)
			{
				System.Diagnostics.Trace.WriteLine(x.Message);
			}
			finally
			{
				Refresh();
			}
		}
		/// <summary>
		/// Fills the background, then draws each visible key in list order. DrawKey always paints
		/// into the buffer field, so keys land on this bitmap only when it is buffer, which is what
		/// DoDrawKeyboard passes.
		/// </summary>
		protected virtual void DrawKeyboard(Bitmap keyboard)
		{
			if (!IsUpdating)
			{
				using (Graphics g = Graphics.FromImage(keyboard))
				{
					if (UseGradient)
						g.GradientFill(new Rectangle(0, 0, keyboard.Width, keyboard.Height), GradientStart, GradientEnd, GraphicsExtension.FillDirection.TopToBottom);
					else
					{
						if (BackColor == Color.Transparent)
							DrawBackground(g);
						else
							g.Clear(BackColor);
					}

					for (int i = 0; i < Keys.Count; i++)
					{
						KeyboardKey key = Keys[i];
						if (key.Visible)
							DrawKey(key);
					}
				}
			}
		}
		protected virtual void DrawKey(KeyboardKey key)
		{
			if (key == null)
				return;

			Graphics g = Graphics.FromImage(buffer);
			Brush brush = new SolidBrush(key.TextColor);
			Brush pressed_brush = new SolidBrush(key.TextColorPressed);
			Pen pen = new Pen(key.BorderColor);
			Pen pen2 = new Pen(key.BorderColor, key.BorderWidth);
			Font f = null;
			try
			{
				// Cell size uses integer division, so Columns and Rows must be non-zero, and
				// pixels left over at the right and bottom stay unused. Example: Width 300 and
				// Columns 3 give 100; a key at Column 1 with Width 2 and Spacing 2 gets X 102 and
				// width 196.
				int Width = this.Width / Columns;
				int Height = this.Height / Rows;
				Rectangle r = new Rectangle();
				r.X = (key.Column * Width) + Spacing;
				r.Y = (key.Row * Height) + Spacing;
				r.Width = (key.Width * Width) - (Spacing * 2);
				r.Height = Height - (Spacing * 2);
				// The caption must fit inside the key less its border plus 3 pixels per side. With
				// BorderWidth 1, a 196 by 46 key leaves 188 by 38 for the text.
				int inflate = key.BorderWidth + 3;
				Rectangle textrect = new Rectangle(r.X + inflate, r.Y + inflate, r.Width - (inflate * 2), r.Height - (inflate * 2));
				// Captions get a font scaled to fit between 9 and 48 points. A key without a
				// caption gets a copy of the control font, and the finally block disposes either
				// one.
				if(!string.IsNullOrEmpty(key.Caption)) 
					f = AppropriateFont(g, 9, 48, textrect.Size, key.Caption, Font);
				else
				{
					f = new Font(Font.Name, Font.Size, Font.Style);
				}
				
				// A pressed gradient key uses the keyboard's GradientEnd to GradientStart, the
				// reverse of the released look, or else ButtonColorPressed. With an image, the
				// caption is drawn bottom-centred over it; without one, it is centred.
				if (key.Down)
				{
					if (key.UseGradient)
						g.FillRoundedRectangle(pen, GradientEnd, GradientStart, r, Radius);
					else
						g.FillRoundedRectangle(pen2, key.ButtonColorPressed, r, new Size(Radius,Radius));

					if (key.ImageDown != null)
					{
						g.DrawImage(key.ImageDown, new Rectangle(r.X, r.Y, r.Width, r.Height), 0, 0, key.ImageDown.Width, key.ImageDown.Height, GraphicsUnit.Pixel);
						if(!string.IsNullOrEmpty(key.Caption))
							g.Draw3DText(key.Caption, f, pressed_brush, r, TextAlignment.BottomCenter, TextStyle.Flat, 2, Color.White, Color.DarkGray, 0);
					}
					else if(!string.IsNullOrEmpty(key.Caption))
						g.Draw3DText(key.Caption, f, pressed_brush, r, TextAlignment.Center, TextStyle.Flat, 2, Color.White, Color.DarkGray, 0);
					
						
				}
				else
				{
					if (key.UseGradient)
						g.FillRoundedRectangle(pen, GradientStart, GradientEnd, r, Radius);
					else
						g.FillRoundedRectangle(pen2, key.ButtonColor, r, new Size(Radius,Radius));

					if (key.ImageUp != null)
					{
						g.DrawImage(key.ImageUp, new Rectangle(r.X, r.Y, r.Width, r.Height), 0, 0, key.ImageUp.Width, key.ImageUp.Height, GraphicsUnit.Pixel);
						if(!string.IsNullOrEmpty(key.Caption))
							g.Draw3DText(key.Caption, f, brush, r, TextAlignment.BottomCenter, TextStyle.Flat, 2, Color.White, Color.DarkGray, 0);
					}
					else if(!string.IsNullOrEmpty(key.Caption))
						g.Draw3DText(key.Caption, f, brush, r, TextAlignment.Center, TextStyle.Flat, 2, Color.White, Color.DarkGray, 0);
				}
			}
			finally
			{
				brush.Dispose();
				pressed_brush.Dispose();
				pen.Dispose();
				pen2.Dispose();
				if(f!=null)
					f.Dispose();
				g.Dispose();
			}
		}
		public static Font AppropriateFont(Graphics g, float minFontSize, float maxFontSize, Size layoutSize, string s, Font f) 
		{
			// With equal limits the font is rebuilt at that size and returned. With max below min
			// the font passed in is returned itself, not a copy.
			if (maxFontSize == minFontSize)
				f = new Font(f.Name, minFontSize, f.Style);
			SizeF extent = g.MeasureString(s, f);
			if (maxFontSize <= minFontSize) 
				return f;

			// Scales by the smaller of the height and width ratios so the text fits both ways,
			// then clamps to the limits. Example: at 12 points, a caption measuring 40 by 20 in a
			// 188 by 38 box gives ratios 1.9 and 4.7, so the result is 12 × 1.9 = 22.8 points.
			float hRatio = layoutSize.Height / extent.Height;
			float wRatio = layoutSize.Width / extent.Width;
			float ratio = (hRatio < wRatio) ? hRatio : wRatio;
			float newSize = f.Size * ratio;
			if (newSize < minFontSize)
				newSize = minFontSize;
			else if (newSize > maxFontSize)
				newSize = maxFontSize;
        
			f = new Font(f.Name, newSize, f.Style);
			extent = g.MeasureString(s, f);
			return f;
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// Each call rebuilds the whole bitmap. Keys exposes the list itself, so keys added through
		/// it appear only after the next rebuild, such as EndUpdate.
		/// </summary>
		public virtual void AddKey(KeyboardKey key)
		{
			Keys.Add(key);
			DoDrawKeyboard();
		}
		public virtual void RemoveKey(KeyboardKey key)
		{
			Keys.Remove(key);
			DoDrawKeyboard();
		}
		/// <summary>
		/// Reruns InitializeKeyboard, which clears the press state and rebuilds the bitmap.
		/// </summary>
		public void Init()
		{
			InitializeKeyboard();
		}
		protected virtual void InitializeKeyboard()
		{
			IsKeyPressed = false;

			DoDrawKeyboard();
		}
		/// <summary>
		/// Seconds the LOGO key must be held before it asks for the password
		/// </summary>
		public int TimerDuration { get; set; } = 3;
		/// <summary>
		/// Rounded corner radii
		/// </summary>
		public int Radius
		{
			get { return _Radius; }
			set
			{
				if (_Radius != value)
				{
					_Radius = value;
					DoDrawKeyboard();
				}
			}
		}
		/// <summary>
		/// Spacing for the entire keyboard
		/// </summary>
		public int Spacing
		{
			get { return _Spacing; }
			set
			{
				if (_Spacing != value)
				{
					_Spacing = value;
					DoDrawKeyboard();
				}
			}
		}
		#endregion

		#region Private member functions
		/// <summary>
		/// Returns the first key in list order on the given row whose span, Column to Column +
		/// Width - 1, includes the column. With overlapping keys the earlier one wins, and an empty
		/// cell gives null.
		/// </summary>
		protected KeyboardKey FindKey(int Row, int Column)
		{
			// Try to find the key first
			for (int i = 0; i < Keys.Count; i++)
			{
				KeyboardKey key = Keys[i];
				int key_c0 = key.Column;
				int key_c1 = key.Column + key.Width - 1;

				if (key.Row == Row && (Column >= key_c0 && Column <= key_c1))
					return key;
			}
			return null;
		}
		/// <summary>
		/// Converts pixels to a cell using the same integer cell size as DrawKey. Example: Width
		/// 300, Columns 3 and X 250 give column 2, which a key spanning columns 1 to 2 covers.
		/// </summary>
		protected KeyboardKey GetKeyAtCoordinates(int X, int Y)
		{
			// Find out which key has been pressed
			float f_xsize = this.Width / Columns;
			float f_ysize = this.Height / Rows;

			int column = (int)(X / f_xsize);
			int row = (int)(Y / f_ysize);
		
			return FindKey(row, column);
		}
		/// <summary>
		/// Every keystroke the control emits passes through this virtual method.
		/// </summary>
		protected virtual void SendKeys(string Keys)
		{
			GraphicsExtension.SendKeys(Keys);
		}
		/// <summary>
		/// Walks up the parent chain to the nearest Form; returns null when the control is not on
		/// one.
		/// </summary>
		protected Form FindForm()
		{
			Type mytype = typeof(Form);
			for (Control p = this.Parent; p != null; p = p.Parent)
			{
				if (mytype.IsAssignableFrom(p.GetType()))
				{
					return (Form)p;
				}
			}
			return null;
		}
		#endregion

		#region Setup
		/// <summary>
		/// Disabled first so the tick runs only once; any exception from the prompt or the settings
		/// dialogs is swallowed.
		/// </summary>
		private void timerPassword_Tick(object sender, EventArgs e)
		{
			try
			{
				timerPassword.Enabled = false;
				DoSetup();
			}
			catch
			{
			}
		}
		/// <summary>
		/// Prompts for a password and routes it. The user password opens the User settings, the
		/// tech password opens the Technician settings, and anything else goes to OnPassword. An
		/// empty entry ends here, and because UserPassword is checked first, equal passwords open
		/// only the user settings.
		/// </summary>
		protected virtual void DoSetup()
		{
			string pwd = PasswordDialog.GetPassword();
			if (string.IsNullOrEmpty(pwd))
				return;

			// Check for the password reset code, which the settings hold (none unless one is stored)
			string resetCode = LocalSettings.ReadString("Passwords", "Reset", string.Empty);
			// After a YES, a matching reset code writes the values set on the UserPassword and
			// TechPassword properties back over the stored ones. The entry is then still compared
			// with the passwords below.
			if (!string.IsNullOrEmpty(resetCode) && pwd == resetCode)
			{
				ButtonBarItem res = MessageDialog.ShowMessage("Password Reset", "Reset User and Tech passwords?", new string[] { "YES", "NO" });
				if (res.Caption == "YES")
				{
					LocalSettings.WriteString("Passwords", "User", _UserPassword);
					LocalSettings.WriteString("Passwords", "Tech", _TechPassword);
				}
			}

			if (pwd == UserPassword)
			{
				ShowUserSettingsDialog();
			}
			else if (pwd == TechPassword)
			{
				ShowTechSettingsDialog();
			}
			else
			{
				if (OnPassword != null)
					OnPassword(pwd);
			}
		}
		/// <summary>
		/// Marks every LOGO key that is not already Down, not just the held one, and draws each on
		/// screen.
		/// </summary>
		private void tmrSetup_Tick(object sender, EventArgs e)
		{
			// Stop the timer
			tmrSetup.Enabled = false;
			// Show the logo key as pressed
			for (int i = 0 ; i < Keys.Count ; i++)
			{
				KeyboardKey key = Keys[i];
				if ((key.SpecialKey == KeyboardKey.SpecialKeyCode.LOGO) && (!key.Down))
				{
					key.Down = true;
					DrawKey(key);
					Refresh();
				}
			}
		}
		#endregion

		#region Loading and Saving
		/// <summary>
		/// Any existing file is deleted and replaced.
		/// </summary>
		public virtual void SaveToFile(string filename)
		{
			if (File.Exists(filename))
				File.Delete(filename);

			FileStream fs = new FileStream(filename, FileMode.Create);
			try
			{
				SaveToStream(fs);
			}
			finally
			{
				fs.Close();
				fs.Dispose();
			}
		}
		/// <summary>
		/// Disposing the BinaryWriter also closes the stream passed in, so the caller cannot keep
		/// writing to it afterwards.
		/// </summary>
		public void SaveToStream(Stream stream)
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				SaveToWriter(writer);
			}
		}
		protected virtual void SaveToWriter(BinaryWriter writer)
		{
			// Source version
			writer.Write("1.0.0.1");
			// Columns the keyboard is divided into
			writer.Write(Columns);
			// Rounded corner radius
			writer.Write(Radius);
			// Rows the keyboard is divided into
			writer.Write(Rows);
			// Spacing between keys
			writer.Write(Spacing);
			// Background
			writer.Write(UseGradient);
			writer.Write(GradientEnd.ToArgb());
			writer.Write(GradientStart.ToArgb());

			// Default Font for key text
			writer.Write(Font.Name);
			// The font size is stored as a double and the style as four separate flags.
			writer.Write((double)Font.Size);
			writer.Write((FontStyle.Bold == (Font.Style & FontStyle.Bold)));
			writer.Write((FontStyle.Italic == (Font.Style & FontStyle.Italic)));
			writer.Write((FontStyle.Strikeout == (Font.Style & FontStyle.Strikeout)));
			writer.Write((FontStyle.Underline == (Font.Style & FontStyle.Underline)));

			// Now write how many keys exist
			writer.Write(Keys.Count);
			foreach (KeyboardKey key in Keys)
			{
				writer.Write(key.BorderColor.ToArgb());
				writer.Write(key.BorderWidth);
				writer.Write(key.ButtonColor.ToArgb());
				writer.Write(key.ButtonColorPressed.ToArgb());
				// Null captions and keystrokes are written as empty strings, because BinaryWriter
				// rejects null, so they load back as empty.
				if (string.IsNullOrEmpty(key.Caption))
					writer.Write(string.Empty);
				else
					writer.Write(key.Caption);
				writer.Write(key.Column);
				if (string.IsNullOrEmpty(key.KeyStrokes))
					writer.Write(string.Empty);
				else
					writer.Write(key.KeyStrokes);
				writer.Write(key.Row);
				writer.Write((int)key.SpecialKey);
				writer.Write(key.TextColor.ToArgb());
				writer.Write(key.TextColorPressed.ToArgb());
				writer.Write(key.Width);
				writer.Write(key.UseGradient);
				writer.Write(key.GradientEnd.ToArgb());
				writer.Write(key.GradientStart.ToArgb());
				// Don't save images if it is the logo
				if (key.SpecialKey == KeyboardKey.SpecialKeyCode.LOGO)
				{
					// A LOGO key stores two zero lengths in place of its images, so every key
					// record has the same layout.
					writer.Write(0);
					writer.Write(0);
				}
				else
				{
					// Save out the Images as PNG
					SaveImage(writer, key.ImageDown);
					SaveImage(writer, key.ImageUp);
				}
			}
		}
		/// <summary>
		/// Writes an Int32 length followed by the PNG bytes; a null image is written as length 0,
		/// which LoadImage reads back as null.
		/// </summary>
		protected void SaveImage(BinaryWriter writer, Image image)
		{
			if (image == null)
				writer.Write(0);
			else
			{
				using (MemoryStream m = new MemoryStream())
				{
					// Save out as PNG
					image.Save(m, ImageFormat.Png);
					// We must close to get all data written
					m.Close();
					byte[] bytes = m.ToArray();
					// Write the buffer size
					writer.Write(bytes.Length);
					// Write the buffer contents
					writer.Write(bytes);
				}
			}
		}
		/// <summary>
		/// Reads the length-prefixed PNG bytes written by SaveImage; a zero or negative length
		/// gives null.
		/// </summary>
		protected Bitmap LoadImage(BinaryReader reader)
		{
			int length = reader.ReadInt32();
			if (length > 0)
			{
				byte[] bytes = reader.ReadBytes(length);
				// The stream stays open for the bitmap's lifetime, as GDI+ reads from it lazily.
				MemoryStream m = new MemoryStream(bytes);
				return new Bitmap(m);
			}
			return null;
		}
		/// <summary>
		/// A missing file raises a plain Exception naming the file.
		/// </summary>
		public virtual void LoadFromFile(string filename)
		{
			if (File.Exists(filename))
			{
				FileStream fs = new FileStream(filename, FileMode.Open);
				try
				{
					fs.Seek(0, SeekOrigin.Begin);
					LoadFromStream(fs);
				}
				finally
				{
					fs.Close();
					fs.Dispose();
				}
			}
			else
				throw new Exception(string.Format("'{0}' not found.", filename));
		}
		/// <summary>
		/// Clears Keys before reading and closes the stream when done. The property setters in
		/// LoadFromReader rebuild the bitmap as they go, and the rebuild at the end draws the
		/// loaded keys. If reading fails, the keys read so far stay in the list.
		/// </summary>
		public void LoadFromStream(Stream stream)
		{
			Keys.Clear();
			using (BinaryReader reader = new BinaryReader(stream))
			{
				LoadFromReader(reader);
			}
			DoDrawKeyboard();
			Refresh();
		}
		protected virtual void LoadFromReader(BinaryReader reader)
		{
			// Source Version of data
			System.Version version = new System.Version(reader.ReadString());
			// Columns the keyboard is divided into
			Columns = reader.ReadInt32();
			// Rounded corner radius
			Radius = reader.ReadInt32();
			// Rows the keyboard is divided into
			Rows = reader.ReadInt32();
			// Spacing between keys
			Spacing = reader.ReadInt32();
				
			if (version.CompareTo(new System.Version("1.0.0.0")) > 0)
			{
				// Background
				UseGradient = reader.ReadBoolean();
				GradientEnd = Color.FromArgb(reader.ReadInt32());
				GradientStart = Color.FromArgb(reader.ReadInt32());
			}

			// Font
			string font_name = reader.ReadString();
			double font_size = reader.ReadDouble();
			bool font_bold = reader.ReadBoolean();
			bool font_italic = reader.ReadBoolean();
			bool font_strikethrough = reader.ReadBoolean();
			bool font_underline = reader.ReadBoolean();
			FontStyle style = FontStyle.Regular;
			if (font_bold)
				style |= FontStyle.Bold;
			if (font_italic)
				style |= FontStyle.Italic;
			if (font_underline)
				style |= FontStyle.Underline;
			if (font_strikethrough)
				style |= FontStyle.Strikeout;
			// Replaces the control font, which every caption is scaled from.
			Font = new Font(font_name, (float)font_size, style);
				// Read the keys
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				KeyboardKey key = new KeyboardKey();
				key.BorderColor = Color.FromArgb(reader.ReadInt32());
				key.BorderWidth = reader.ReadInt32();
				key.ButtonColor = Color.FromArgb(reader.ReadInt32());
				key.ButtonColorPressed = Color.FromArgb(reader.ReadInt32());
				key.Caption = reader.ReadString();
				key.Column = reader.ReadInt32();
				key.KeyStrokes = reader.ReadString();
				key.Row = reader.ReadInt32();
				// The enum is cast straight from the stored integer, so an unknown value loads
				// without error.
				key.SpecialKey = (KeyboardKey.SpecialKeyCode)reader.ReadInt32();
				key.TextColor = Color.FromArgb(reader.ReadInt32());
				key.TextColorPressed = Color.FromArgb(reader.ReadInt32());
				key.Width = reader.ReadInt32();
				if (version.CompareTo(new System.Version("1.0.0.0")) > 0)
				{
					key.UseGradient = reader.ReadBoolean();
					key.GradientEnd = Color.FromArgb(reader.ReadInt32());
					key.GradientStart = Color.FromArgb(reader.ReadInt32());
				}
				// Don't load images if it is the logo
				if (key.SpecialKey == KeyboardKey.SpecialKeyCode.LOGO)
				{
					// The two lengths stored in place of a LOGO key's images are read and dropped,
					// so a LOGO key gets no images from the file.
					reader.ReadInt32();
					reader.ReadInt32();
				}
				else
				{
					key.ImageDown = LoadImage(reader);
					key.ImageUp = LoadImage(reader);
				}
				Keys.Add(key);
			}
		}
	
		/// <summary>
		/// Both dialogs take the assembly of the form hosting this control, so the control must be
		/// on a Form when the password is entered.
		/// </summary>
		public void ShowTechSettingsDialog()
		{
			Type type = FindForm().GetType();
			AdminDialog.ShowUserSettings(type.Assembly, AdminGroup.Technician);
		}
		public void ShowUserSettingsDialog()
		{
			Type type = FindForm().GetType();
			AdminDialog.ShowUserSettings(type.Assembly, AdminGroup.User);
		}
		#endregion
	}
}
