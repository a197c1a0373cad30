/*
 * Marker attribute carrying no data that may only be placed on properties.
 */
using System;

namespace SeltaTro.Data
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NonPersistent : Attribute
    {
        public NonPersistent()
        { 
        }
    }
}
