using System;
using System.Data;
using System.Reflection;

namespace SeltaTro.Data
{
    /// <summary>
    /// Base of every business object: one row of the table named after the class (or its Persistent
    /// attribute), one column for each public read-write property that is not NonPersistent. The
    /// key is the AutoIncrement property, or Oid for a BaseObject.
    /// </summary>
    public class SimpleObject
    {
        private Session _Session;
        // True until the object is first saved; an object loaded from a row is not new.
        internal bool IsNew = true;

        public SimpleObject(Session Session)
        {
            _Session = Session;
        }

        public SimpleObject(Session Session, DataRow row)
        {
            _Session = Session;
            IsNew = false;
            Session.Load(this, row);
        }

        public Session Session
        {
            get { return _Session; }
        }

        /// <summary>
        /// Appends the row when the object is new, else updates the row with its key.
        /// </summary>
        public void Save()
        {
            Session.Save(this);
        }

        /// <summary>
        /// The value of the property the class names with DefaultProperty, for lists that show the
        /// object itself.
        /// </summary>
        public override string ToString()
        {
            object[] attribs = GetType().GetCustomAttributes(typeof(DefaultProperty), true);
            PropertyInfo pi = attribs.Length > 0 ? GetType().GetProperty(((DefaultProperty)attribs[0]).Name) : null;
            return pi == null ? base.ToString() : Convert.ToString(pi.GetValue(this, null));
        }
    }
}
