/*
 * Holds two separate types: a BaseObject subclass that replaces deletion with marking itself
 * inactive and saving, and an attribute that carries one name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;

namespace SeltaTro.Data {
  public class DifferedDeleteObject : BaseObject {
    public DifferedDeleteObject(Session Session)
      : base(Session) {
    }

    public DifferedDeleteObject(Session Session, DataRow row)
      : base(Session, row) {
    }

    public override void AfterConstruction() {
      base.AfterConstruction();
      this.Active = true;
    }

    /// <summary>
    /// Does not call the base OnDelete; it sets Active to false and calls Save instead.
    /// </summary>
    public override void OnDelete() {
      this.Active = false;
      this.Save();
    }

    private bool active;
    public bool Active {
      get { return this.active; }
      set { this.active = value; }
    }
  }

  public class DefaultProperty : System.Attribute {
    private string _Name = string.Empty;
    /// <summary>
    /// Protected, so outside code must supply a name. When this constructor is used, Name stays an
    /// empty string.
    /// </summary>
    protected DefaultProperty() { }
    public DefaultProperty(string Name) {
      _Name = Name;
    }

    public string Name {
      get { return _Name; }
    }
  }
}
