using System;
using System.Data;

namespace SeltaTro.Data
{
    /// <summary>
    /// Business object keyed by a Guid Oid that is given to every new object.
    /// </summary>
    public class BaseObject : SimpleObject
    {
        private Guid _Oid;

        public BaseObject(Session Session)
            : base(Session)
        {
            AfterConstruction();
        }

        public BaseObject(Session Session, DataRow row)
            : base(Session, row)
        {
        }

        /// <summary>
        /// Runs once for a new object, not for one loaded from a row.
        /// </summary>
        public virtual void AfterConstruction()
        {
            _Oid = Guid.NewGuid();
        }

        /// <summary>
        /// Deletes the object's row.
        /// </summary>
        public virtual void OnDelete()
        {
            Session.Delete(this);
        }

        public Guid Oid
        {
            get { return _Oid; }
            set { _Oid = value; }
        }
    }
}
