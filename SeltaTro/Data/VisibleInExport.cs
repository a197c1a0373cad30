using System;

namespace SeltaTro.Data
{
    /// <summary>
    /// Marks a business object property as a column of an export: its header (the property name
    /// when empty), its place among the columns and its .NET format string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class VisibleInExport : Attribute
    {
        public string Caption { get; set; }
        public int ColumnIndex { get; set; }
        public string DataFormat { get; set; }
    }
}
