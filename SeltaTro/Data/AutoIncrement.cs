/*
 * Marks a property with an auto-increment seed and step, both 1 unless set through the
 * two-argument constructor or the properties.
 */
using System;

namespace SeltaTro.Data
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrement : Attribute
    {
        private int _Seed = 1;
        private int _Step = 1;

        public AutoIncrement()
        {
        }

        public AutoIncrement(int seed, int step)
        {
            _Seed = seed;
            _Step = step;
        }
        public int Seed
        {
            get { return _Seed; }
            set { _Seed = value; }
        }
        public int Step
        {
            get { return _Step; }
            set { _Step = value; }
        }
    }
}
