using System;
using System.Data;
using SeltaTro.Data;

namespace SeltaTro.Utility
{
    /// <summary>
    /// One entry of the event log, stored in table [SystemEvent]: when, how severe and what.
    /// </summary>
    public class SystemEvent : BaseObject
    {
        public SystemEvent(Session session) : base(session) { }
        public SystemEvent(Session session, DataRow row) : base(session, row) { }

        public DateTime Date { get; set; }
        public EventLog.EventLevel Level { get; set; }
        public string Message { get; set; }
    }
}
