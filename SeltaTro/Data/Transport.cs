/*
 * Describes a named item by a data type string plus lists of TransportColumn and TransportCriteria
 * entries; it holds data only and has no behavior.
 */
#region Using Directives

using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using SeltaTro.Utility;

#endregion

namespace SeltaTro.Data
{
    [Exportable(false, "")]
    public class Transport
    {
        #region Declarations
        #region Properties

        public List<TransportColumn> Columns
        {
            get
            {
                return this._Columns;
            }
        }

        public List<TransportCriteria> Criteria
        {
            get
            {
                return this._Criteria;
            }
        }

        public string DataType { get; set; }
        public string Name { get; set; }
        #endregion
        #region Fields

        /// <summary>
        /// Created with the object and never replaced, since Columns has no setter; callers fill
        /// this same list in place, so it is never null.
        /// </summary>
        private List<TransportColumn> _Columns = new List<TransportColumn>();
        private List<TransportCriteria> _Criteria = new List<TransportCriteria>();
        #endregion
        #endregion
    }
}
