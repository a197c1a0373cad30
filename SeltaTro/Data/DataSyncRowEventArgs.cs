using System;
using System.Data;

namespace SeltaTro.Data
{

	/// <summary>
	/// The Event Arguments for a Row Sync Event
	/// </summary>
	public class DataSyncRowEventArgs
	{
		/// <summary>
		/// Set only in the constructor and exposed without a setter, so the sync reference stays
		/// fixed for the life of these arguments.
		/// </summary>
		private DataSync _Sync;

		/// <summary>
		///  Initialize a new Instance
		/// </summary>
		/// <param name="sync"></param>
		public DataSyncRowEventArgs(DataSync sync)
		{
			this._Sync = sync;
			// Every row is synchronised unless a handler sets Skip; Abort keeps its default of
			// false.
			this.Skip = false;
		}

		/// <summary>
		///  The Sync Object that called the event
		/// </summary>
		public DataSync Sync
		{
			get {return this._Sync; }
		}

		/// <summary>
		///  When Set will abort the process
		/// </summary>
		public bool Abort { get; set; }

		/// <summary>
		///  The row to update
		/// </summary>
		public DataRow Destination { get; set; }

		/// <summary>
		///  The Direction the row is processing (server->client, client->server)
		/// </summary>
		public DataSyncDirection Direction { get; set; }

		/// <summary>
		/// If error, exchange is the exception
		/// </summary>
		public Exception Error  { get; set; }
		
		/// <summary>
		///  The sync job the row belongs to
		/// </summary>
		public DataSyncJob Job { get; set; }

		/// <summary>
		///  When Set, Skip row sync
		/// </summary>
		public bool Skip  { get; set; }
	
		/// <summary>
		///  The source row
		/// </summary>
		public DataRow Source {get; set; }
	}
}
