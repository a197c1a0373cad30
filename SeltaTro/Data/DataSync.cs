using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SeltaTro.Data;

namespace SeltaTro
{
	/// <summary>
	/// Copies tables between the Local and the Remote session on a thread of its own. For each job
	/// it reads the table on both sides, inserts the source rows the destination lacks and updates
	/// the ones that differ, matched on the primary key (on every column when there is none), and
	/// with RemoveDeletedRecords deletes the destination rows the source lacks. The jobs run again
	/// every Interval seconds until Stop. Events are raised through InvokeThrough when it is set.
	/// </summary>
	public class DataSync : Component
	{
		public delegate void SyncJobEventHandler(DataSyncJobEventArgs args);
		public delegate void SyncRowEventHandler(DataSyncRowEventArgs args);

		public event SyncJobEventHandler BeforeJob;
		public event SyncJobEventHandler AfterJob;
		public event SyncJobEventHandler OnJobError;
		public event SyncRowEventHandler AfterRow;
		public event SyncRowEventHandler OnDataError;

		private List<DataSyncJob> _Jobs = new List<DataSyncJob>();
		private ManualResetEvent stopping = new ManualResetEvent(false);
		private Thread worker;

		public DataSync()
		{
		}

		public DataSync(IContainer container)
		{
			container.Add(this);
		}

		public double Interval { get; set; }
		public Control InvokeThrough { get; set; }
		public Session Local { get; set; }
		public Session Remote { get; set; }

		public List<DataSyncJob> Jobs
		{
			get { return _Jobs; }
		}

		/// <summary>
		/// True from Start until the thread has ended after Stop.
		/// </summary>
		public bool Started
		{
			get { return worker != null && worker.IsAlive; }
		}

		public void Start()
		{
			if (Started)
				return;
			stopping.Reset();
			worker = new Thread(Run);
			worker.IsBackground = true;
			worker.Start();
		}

		/// <summary>
		/// The job in progress ends first; no other starts. Safe to call from an event handler.
		/// </summary>
		public void Stop()
		{
			stopping.Set();
		}

		private void Run()
		{
			do
			{
				foreach (DataSyncJob job in Jobs.ToArray())
				{
					if (stopping.WaitOne(0))
						return;
					RunJob(job);
				}
			}
			while (!stopping.WaitOne(TimeSpan.FromSeconds(Interval)));
		}

		private void RunJob(DataSyncJob job)
		{
			DataSyncJobEventArgs args = new DataSyncJobEventArgs(this);
			args.Job = job;
			try
			{
				Raise(BeforeJob, args);
				if (args.Skip)
					return;
				args.Local = Local.DataProvider.GetRecords(job.LocalSelectCommand);
				args.Remote = Remote.DataProvider.GetRecords(job.RemoteSelectCommand);
				if (job.Direction == DataSyncDirection.LocalToRemote)
					Copy(job, args.Local, args.Remote, Remote);
				else
					Copy(job, args.Remote, args.Local, Local);
			}
			catch (Exception ex)
			{
				args.Error = ex;
				Raise(OnJobError, args);
			}
			Raise(AfterJob, args);
		}

		private void Copy(DataSyncJob job, DataTable source, DataTable destination, Session target)
		{
			DataColumn[] keys = destination.PrimaryKey.Length > 0 ? destination.PrimaryKey : destination.Columns.Cast<DataColumn>().ToArray();
			string[] keyColumns = Array.ConvertAll(keys, c => c.ColumnName);
			string[] columns = new string[source.Columns.Count];
			for (int i = 0; i < columns.Length; i++)
				columns[i] = source.Columns[i].ColumnName;

			Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
			foreach (DataRow row in destination.Rows)
				rows[Key(row, keyColumns)] = row;

			foreach (DataRow row in source.Rows)
			{
				DataSyncRowEventArgs args = new DataSyncRowEventArgs(this);
				args.Job = job;
				args.Direction = job.Direction;
				args.Source = row;
				string key = Key(row, keyColumns);
				if (rows.ContainsKey(key))
				{
					args.Destination = rows[key];
					rows.Remove(key);
				}
				try
				{
					if (args.Destination == null)
						target.DataProvider.AppendRecord(job.TableName, columns, row.ItemArray);
					else if (Array.Exists(columns, c => !Equals(row[c], args.Destination[c])))
						target.DataProvider.UpdateRecords(job.TableName, row, keyColumns, Array.ConvertAll(keyColumns, c => row[c]));
					Raise(AfterRow, args);
				}
				catch (Exception ex)
				{
					args.Error = ex;
					Raise(OnDataError, args);
				}
				if (args.Abort)
					return;
			}

			if (job.RemoveDeletedRecords)
				foreach (DataRow row in rows.Values)
					target.DataProvider.DeleteRecords(job.TableName, keyColumns, Array.ConvertAll(keyColumns, c => row[c]));
		}

		private static string Key(DataRow row, string[] keyColumns)
		{
			return string.Join("\u0001", Array.ConvertAll(keyColumns, c => Convert.ToString(row[c], CultureInfo.InvariantCulture)));
		}

		private void Raise(Delegate handler, object args)
		{
			if (handler == null)
				return;
			if (InvokeThrough != null && InvokeThrough.InvokeRequired)
				InvokeThrough.Invoke(handler, args);
			else
				handler.DynamicInvoke(args);
		}
	}
}
