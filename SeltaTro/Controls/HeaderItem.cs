namespace SeltaTro.Controls {
  public class HeaderItem {
    public HeaderItem() {
    }

    string _Caption;
    public string Caption {
      get { return this._Caption; }
      set { this._Caption = value; }
    }
  }
}
