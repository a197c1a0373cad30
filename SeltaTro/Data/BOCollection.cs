/*
 * Holds a lazily loaded list of business objects of one SimpleObject-derived type, read through a
 * Session from one table. The list is optionally filtered by equality on key columns and ordered
 * by sort columns. Constructors only validate the type and store the columns and values, splitting
 * semicolon-separated strings. Nothing is read until Items is first used, which calls Refresh to
 * build the SQL and replace the list. Add and Remove change only that in-memory list.
 */
using System;
using SeltaTro;
using System.Collections.Generic;
using System.Reflection;

namespace SeltaTro.Data
{
    public class BOCollection
    {
        private string[] _KeyColumns;
        private object[] _KeyValues;
        private Type _DataType;
        private List<SimpleObject> _Items;
        private Session _Session;
        /// <summary>
        /// Column names for ORDER BY, in order; null when no sort was given.
        /// </summary>
        private string[] _SortOrder;

        /// <summary>
        /// A string such as "CustomerId;Year" splits into two key columns that need two KeyValues;
        /// a type not derived from SimpleObject throws DBException.
        /// </summary>
        public BOCollection(Session Session, Type DataType, string KeyColumns, params object[] KeyValues)
        {
            if (typeof(SimpleObject).IsAssignableFrom(DataType))
            {
                _DataType = DataType;
                _KeyColumns = KeyColumns.Split(';');
                _KeyValues = KeyValues;
                _Session = Session;
            }
            else
                throw new DBException(string.Format("{0} is not a business object", DataType.FullName));
        }
        public BOCollection(Session Session, Type DataType, string[] KeyColumns, params object[] KeyValues)
        {
            if (typeof(SimpleObject).IsAssignableFrom(DataType))
            {
                _DataType = DataType;
                _KeyColumns = KeyColumns;
                _KeyValues = KeyValues;
                _Session = Session;
            }
            else
                throw new DBException(string.Format("{0} is not a business object", DataType.FullName));
        }
        /// <summary>
        /// Sort-only form: KeyColumns and KeyValues stay null, so Refresh reads every row.
        /// </summary>
        public BOCollection(Session Session, Type DataType, string SortOrder)
        {
            if (typeof(SimpleObject).IsAssignableFrom(DataType))
            {
                _DataType = DataType;
                _SortOrder = SortOrder.Split(';');
                _Session = Session;
            }
            else
                throw new DBException(string.Format("{0} is not a business object", DataType.FullName));
        }
        public BOCollection(Session Session, Type DataType, string[] SortOrder)
        {
            if (typeof(SimpleObject).IsAssignableFrom(DataType))
            {
                _DataType = DataType;
                _SortOrder = SortOrder;
                _Session = Session;
            }
            else
                throw new DBException(string.Format("{0} is not a business object", DataType.FullName));
        }
        public BOCollection(Session Session, Type DataType, string[] SortOrder, string KeyColumns, params object[] KeyValues)
        {
            if (typeof(SimpleObject).IsAssignableFrom(DataType))
            {
                _DataType = DataType;
                _KeyColumns = KeyColumns.Split(';');
                _KeyValues = KeyValues;
                _SortOrder = SortOrder;
                _Session = Session;
            }
            else
                throw new DBException(string.Format("{0} is not a business object", DataType.FullName));
        }
        public BOCollection(Session Session, Type DataType, string[] SortOrder, string[] KeyColumns, params object[] KeyValues)
        {
            if (typeof(SimpleObject).IsAssignableFrom(DataType))
            {
                _DataType = DataType;
                _KeyColumns = KeyColumns;
                _KeyValues = KeyValues;
                _Session = Session;
                _SortOrder = SortOrder;
            }
            else
                throw new DBException(string.Format("{0} is not a business object", DataType.FullName));
        }
        public BOCollection(Session Session, Type DataType, string SortOrder, string KeyColumns, params object[] KeyValues)
        {
            if (typeof(SimpleObject).IsAssignableFrom(DataType))
            {
                _DataType = DataType;
                _KeyColumns = KeyColumns.Split(';');
                _KeyValues = KeyValues;
                _SortOrder = SortOrder.Split(';');
                _Session = Session;
            }
            else
                throw new DBException(string.Format("{0} is not a business object", DataType.FullName));
        }
        public BOCollection(Session Session, Type DataType, string SortOrder, string[] KeyColumns, params object[] KeyValues)
        {
            if (typeof(SimpleObject).IsAssignableFrom(DataType))
            {
                _DataType = DataType;
                _KeyColumns = KeyColumns;
                _KeyValues = KeyValues;
                _Session = Session;
                _SortOrder = SortOrder.Split(';');
            }
            else
                throw new DBException(string.Format("{0} is not a business object", DataType.FullName));
        }
        /// <summary>
        /// Goes through Items, so the first Add loads the list from the session before appending.
        /// </summary>
        public void Add(SimpleObject Item)
        {
            Items.Add(Item);
        }

