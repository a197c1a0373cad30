/*
 * Plain data holder for one button-bar entry: each property reads and writes its own backing
 * field, with no validation, events or repaint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SeltaTro.Controls {
  public class ButtonBarItem {
    public ButtonBarItem() {
    }

    string _Caption;
    public string Caption {
      get { return this._Caption; }
      set { this._Caption = value; }
    }

    Image _Image;
    public Image Image {
      get { return this._Image; }
      set { this._Image = value; }
    }

    /// <summary>
    /// Starts at the default 0, unlike GalleryItem, whose index starts at -1. Nothing here checks
    /// it against Image or ImageName.
    /// </summary>
    int _ImageIndex;
    public int ImageIndex {
      get { return this._ImageIndex; }
      set { this._ImageIndex = value; }
    }

    string _ImageName;
    public string ImageName {
      get { return this._ImageName; }
      set { this._ImageName = value; }
    }

    bool _IsDown;
    public bool IsDown {
      get { return this._IsDown; }
      set { this._IsDown = value; }
    }

    /// <summary>
    /// Typed as string, not object, so any untyped payload goes in Value instead.
    /// </summary>
    string _Tag;
    public string Tag {
      get { return this._Tag; }
      set { this._Tag = value; }
    }

    object _Value;
    public object Value {
      get { return this._Value; }
      set { this._Value = value; }
    }
  }
}
