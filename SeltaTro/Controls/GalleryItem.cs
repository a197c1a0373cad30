/*
 * Holds the data for one gallery entry as plain get/set properties over private fields, with no
 * validation or change notification.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SeltaTro.Controls {
  public class GalleryItem {
    public GalleryItem() {
	  }

    /// <summary>
    /// Starts at -1 rather than the default 0, so a new item holds no valid index until one is
    /// assigned.
    /// </summary>
    int _ImageIndex = -1;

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

    public int ImageIndex {
      get { return _ImageIndex; }
      set { _ImageIndex = value; }
    }

    bool _IsDown;
    public bool IsDown {
      get { return this._IsDown; }
      set { this._IsDown = value; }
    }

    /// <summary>
    /// Only a stored flag; nothing in this class ties it to the other properties.
    /// </summary>
    bool _IsSpacer;
    public bool IsSpacer {
      get { return this._IsSpacer; }
      set { this._IsSpacer = value; }
    }

    object _Value;
    public object Value {
      get { return this._Value; }
      set { this._Value = value; }
    }
  }
}
