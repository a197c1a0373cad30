/*
 * Keeps one session's named values in memory along with its creation time, last access time and a
 * timeout in seconds, and reports the session as expired once it is disposed or idle past that
 * timeout. Values go into a single Hashtable, and the Roles property is stored in that same table
 * under a reserved key. LastAccessed only moves when Touch is called, so callers must call it to
 * keep the session alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using RemObjects;
using RemObjects.Data;
using RemObjects.Encryption;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Exceptions;

namespace RemObjects.SDK.Server
{
    public class MemorySession : ISession, IDisposable
    {
        public MemorySession(Guid aSessionID, int aTimeout)
        {
            fSessionID = aSessionID;
            fTimeout = aTimeout;
            fCreated = DateTime.Now;
            fLastAccessed = fCreated;
            fValues = new Hashtable();
        }

        /// <summary>
        /// Only sets the flag: stored values stay readable, but writes then throw and Expired
        /// becomes true.
        /// </summary>
        public void Dispose()
        {
            fDisposed = true;
        }

        #region ISession Members

        object ISession.this[string aName]
        {
            get
            {
                // A missing name gives null rather than an exception.
                return fValues[aName];

            }
            set
            {
                if (fDisposed) throw new SessionsHasBeedDisposedException();
                fValues[aName] = value;
            }
        }

        ReadOnlyCollection<string> ISession.Names
        {
            get
            {
                List<string> names = new List<string>();
                foreach (string n in fValues.Keys) names.Add(n);
                return new ReadOnlyCollection<string>(names);
            }
        }

        /// <summary>
        /// Roles assigned to the active session - for use with role based security.
        /// </summary>
        public string[] Roles
        {
            get
            {
                // Because Roles lives in the shared table, it is included in Count and Names; a
                // missing or non-array value yields the empty array.
                string[] roles = ((ISession)this)["___Roles"] as string[];
                if (roles == null) return SessionRolesHelper.EmptyStringArray;
                return roles;
            }
            set
            {
                ((ISession)this)["___Roles"] = value;
            }
        }

        int ISession.Count
        {
            get { return fValues.Count; }
        }

        DateTime ISession.Created
        {
            get { return fCreated; }
        }

        DateTime ISession.LastAccessed
        {
            get { return fLastAccessed; }
        }

        int ISession.Timeout
        {
            get
            {
                return fTimeout;
            }
            set
            {
                fTimeout = value;
            }
        }

        bool ISession.Expired
        {
            // Example: with a timeout of 600 and a last access at 10:00:00, a check at 10:10:01
            // compares against 10:00:01, so the session is expired.
            get { return fDisposed || fLastAccessed < DateTime.Now.AddSeconds(-fTimeout); }
        }

        bool ISession.Disposed
        {
            get { return fDisposed; }
        }

        Guid ISession.SessionID
        {
            get { return fSessionID; }
        }

        /// <summary>
        /// Reads and writes do not call this, so only explicit calls postpone expiry.
        /// </summary>
        void ISession.Touch()
        {
            fLastAccessed = DateTime.Now;
        }

        #endregion

        DateTime fCreated;
        DateTime fLastAccessed;
        int fTimeout;
        bool fDisposed;
        readonly Guid fSessionID;
        Hashtable fValues;
    }
}