        public void Refresh()
        {
            // Types assignable to DifferedDeleteObject are limited to rows whose Active column is
            // non-zero.
            bool isDifferedDelete = typeof(DifferedDeleteObject).IsAssignableFrom(this.DataType);
            // Build SQL query
            string SQL;
            if ( isDifferedDelete)
                SQL = string.Format("SELECT * FROM [{0}] WHERE [Active] != 0", GetTableName(this.DataType));
            else
                SQL = string.Format("SELECT * FROM [{0}]", GetTableName(this.DataType));
            if (KeyColumns != null && KeyColumns.Length > 0)
            {
                for (int i = 0; i < KeyColumns.Length; i++)
                {
                    // With the Active filter the WHERE clause already exists, so even the first
                    // key column is joined with AND.
                    if( i ==0 && !isDifferedDelete)
                        SQL = string.Format("{0} WHERE [{1}]=@Param{2}", SQL, KeyColumns[i], i + 1);
                    else
                        SQL = string.Format("{0} AND [{1}]=@Param{2}", SQL, KeyColumns[i], i + 1);
                }
            }
            if (SortOrder != null && SortOrder.Length > 0)
            {
                for (int i = 0; i < SortOrder.Length; i++)
                {
                    if (i == 0)
                        SQL = string.Format("{0} ORDER BY [{1}]", SQL, SortOrder[i]);
                    else
                        SQL = string.Format("{0}, [{1}]", SQL, SortOrder[i]);
                }
            }

            // KeyValues go with the SQL to fill the @Param placeholders. The new list replaces the
            // old one, discarding any Add or Remove made to it.
            _Items = Session.GetObjects(DataType, SQL, KeyValues);;
        }

        /// <summary>
        /// Also loads the list first if it has not been read yet.
        /// </summary>
        public void Remove(SimpleObject Item)
        {
            Items.Remove(Item);
        }

        /// <summary>
        /// Uses the Name of a Persistent attribute declared on the type or inherited by it,
        /// otherwise the type's own Name.
        /// </summary>
        private string GetTableName(Type type)
        {
            if (Attribute.IsDefined(type, typeof(Persistent)))
            {
                object[] attribs = type.GetCustomAttributes(typeof(Persistent), true);
                if (attribs != null && attribs.Length > 0)
                {
                    Persistent persistent = (Persistent)attribs[0];
                    return persistent.Name;
                }
            }
            return type.Name;
        }

        public Type DataType
        {
            get { return _DataType; }
        }

        /// <summary>
        /// Loads on first access; if the session returned null, the next access queries again.
        /// </summary>
        public List<SimpleObject> Items
        {
            get 
            {
                if (_Items == null)
                    Refresh();
                return _Items; 
            }
        }

        public string[] KeyColumns
        {
            get { return _KeyColumns; }
        }

        public object[] KeyValues
        {
            get { return _KeyValues; }
        }

        public Session Session
        {
            get { return _Session; }
        }

        public string[] SortOrder
        {
            get { return _SortOrder; }
        }
    }
}
