namespace SeltaTro.Data
{
	/// <summary>
	/// Which way a job copies: from the Local session to the Remote one, or back.
	/// </summary>
	public enum DataSyncDirection
	{
		LocalToRemote,
		RemoteToLocal
	}

	/// <summary>
	/// One table of a DataSync: the query that reads it on each side, the way it is copied and
	/// whether rows missing from the source are deleted from the destination.
	/// </summary>
	public class DataSyncJob
	{
		public DataSyncDirection Direction { get; set; }
		public string TableName { get; set; }
		public string LocalSelectCommand { get; set; }
		public string RemoteSelectCommand { get; set; }
		public bool RemoveDeletedRecords { get; set; }
	}
}
