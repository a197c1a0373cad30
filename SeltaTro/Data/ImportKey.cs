using System;

namespace SeltaTro.Data
{
    /// <summary>
    /// Names the properties whose values, all together, find the object an imported row updates.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ImportKey : Attribute
    {
        private string[] _Keys;

        public ImportKey(params string[] Keys)
        {
            _Keys = Keys;
        }

        public string[] Keys
        {
            get { return _Keys; }
        }
    }
}
