/*
 * Holds one filter condition: a property name, a value kept as text, and how the two are compared.
 */
using System;

namespace SeltaTro.Data
{
    [Exportable(false, "")]
    public class TransportCriteria
    {
        private ComparisonType _Comparison;
        private string _Property;
        /// <summary>
        /// Stored as a string whatever the type of the compared property.
        /// </summary>
        private string _Value;
        public ComparisonType Comparison
        {
            get => _Comparison;
            set => _Comparison = value;
        }

        public string Property
        {
            get => _Property;
            set => _Property = value;
        }

        public string Value
        {
            get => _Value;
            set => _Value = value;
        }

        /// <summary>
        /// Six comparisons with fixed numbers 0 to 5.
        /// </summary>
        public enum ComparisonType
        {
            Equal = 0,
            NotEqual = 1,
            GreaterThan = 2,
            LessThan = 3,
            GreaterThanOrEqualTo = 4,
            LessThanOrEqualTo = 5,
        }
        }
}
