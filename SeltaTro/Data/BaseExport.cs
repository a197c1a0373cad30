/*
 * Abstract base for exporters and importers that move lists of objects or DataTables to and from
 * files or streams; subclasses supply the six ExportData/ImportData overloads. It builds export
 * columns by reflecting over a type's public properties and their export attributes, and reads
 * import key names from a class attribute. FindObject matches imported rows to existing objects
 * through GetProperty, which, like SetProperty, carries TimeSpan values as seconds. File names
 * without a folder are placed on the first storage root that exists, and ValidateDestination keeps
 * prompting the user until the target folder exists or they cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Data;

using SeltaTro.Forms;
using SeltaTro.Utility;
using SeltaTro.Controls;

namespace SeltaTro.Data
{
    public abstract class BaseExport : IDisposable
    {
        /// <summary>
        /// Defaults to true, so exports write a header row unless a caller turns it off.
        /// </summary>
        private bool _IncludeHeader = true;
        private bool disposed;
        private List<ExportColumn> _Columns;

        protected BaseExport ()
        {
        }

        public abstract bool ExportData<T> (List<T> data, string filename);

        public abstract bool ExportData<T> (List<T> data, Stream stream);

        public abstract bool ExportData (DataTable table, string filename);

        public abstract bool ExportData (DataTable table, Stream stream);

        public abstract bool ImportData<T> (Session session, Stream stream);

        public abstract bool ImportData<T> (Session session, string filename);

        public void Dispose ()
        {
            // The flag makes repeated Dispose calls run Dispose(true) only once, as long as an
            // override still calls this base version, since only the base sets the flag.
            if (!disposed)
            {
                Dispose(true);
            }
        }

        protected virtual void Dispose (bool disposing)
        {
            disposed = true;
        }

        protected List<ExportColumn> Columns
        {
            get
            {
                return _Columns;
            }
            set
            {
                _Columns = value;
            }
        }

        public bool IncludeHeader { get => _IncludeHeader; set => _IncludeHeader = value; }

        /// <summary>
        /// Linear search comparing Caption with ColumnName exactly (case-sensitive); returns the
        /// first match's position in the list, or -1 when none matches or the list is empty.
        /// </summary>
        protected int ColumnIndex (List<ExportColumn> columns, string ColumnName)
        {
            for (int n = 0; n < columns.Count; n++)
            {
                ExportColumn c = columns[n];
                if (c.Caption == ColumnName) return n;
            }
            return -1;
        }

        /// <summary>
        /// Returns -1 for an empty list, or when every column has ColumnIndex -1, as list columns
        /// from GetColumns do.
        /// </summary>
        protected int GetMaxColumnIndex (List<ExportColumn> columns)
        {
            int result = -1;
            foreach (var col in columns)
            {
                if (col.ColumnIndex > result) result = col.ColumnIndex;
            }
            return result;
        }

        protected string[] GetImportKeys<T> ()
        {
            Type t = typeof(T);
            // Inherited attributes count; a type without ImportKey makes the method return null,
            // so callers must handle that case.
            ImportKey key = t.GetCustomAttributes(typeof(ImportKey), true).FirstOrDefault() as ImportKey;
            if (key == null) return null;
            return key.Keys;
        }

        protected List<ExportColumn> GetColumns<T> ()
        {
            Type t = typeof(T);
            PropertyInfo[] pis = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            List<ExportColumn> columns = new List<ExportColumn>();
            foreach (PropertyInfo pi in pis)
            {
                // A property carrying both VisibleInExport and ExportList produces two columns,
                // one from each block below.
                if (Attribute.IsDefined(pi, typeof(VisibleInExport)))
                {
                    object[] attributes = pi.GetCustomAttributes(typeof(VisibleInExport), true);
                    if (attributes != null && attributes.Length > 0)
                    {
                        ExportColumn Col = new ExportColumn();
                        VisibleInExport Vis = (VisibleInExport)attributes[0];
                        // An empty or null caption falls back to the property name, so a property
                        // Price with no caption exports as "Price".
                        if (string.IsNullOrEmpty(Vis.Caption))
                            Col.Caption = pi.Name;
                        else
                            Col.Caption = Vis.Caption;
                        Col.ColumnIndex = Vis.ColumnIndex;
                        Col.DataFormat = Vis.DataFormat;
                        Col.pi = pi;
                        columns.Add(Col);
                    }
                }

                if (Attribute.IsDefined(pi, typeof(ExportList)))
                {
                    object[] attributes = pi.GetCustomAttributes(typeof(ExportList), true);
                    if (attributes != null && attributes.Length > 0)
                    {
                        ExportColumn Col = new ExportColumn();
                        ExportList elem = (ExportList)attributes[0];
                        Col.Caption = elem.DisplayMember;
                        // List columns get index -1, so after the sort below they come before
                        // every column with index 0 or higher.
                        Col.ColumnIndex = -1;
                        Col.DataFormat = elem.DisplayFormat;
                        Col.pi = pi;
                        Col.ValueMember = elem.ValueMember;
                        columns.Add(Col);
                    }
                }
            }
            // OrderBy is stable, so columns with equal ColumnIndex keep the order in which
            // reflection returned their properties.
            return new List<ExportColumn>(columns.OrderBy(p => p.ColumnIndex));
        }

        protected string CheckFilePath (string filename)
        {
            string result = filename;

            // No directory info
            string dir = Path.GetDirectoryName(filename);
            // Only a bare name gets a root; for example "data.csv" becomes "\Hard Disk\data.csv"
            // when that folder exists, while "\Temp\data.csv" is returned unchanged.
            if (string.IsNullOrEmpty(dir))
            {
                if (Directory.Exists("\\Hard Disk"))
                    result = Path.Combine("\\Hard Disk\\", result);
                else
                {
                    if (Directory.Exists("\\Storage Card"))
                        result = Path.Combine("\\Storage Card\\", result);
                    else
                        result = Path.Combine("\\NAND_Flash\\extern\\", result);
                }
            }
            return result;
        }

        protected T FindObject<T> (List<T> items, string[] KeyColumns, params object[] keys)
        {
            // keys must hold at least as many entries as KeyColumns, as keys[n] is read for each
            // key column.
            if (items == null || items.Count < 1 || KeyColumns == null || keys == null) return default(T);

            foreach (T item in items)
            {
                for (int n = 0; n < KeyColumns.Length; n++)
                {
                    object obj = GetProperty(item, KeyColumns[n]);
                    // Values are compared with object.Equals, so types must match too; an int key
                    // does not equal a long property value.
                    if (!object.Equals(obj, keys[n])) break;
                    // An item is returned only after its last key column matches; with an empty
                    // KeyColumns array the inner loop never runs and default(T) is returned.
                    if (n == KeyColumns.Length - 1) return item;
                }
            }

            return default(T);
        }

        protected virtual object GetProperty (object item, string Name)
        {
            if (item == null) return null;

            PropertyInfo pi = item.GetType().GetProperty(Name);
            if (pi == null) return null;

            // TimeSpan values come back as total seconds, so 1 min 30 s is returned as 90.0;
            // SetProperty reverses this.
            if (pi.PropertyType == typeof(TimeSpan))
            {
                TimeSpan ts = (TimeSpan)pi.GetValue(item, null);
                return ts.TotalSeconds;
            }

            return pi.GetValue(item, null);
        }

        protected virtual void SetProperty (object item, string name, object value)
        {
            if (item == null) return;

            PropertyInfo pi = item.GetType().GetProperty(name);
            if (pi != null)
            {
                // Only a double is turned back into a TimeSpan, e.g. 90.0 becomes 00:01:30; any
                // other value is passed to SetValue unchanged.
                if (pi.PropertyType == typeof(TimeSpan) && value is double)
                {
                    TimeSpan ts = TimeSpan.FromSeconds((double)value);
                    pi.SetValue(item, ts, null);
                }
                else
                    pi.SetValue(item, value, null);
            }
        }

        protected bool ValidateDestination (string filename)
        {
            string dir = Path.GetDirectoryName(filename);
            // Folder existence is checked again after each OK, so the prompt repeats until the
            // folder appears or Cancel is chosen.
            while (!Directory.Exists(dir))
            {
                ButtonBarItem result = MessageDialog.ShowMessage("Not Found", "The specified path could not be found. "
                    + "If you just inserted the USB Flash Drive or SD card please wait a moment and try again.",
                        new string[] { "OK", "Cancel" });
                if (result.Caption == "Cancel") return false;
            }
            return true;
        }
    }
}
