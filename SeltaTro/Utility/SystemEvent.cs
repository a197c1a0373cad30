using System;
using System.Data;
using SeltaTro.Data;
using SeltaTro.DataControls;

namespace SeltaTro.Utility
{
    /// <summary>
    /// One entry of the event log, stored in table [SystemEvent]: when, how severe and what.
    /// </summary>
    public class SystemEvent : BaseObject
    {
        public SystemEvent(Session session) : base(session) { }
        public SystemEvent(Session session, DataRow row) : base(session, row) { }

        [VisibleInListView(ColumnIndex = 0)]
        public DateTime Date { get; set; }
        [VisibleInListView(ColumnIndex = 1)]
        public EventLog.EventLevel Level { get; set; }
        [VisibleInListView(ColumnIndex = 2)]
        [Size(4000)]
        public string Message { get; set; }
    }
}
