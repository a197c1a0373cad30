/*
 * Base for data back ends: subclasses implement the record and SQL operations, and this class
 * holds the connection settings and an open flag. Assigning Session copies its settings into the
 * provider's own fields. Open and Close here only flip the flag that IsOpen reports.
 */
using System;
using System.Data;


namespace SeltaTro.Data
{
	/// <summary>
	/// Summary description for DataProvider.
	/// </summary>
	public abstract class DataProvider : IDisposable
	{
		/// <summary>
		/// Protected so that subclasses can set it directly; in this class only Open and Close
		/// change it.
		/// </summary>
		protected bool _IsOpen;
		bool _KeepOpen;
		private Session _Session;
		string _Catalog;
		string _DataSource;
		string _Password;
		int _Port;
		string _UserID;




		#region Abstract
		public abstract object AppendRecord( string TableName, string[] Columns, params object[] values );
		public abstract int DeleteRecords( string TableName, string[] KeyColumns, params object[] values );
		public abstract DataRow FindRecord( string TableName, string[] KeyColumns, params object[] keys );
		public abstract int UpdateRecords( string TableName, DataRow row, string[] KeyColumns, params object[] values );
		public abstract void ApplyUpdates( DataTable table );
		public abstract void CreateUpdateSchema( DataSet schema );
		public abstract int ExecSQL( string sql, params object[] parameters );
		public abstract DataTable GetRecords( string sql, params object[] parameters );
		public abstract void GetRecords( DataTable table, string sql, params object[] parameters );
		public abstract DataSet GetSchema();
		public abstract int GetIdentity();
		#endregion
		#region Static
		/// <summary>
		/// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so this reflects the running
		/// process rather than the machine.
		/// </summary>
		public static bool Is32Bit{ get { return IntPtr.Size == 4; } }
		#endregion


		public DataProvider()
		{
		}
		/// <summary>
		/// Dispose does no work here; Close must be called separately to reset the open flag.
		/// </summary>
		public void Dispose()
		{
		}

		public bool KeepOpen
		{
			get{ return _KeepOpen; }
			set{ _KeepOpen = value; }
		}
		public string Catalog
		{
			get{ return _Catalog; }
			set{ _Catalog = value; }
		}
		public string DataSource
		{
			get{ return _DataSource; }
			set{ _DataSource = value; }
		}
		public string Password
		{
			get{ return _Password; }
			set{ _Password = value; }
		}
		public int Port
		{
			get{ return _Port; }
			set{ _Port = value; }
		}
		public string UserID
		{
			get{ return _UserID; }
			set{ _UserID = value; }
		}
		public Session Session
		{
			get{ return _Session; }
			// The six settings are read once, when Session is assigned, so later changes to the
			// Session object do not reach the provider. Assigning null keeps the values copied
			// earlier.
			set
			{ 
				_Session = value;
				if( value != null ) 
				{
					Catalog = value.Catalog;
					DataSource = value.DataSource;
					KeepOpen = value.KeepOpen;
					Password = value.Password;
					Port = value.Port;
					UserID = value.UserID;
				}
			
			}
		}

		/// <summary>
		/// IsOpen reads only this flag, so an override that skips the base call leaves IsOpen
		/// stale.
		/// </summary>
		public virtual void Close()
		{
			_IsOpen = false;
		}
		public virtual void Open()
		{
			_IsOpen = true;
		}
		public virtual bool IsOpen()
		{
			return( _IsOpen );
		}
	}
}
