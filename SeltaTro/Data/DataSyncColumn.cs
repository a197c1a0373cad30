/*
 * Pairs a column name, given at construction, with an optional mapped name; both can be changed
 * later.
 */
namespace SeltaTro.Data
{
	/// <summary>
	/// Summary description for DataSyncColumn.
	/// </summary>
	public class DataSyncColumn
	{
		string _ColumnName;
		string _MapTo;
    
		public DataSyncColumn( string columnName )
		{
			_ColumnName = columnName;
		}

		/// <summary>
		/// ColummName holds the constructor's column name.
		/// </summary>
		public string ColummName{ get{ return( _ColumnName  ); } set{_ColumnName = value;} }
		public string MapTo{ get{ return( _MapTo  ); } set{_MapTo = value;} }
	}
}
