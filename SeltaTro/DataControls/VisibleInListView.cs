using System;

namespace SeltaTro.DataControls
{
    /// <summary>
    /// Marks a business object property as a column of a DataView: its header (the property
    /// name when empty), its place among the columns, its width and its display format.
    /// DataView fills in MappingName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class VisibleInListView : Attribute
    {
        public string Caption { get; set; }
        public int ColumnIndex { get; set; }
        /// <summary>
        /// Used when the view does not size its columns itself; 75 is the grid's own column width.
        /// </summary>
        public int Width { get; set; } = 75;
        public string DataFormat { get; set; }
        public string MappingName { get; set; }
    }
}
