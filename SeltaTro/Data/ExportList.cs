using System;

namespace SeltaTro.Data
{
    /// <summary>
    /// Marks a property that holds another object as an export column headed by DisplayMember,
    /// formatted with DisplayFormat; ValueMember names the member that holds its value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExportList : Attribute
    {
        public string DisplayMember { get; set; }
        public string DisplayFormat { get; set; }
        public string ValueMember { get; set; }
    }
}
