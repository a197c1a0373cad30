using System.Reflection;

namespace SeltaTro.Data
{
    /// <summary>
    /// One column of an export: its header, its place among the columns, its .NET format string,
    /// the property it reads and, for an ExportList column, the member that holds the value.
    /// </summary>
    public class ExportColumn
    {
        public string Caption { get; set; }
        public int ColumnIndex { get; set; }
        public string DataFormat { get; set; }
        public string ValueMember { get; set; }
        public PropertyInfo pi;
    }
}
