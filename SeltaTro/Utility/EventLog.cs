/*
 * Stores application events in a local database through a Session created on first use, filtering
 * them by a level kept in LocalSettings. Each log call reads the level, compares it and then
 * creates, fills and saves a SystemEvent. Failures go to Trace instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SeltaTro.Data;
using SeltaTro.Debug;
using SeltaTro.Forms;
namespace SeltaTro.Utility {
	public static class EventLog {
		/// <summary>
		/// LogEvent compares these values numerically, so later members mean more detail.
		/// </summary>
		public enum EventLevel {
			lgNone,
			lgError,
			lgWarning,
			lgInformation,
			lgDebug
		};
		public static RemoteListener listener = new RemoteListener();
		public static EventLevel Level {
			// Read from settings on every access; when no level is stored, lgError is used and
			// written back by ReadString.
			get { return (EventLevel)LocalSettings.ReadInt("EventLog", "Level", (int)EventLevel.lgError); }
			set { LocalSettings.WriteInt("EventLog", "Level", (int)value); }
		}
		private static Session _Session = null;
		public static Session Session {
			get {
				// start local session to log events
				if (_Session == null) {
					// Setup errors are swallowed. If construction succeeded but a later step
					// failed, _Session stays assigned and setup is not retried; if the constructor
					// itself failed, the next access tries again.
					try {
						Trace.WriteLine("Starting log session");
						AdminDialog.RegisterPanel(typeof(LogViewer));
						_Session = new Session();
						_Session.Provider = Session.Providers.SQLCe;
						_Session.Catalog = "EventLog.sdf";
						_Session.KeepOpen = true;
						_Session.CreateUpdateSchema(new Version("1.0.0.0"),typeof(SystemEvent));
					} catch {
						// ignore any error
					}
				}
				return _Session;
			}
		}

		public static void ClearEvents() {
			try {
				Session.ExecSQL("DELETE FROM [SystemEvent]");
			} catch (Exception ex) {
				Trace.WriteLine(ex.Message);
			}
		}

		public static List<SystemEvent> GetEvents(DateTime FromDate, DateTime ToDate) {
			// Both date bounds are inclusive.
			return Session.GetObjects<SystemEvent>("SELECT * FROM [SystemEvent] WHERE [Date]>=@Param1 AND [Date]<=@Param2", new object[] { FromDate, ToDate });
		}

		/// <summary>
		/// Stores the event when its level is within EventLog.Level: lgError keeps errors only,
		/// lgDebug keeps everything and lgNone nothing.
		/// </summary>
		public static void LogEvent(EventLevel Level, string Message) {
			if (Level > EventLog.Level) return;
			try {
				SystemEvent item = Session.CreateObject<SystemEvent>();
				item.Date = DateTime.Now;
				item.Level = Level;
				item.Message = Message;
				item.Save();
			} catch (Exception ex) {
				Trace.WriteLine(ex.Message);
			}
		}

		public static void LogError(string Message) {
			LogEvent(EventLevel.lgError, Message);
		}

		public static void LogError(Exception error) {
			LogEvent(EventLevel.lgError, error.Message);
			// Only the first inner exception is logged, as a second error entry.
			if (error.InnerException != null) LogEvent(EventLevel.lgError, error.InnerException.Message);
		}

		public static void DebugMessage(string Message) {
			LogEvent(EventLevel.lgDebug, Message);
		}

		public static void LogWarning(string Message) {
			LogEvent(EventLevel.lgWarning, Message);
		}

		public static void LogInformation(string Message) {
			LogEvent(EventLevel.lgInformation, Message);
		}
	}
}
