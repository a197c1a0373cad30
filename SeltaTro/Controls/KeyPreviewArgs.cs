namespace SeltaTro.Controls {
  /// <summary>
  /// Handed to CustomKeyboard.OnKeyPreview before a key is sent; setting Ignore keeps the keyboard
  /// from sending it.
  /// </summary>
  public class KeyPreviewArgs {
    public KeyPreviewArgs(KeyboardKey key) {
      this.key = key;
    }

    public KeyboardKey key;

    bool _Ignore;
    public bool Ignore {
      get { return this._Ignore; }
      set { this._Ignore = value; }
    }
  }
}
