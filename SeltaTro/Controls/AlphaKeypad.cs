/*
 * An on-screen keyboard with three layouts (lowercase letters, uppercase letters and symbols),
 * built on CustomKeyboard. InitializeKeyboard clears the key collection for the current Mode. It
 * then either loads that mode's .KB file from the keyboard directory, or, when the file is absent,
 * builds the keys from a string grid plus a row of special keys and saves them to that file.
 * Setting Mode rebuilds and repaints. KeyPressed turns the arrow and shift keys into Mode changes
 * and passes every other key to the base class. Key changes are bracketed by
 * BeginUpdate/EndUpdate, and base.InitializeKeyboard then draws the result.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using SeltaTro.Forms;

namespace SeltaTro.Controls
{
	/// <summary>
	/// Summary description for AlphaKeypad.
	/// </summary>
	public class AlphaKeypad : CustomKeyboard
	{
		/// <summary>
		/// Created on demand at the start of InitializeKeyboard, before any template is loaded or
		/// saved, so the three template files below have a directory to be written into.
		/// </summary>
		private const string KeyboardPath = @"\NAND_FLASH\EXTERN\KEYBOARDS";
		/// <summary>
		/// Despite its name, this file belongs to Shift mode: the uppercase layout is loaded from
		/// or saved to it.
		/// </summary>
		private const string AlphaKeyboardTemplate = @"\NAND_FLASH\EXTERN\KEYBOARDS\UPPER_CASE.KB";
		/// <summary>
		/// Used by Alpha mode, which holds the lowercase letters.
		/// </summary>
		private const string LowerCaseKeyboardTemplate = @"\NAND_FLASH\EXTERN\KEYBOARDS\LOWER_CASE.KB";
		/// <summary>
		/// Used by Symbols mode.
		/// </summary>
		private const string SymbolKeyboardTemplate = @"\NAND_FLASH\EXTERN\KEYBOARDS\SYMBOL_KEYS.KB";
		#region Designer Generated code

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing )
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

		}
		#endregion

		#region Key Definitions
		/// <summary>
		/// Lowercase grid of 3 rows by 10 columns; a cell's row and column indexes become the key's
		/// Row and Column. Empty cells get no key: row 2 columns 7 and 8 are left free for the
		/// two-wide BACKSPACE.
		/// </summary>
		string[,] alpha_keys = new string[,] {{"q","w","e","r","t","y","u","i","o","p"},
												{"a","s","d","f","g","h","j","k","l",","},
												{"z","x","c","v","b","n","m","","","."}};


		/// <summary>
		/// Same shape and gaps as alpha_keys, with uppercase letters; row 2 columns 7 and 8 again
		/// leave room for BACKSPACE.
		/// </summary>
		string[,] shift_keys = new string[,] {{"Q","W","E","R","T","Y","U","I","O","P"},
												 {"A","S","D","F","G","H","J","K","L",","},
												 {"Z","X","C","V","B","N","M","","","."}};

		/// <summary>
		/// 4 rows by 10 columns. The empty cells at row 2 columns 6 and 7 are filled by the { and }
		/// special keys. Those at row 3 columns 8 and 9 are covered by the two-wide BACKSPACE. Row
		/// 2 columns 6 and 7 show no character of their own.
		/// </summary>
		string[,] symbol_keys = new string[,] {{"1","2","3","4","5","6","7","8","9","0"},
												  {"!","@","#","$","%","^","&","*","(",")"},
												  {"~",".","-","_","+","=","","",":",";"},
												  {"|","\\","/","?","\"","'","<",">","",""}};
		#endregion

		#region KeyboardMode
		/// <summary>
		/// Alpha is the lowercase layout, Shift the uppercase one and Symbols the digits and
		/// punctuation.
		/// </summary>
		public enum KeyboardMode
		{
			Alpha,
			Symbols,
			Shift
		}

		/// <summary>
		/// Starts as Shift. Because the Mode setter only rebuilds on a change, assigning Shift
		/// while already in Shift does not rebuild the keys.
		/// </summary>
		KeyboardMode _Mode = KeyboardMode.Shift;
		#endregion

		#region Constructor
		public AlphaKeypad()
		{
			components = null;
			InitializeComponent();
		}

		#endregion

		#region Properties 
		public KeyboardMode Mode
		{
			get { return _Mode;}
			set 
			{
				// Skips the rebuild, and the file access it brings, when the same mode is assigned
				// again.
				if (_Mode != value)
				{
							_Mode  = value;
							// Keys are rebuilt before Refresh so the repaint shows the new layout.
							InitializeKeyboard();
							Refresh();	
				}
			}
		}
		#endregion


		#region Paint

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
			
		}

		#endregion

		#region Key Press
		/// <summary>
		/// Three special keys are consumed here and never reach base.KeyPressed: ARROW_DOWN (the
		/// "?123" key) opens Symbols, ARROW_UP (the "ABC" key) opens Alpha, and SHIFT toggles the
		/// letter case.
		/// </summary>
		protected override void KeyPressed(KeyboardKey key)
		{
			switch (key.SpecialKey)
			{
				case KeyboardKey.SpecialKeyCode.ARROW_DOWN :
					Mode = KeyboardMode.Symbols;
					break;
				case KeyboardKey.SpecialKeyCode.ARROW_UP :
					Mode = KeyboardMode.Alpha;
					break;
				case KeyboardKey.SpecialKeyCode.SHIFT :
					// Alpha goes to Shift; Shift, or Symbols if a SHIFT key were pressed there,
					// goes to Alpha.
					if (Mode == KeyboardMode.Alpha)
						Mode = KeyboardMode.Shift;
					else
						Mode = KeyboardMode.Alpha;
					break;
				default:
					// ENTER, ESCAPE, BACKSPACE, SPACE, CLEAR, the braces and every character key
					// are left to the base class.
					base.KeyPressed(key);
					break;

			}
		}

		#endregion

		#region Keyboard Initialization Routines
		/// <summary>
		/// Initialize the Conrols keys 
		/// </summary>
		protected override void InitializeKeyboard()
		{
			
			try
			{
				// Paired with EndUpdate in the finally block, so the update ends even if directory
				// or file access throws. With no catch, that exception still reaches the caller,
				// and base.InitializeKeyboard is then skipped.
				BeginUpdate();
				if (!Directory.Exists(KeyboardPath))
					Directory.CreateDirectory(KeyboardPath);
			
				// Emptied first so the new layout's keys are not added on top of the previous
				// mode's keys.
				this.Keys.Clear();

				// Initialize Alpha Keyboard
				if (Mode == KeyboardMode.Alpha)
				{
					// A saved file takes priority over the grid below, so edits to the file change
					// the layout. The grid is only used when the file does not exist yet.
					if (File.Exists(LowerCaseKeyboardTemplate))
						LoadFromFile(LowerCaseKeyboardTemplate);
					else
					{
						// 3 grid rows + 1 = 4 rows and 10 columns; row index 3 holds the special
						// keys.
						Rows = alpha_keys.GetLength(0) + 1;  // Number of Rows plus one for the lower row of keys
						Columns = alpha_keys.GetLength(1);  // Number of columns
					
						for (int i=0;i<alpha_keys.GetLength(0);i++)
						{
							for (int j=0;j<alpha_keys.GetLength(1);j++)
							{
								// Null and empty cells produce no key, leaving gaps for special
								// keys.
								if ((alpha_keys[i,j] != null && alpha_keys[i,j].Length > 0))
								{
									KeyboardKey k = new KeyboardKey();
									k.KeyStrokes = alpha_keys[i,j];	
									k.Row = i;
									k.Column = j;
								
									if (k.KeyStrokes == " ")  // make the space bar wide 
										k.Width = 2;
								
									this.Keys.Add(k);
								}
							}
						}

						// Add special keys
						KeyboardKey shift = new KeyboardKey();
						// Bottom row 3 is packed with two-wide keys: CANCEL at columns 0–1, SHIFT
						// at 2–3, SPACE at 4–5, ?123 at 6–7 and ENTER at 8–9, filling all 10
						// columns.
						shift.Caption = "SHIFT";
						shift.SpecialKey = KeyboardKey.SpecialKeyCode.SHIFT;
						shift.Row = 3; 
						shift.Column = 2; 
						shift.Width = 2;
						this.Keys.Add(shift);
					
						KeyboardKey bksp = new KeyboardKey();
						bksp.Caption = "BACKSPACE";
						bksp.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
						// Width 2 from column 7 covers columns 7–8, the two empty cells of grid
						// row 2; the "." at column 9 remains.
						bksp.Row = 2; 
						bksp.Column = 7; 
						bksp.Width = 2;
						this.Keys.Add(bksp);

						KeyboardKey space = new KeyboardKey();
						space.Caption = "SPACE";
						space.SpecialKey = KeyboardKey.SpecialKeyCode.SPACE;
						space.Row = 3; 
						space.Column = 4; 
						space.Width = 2;
						// The colors set here are stored with the key, so they are also saved to
						// the template file.
						space.ButtonColor = Color.White;
						space.BorderColor = Color.Black;
						space.ButtonColorPressed = Color.RoyalBlue;
						space.TextColor = Color.Black;
						space.TextColorPressed = Color.White;
						this.Keys.Add(space);

						KeyboardKey symbol = new KeyboardKey();
						symbol.Caption = "?123";
						// Sends ARROW_DOWN, which KeyPressed maps to Symbols mode.
						symbol.SpecialKey = KeyboardKey.SpecialKeyCode.ARROW_DOWN;
						symbol.Row = 3; 
						symbol.Column = 6; 
						symbol.Width = 2;
						this.Keys.Add(symbol);
						
						KeyboardKey cancel = new KeyboardKey();
						cancel.Caption = "CANCEL";
						// ESCAPE is not intercepted here; the base class handles it.
						cancel.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
						cancel.Row = 3; 
						cancel.Column = 0; 
						cancel.Width = 2; 
						cancel.ButtonColor = Color.DarkRed;
						cancel.ButtonColorPressed = Color.Red;
						cancel.BorderColor = Color.White;
						cancel.TextColor = Color.White;

						this.Keys.Add(cancel);
					
						KeyboardKey enter = new KeyboardKey();
						enter.Caption = "ENTER";
						enter.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
						enter.Row = 3; 
						enter.Column = 8; 
						enter.Width = 2;
						enter.ButtonColor = Color.DarkGreen;
						enter.ButtonColorPressed = Color.Lime;
						enter.BorderColor = Color.White;
						enter.TextColor = Color.White;
						this.Keys.Add(enter);

						//  Save Keyboard to a file
						this.SaveToFile(LowerCaseKeyboardTemplate);
					}

				}

				// Shift Keys
				if (Mode == KeyboardMode.Shift)
				{
					// Shift mode reads and writes AlphaKeyboardTemplate, the uppercase file.
					if (File.Exists(AlphaKeyboardTemplate))  // Load from File all the keys
						LoadFromFile(AlphaKeyboardTemplate);
					else	// Create the keys and save to file
					{
						// As in Alpha mode: 3 + 1 = 4 rows, 10 columns, bottom row index 3.
						Rows = shift_keys.GetLength(0) + 1;  // Number of Rows plus one for the lower row of keys
						Columns = shift_keys.GetLength(1);  // Number of columns
					
                        for (int i=0;i<shift_keys.GetLength(0);i++)
                        {
                            for (int j=0;j<shift_keys.GetLength(1);j++)
                            {
                                if ((shift_keys[i,j] != null && shift_keys[i,j].Length > 0))
                                {
                                    KeyboardKey k = new KeyboardKey();
                                    k.KeyStrokes = shift_keys[i,j];	
                                    k.Row = i;
                                    k.Column = j;
                                
                                    if (k.KeyStrokes == " ")  // make the space bar wide 
                                        k.Width = 2;
                                
                                    this.Keys.Add(k);
                                }
                            }
                        }

						// Add special keys
						KeyboardKey shift = new KeyboardKey();
						shift.Caption = "SHIFT";
						// In Shift mode this key returns to Alpha, because KeyPressed toggles on
						// the current mode.
						shift.SpecialKey = KeyboardKey.SpecialKeyCode.SHIFT;
						shift.Row = 3; 
						shift.Column = 2; 
						shift.Width = 2;
						this.Keys.Add(shift);
					
						KeyboardKey bksp = new KeyboardKey();
						bksp.Caption = "BACKSPACE";
						bksp.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
						bksp.Row = 2; 
						bksp.Column = 7; 
						bksp.Width = 2;
						this.Keys.Add(bksp);

						KeyboardKey space = new KeyboardKey();
						space.Caption = "SPACE";
						space.SpecialKey = KeyboardKey.SpecialKeyCode.SPACE;
						space.Row = 3; 
						space.Column = 4; 
						space.Width = 2;
						space.ButtonColor = Color.White;
						space.BorderColor = Color.Black;
						space.ButtonColorPressed = Color.RoyalBlue;
						space.TextColor = Color.Black;
						space.TextColorPressed = Color.White;
						this.Keys.Add(space);

						KeyboardKey symbol = new KeyboardKey();
						symbol.Caption = "?123";
						symbol.SpecialKey = KeyboardKey.SpecialKeyCode.ARROW_DOWN;
						symbol.Row = 3; 
						symbol.Column = 6; 
						symbol.Width = 2;
						this.Keys.Add(symbol);
						
						KeyboardKey cancel = new KeyboardKey();
						cancel.Caption = "CANCEL";
						cancel.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
						cancel.Row = 3; 
						cancel.Column = 0; 
						cancel.Width = 2; 
						cancel.ButtonColor = Color.DarkRed;
						cancel.ButtonColorPressed = Color.Red;
						cancel.BorderColor = Color.White;
						cancel.TextColor = Color.White;

						this.Keys.Add(cancel);
					
						KeyboardKey enter = new KeyboardKey();
						enter.Caption = "ENTER";
						enter.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
						enter.Row = 3; 
						enter.Column = 8; 
						enter.Width = 2;
						enter.ButtonColor = Color.DarkGreen;
						enter.ButtonColorPressed = Color.Lime;
						enter.BorderColor = Color.White;
						enter.TextColor = Color.White;

						this.Keys.Add(enter);

						//  Save Keyboard to a file
						this.SaveToFile(AlphaKeyboardTemplate);
					}
				}

				// Symbol Keyboard
				if (Mode == KeyboardMode.Symbols)
				{
					if (File.Exists(SymbolKeyboardTemplate))	// Load from file
						LoadFromFile(SymbolKeyboardTemplate);
					else	// Create & Save
					{
						
						// 4 grid rows + 1 = 5 rows and 10 columns; the special keys take row index
						// 4.
						Rows = symbol_keys.GetLength(0) + 1;  // Number of Rows plus one for the lower row of keys
						Columns = symbol_keys.GetLength(1);  // Number of columns
					
                        for (int i=0;i<symbol_keys.GetLength(0);i++)
                        {
                            for (int j=0;j<symbol_keys.GetLength(1);j++)
                            {
                                if (symbol_keys[i,j] != null && symbol_keys[i,j].Length > 0)
                                {
                                    KeyboardKey k = new KeyboardKey();
                                    k.KeyStrokes = symbol_keys[i,j];	
                                    k.Row = i;
                                    k.Column = j;
                                
                                    if (k.KeyStrokes == " ")  // make the space bar wide 
                                        k.Width = 2;
                                
                                    this.Keys.Add(k);
                                }
                            }
                        }

						// Add special keys
						KeyboardKey alpha = new KeyboardKey();
						alpha.Caption = "ABC";
						// Sends ARROW_UP, so leaving Symbols always lands on the lowercase layout,
						// not the uppercase one.
						alpha.SpecialKey = KeyboardKey.SpecialKeyCode.ARROW_UP;
						// Bottom row 4: CANCEL at columns 0–1, CLEAR at 2–3, SPACE at 4–5, ABC at
						// 6–7, ENTER at 8–9.
						alpha.Row = 4; 
						alpha.Column = 6; 
						alpha.Width = 2;
						alpha.ButtonColor = Color.DarkGreen;
						alpha.ButtonColorPressed = Color.Lime;
						alpha.BorderColor = Color.White;
						alpha.TextColor = Color.White;
						this.Keys.Add(alpha);

						KeyboardKey clear = new KeyboardKey();
						clear.Caption = "CLEAR";
						clear.SpecialKey = KeyboardKey.SpecialKeyCode.CLEAR;
						clear.Row = 4; 
						clear.Column = 2; 
						clear.Width = 2;
						this.Keys.Add(clear);
					
						KeyboardKey bksp = new KeyboardKey();
						bksp.Caption = "BACKSPACE";
						bksp.SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE;
						// Width 2 from column 8 covers columns 8–9, the empty cells at the end of
						// grid row 3.
						bksp.Row = 3; 
						bksp.Column = 8; 
						bksp.Width = 2;
						this.Keys.Add(bksp);

						KeyboardKey space = new KeyboardKey();
						space.Caption = "SPACE";
						space.SpecialKey = KeyboardKey.SpecialKeyCode.SPACE;
						space.Row = 4; 
						space.Column = 4; 
						space.Width = 2;
						// Unlike the letter layouts, this SPACE key keeps the default colors.
						this.Keys.Add(space);

						KeyboardKey cancel = new KeyboardKey();
						cancel.Caption = "CANCEL";
						cancel.SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE;
						cancel.Row = 4; 
						cancel.Column = 0; 
						cancel.Width = 2; 
						cancel.ButtonColor = Color.DarkRed;
						cancel.ButtonColorPressed = Color.Red;
						cancel.BorderColor = Color.White;
						cancel.TextColor = Color.White;
						this.Keys.Add(cancel);
					
						KeyboardKey enter = new KeyboardKey();
						enter.Caption = "ENTER";
						enter.SpecialKey = KeyboardKey.SpecialKeyCode.ENTER;
						enter.Row = 4; 
						enter.Column = 8; 
						enter.Width = 2;
						enter.ButtonColor = Color.DarkGreen;
						enter.ButtonColorPressed = Color.Lime;
						enter.BorderColor = Color.White;
						enter.TextColor = Color.White;
						this.Keys.Add(enter);

						KeyboardKey lbrace = new KeyboardKey();
						lbrace.Caption = "{";
						// The braces are special keys rather than grid strings; they fill the
						// empty row 2 cells at columns 6 and 7 with the default width.
						lbrace.SpecialKey = KeyboardKey.SpecialKeyCode.LEFT_BRACE;
						lbrace.Row = 2; 
						lbrace.Column = 6; 

						this.Keys.Add(lbrace);
					
						KeyboardKey rbrace = new KeyboardKey();
						rbrace.Caption = "}";
						rbrace.SpecialKey = KeyboardKey.SpecialKeyCode.RIGHT_BRACE;
						rbrace.Row = 2; 
						rbrace.Column = 7; 
						this.Keys.Add(rbrace);
					
						//  Save Keyboard to a file
						this.SaveToFile(SymbolKeyboardTemplate);
					}
					

				}
			}
			finally
			{
				// Runs whether or not the body threw, closing the BeginUpdate above.
				EndUpdate();
			}

			// Draw Keyboard
			base.InitializeKeyboard();

		}
		#endregion
	}
}
