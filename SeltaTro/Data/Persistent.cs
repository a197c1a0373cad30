using System;

namespace SeltaTro.Data
{
    /// <summary>
    /// Names the table a business object class is stored in; without it the class name is used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class Persistent : Attribute
    {
        private string _Name;

        public Persistent(string Name)
        {
            _Name = Name;
        }

        public string Name
        {
            get { return _Name; }
        }
    }
}
