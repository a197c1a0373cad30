using System.Drawing;

namespace SeltaTro.Controls {
  /// <summary>
  /// One key of a CustomKeyboard: the cell it takes (Row, Column, Width in cells), what it sends
  /// (KeyStrokes, or the action of its SpecialKey) and how it is drawn.
  /// </summary>
  public class KeyboardKey {
    /// <summary>
    /// Stored in .KB layout files as its number, so new codes go at the end.
    /// </summary>
    public enum SpecialKeyCode {
      NONE,
      ENTER,
      CLEAR,
      DELETE,
      BACKSPACE,
      ESCAPE,
      SPACE,
      LOGO,
      LEFT_BRACE,
      RIGHT_BRACE,
      SHIFT,
      ARROW_UP,
      ARROW_DOWN
    }

    public KeyboardKey() {
    }

    string _Caption;
    /// <summary>
    /// The text shown on the key; a key given only KeyStrokes shows those.
    /// </summary>
    public string Caption {
      get { return string.IsNullOrEmpty(this._Caption) ? this.KeyStrokes : this._Caption; }
      set { this._Caption = value; }
    }
    public string KeyStrokes { get; set; }
    public int Row { get; set; }
    public int Column { get; set; }
    /// <summary>
    /// Cells the key spans from its Column; most keys take one.
    /// </summary>
    public int Width { get; set; } = 1;
    public SpecialKeyCode SpecialKey { get; set; }
    public Color BorderColor { get; set; } = Color.Black;
    public int BorderWidth { get; set; } = 1;
    public Color ButtonColor { get; set; } = Color.White;
    public Color ButtonColorPressed { get; set; } = Color.RoyalBlue;
    public Color TextColor { get; set; } = Color.Black;
    public Color TextColorPressed { get; set; } = Color.White;
    public bool UseGradient { get; set; }
    public Color GradientStart { get; set; } = Color.DodgerBlue;
    public Color GradientEnd { get; set; } = Color.RoyalBlue;
    public Image ImageUp { get; set; }
    public Image ImageDown { get; set; }
    public bool Down { get; set; }
    /// <summary>
    /// A hidden key is neither drawn nor pressed.
    /// </summary>
    public bool Visible { get; set; } = true;
  }
}
