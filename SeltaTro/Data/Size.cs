using System;

namespace SeltaTro.Data
{
  /// <summary>
  /// A 'Size' attribute is optionally specifed for a field on
  /// out strongly-typed business objects
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class Size : System.Attribute
  {
    // default value is 50
    private int _MaxLength = 50;

    protected Size()
    {
    }

    /// <summary>
    /// No range check is made; the value is stored as given, replacing the default of 50.
    /// </summary>
    public Size(int size)
    {
      _MaxLength = size;
    }

    public int MaxLength
    {
      get { return _MaxLength; }
      set { _MaxLength = value; }
    }
  }
}
