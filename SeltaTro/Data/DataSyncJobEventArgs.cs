/*
 * Holds the state of one sync job, to be passed along with a DataSync: the owning sync, fixed at
 * construction and read-only, plus a settable job, error, local and remote tables, and a skip
 * flag.
 */
using System;
using System.Data;

namespace SeltaTro.Data
{
	/// <summary>
	/// Summary description for DataSyncEventArgs.
	/// </summary>
	public class DataSyncJobEventArgs
	{
        private DataSync _Sync;
        /// <summary>
        /// Skip starts false and both tables start null, so readers see no table data until a
        /// caller assigns it.
        /// </summary>
        public DataSyncJobEventArgs(DataSync sync)
        {
            _Sync = sync;
            Skip = false;
            Local = null;
            Remote = null;
        }

        private Exception _Error;
        public Exception Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        private DataSyncJob _Job;
        public DataSyncJob Job
        {
            get { return _Job; }
            set { _Job = value; }
        }

        private DataTable _Local;
        public DataTable Local
        {
            get { return _Local; }
            set { _Local = value; }
        }

        private DataTable _Remote;
        public DataTable Remote
        {
            get { return _Remote; }
            set { _Remote = value; }
        }

        private bool _Skip;
        public bool Skip
        {
            get { return _Skip; }
            set { _Skip = value; }
        }

        public DataSync Sync
        {
            get { return _Sync; }
        }
	}
}
