/*
 * Attribute for classes that carries an export flag and a type name. The one-argument constructor
 * sets the flag to true. The two-argument constructor takes both values. The protected
 * parameterless one leaves the flag false and the name null.
 */
using System;

namespace SeltaTro.Data
{
    [AttributeUsage(AttributeTargets.Class)]
    public class Exportable : Attribute
    {

        private bool _IsExportable;
        public bool IsExportable
        {
            get { return _IsExportable; }
            set { _IsExportable = value; }
        }

        private string _TypeName;
        public string TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }

        protected Exportable()
        {
        }

        public Exportable(string Name)
        {
            IsExportable = true;
            TypeName = Name;
        }

        public Exportable(bool IsExportable, string Name)
        {
            this.IsExportable = IsExportable;
            this.TypeName = Name;
        }

    }


}
