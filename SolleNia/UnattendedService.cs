/*
 * Remote service whose calls read or drive the main unattended form held in Controller.MainForm.
 * When no form is set, each method does nothing, or returns an empty string or 0. Each method that
 * touches the form catches and traces exceptions, so form-side failures are not raised to the
 * remote caller. AddItems and ConfirmEntries receive tables as XML in a binary stream and parse
 * them into a DataTable before handing them to the form.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Drawing;
using RemObjects.SDK.Server;
using RemObjects.SDK.Server.ClassFactories;
using RemObjects.SDK.Types;
using RemObjects.SDK;
using System.IO;
using SeltaTro.Controls;
using CbScale;
using PayToWeigh;

namespace SolleNia {
    /// <summary>
    /// Registers the class with the RemObjects server under the name UnattendedService; the invoker
    /// and activator classes route incoming calls to these methods.
    /// </summary>
    [StandardClassFactory]
    [Service( Name = "UnattendedService", InvokerClass = typeof( UnattendedService_Invoker ), ActivatorClass = typeof( UnattendedService_Activator ) )]
    public class UnattendedService : Service, IUnattendedService {
        private System.ComponentModel.Container components;

        public UnattendedService() {
            InitializeComponent();
        }

        private void InitializeComponent() {
        }

        protected override void Dispose( bool aDisposing ) {
            if ( aDisposing && ( components != null ) )
                components.Dispose();
            base.Dispose( aDisposing );
        }

        /// <summary>
        /// Returns the form's current entry text, or an empty string when there is no form or
        /// reading the text fails.
        /// </summary>
        public virtual string GetEntry() {
            try {
                if ( Controller.MainForm != null )
                    return Controller.MainForm.Entry;
                return string.Empty;
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
                return string.Empty;
            }
        }

        public virtual int GetMode() {
            try {
                // Sends the form's OperatingMode as its integer value. A return of 0 also means no
                // form or an error, so callers can't tell those cases from a mode whose value is
                // 0.
                if ( Controller.MainForm != null )
                    return (int)Controller.MainForm.Mode;
                return 0;
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
                return 0;
            }
        }

        /// <summary>
        /// Only traces and answers true, so a client can check the connection without touching the
        /// form.
        /// </summary>
        public virtual bool Ping() {
            Trace.WriteLine( "Ping" );
            return true;
        }

        public virtual void SelectKeyboard( int Keyboard ) {
            try {
                if ( Controller.MainForm != null )
                    Controller.MainForm.SelectKeyboard( Keyboard );
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
        }

        public virtual void LoadCustomKeyboard( string Filename ) {
            try {
                if ( Controller.MainForm != null )
                    Controller.MainForm.LoadCustomKeyboard( Filename );
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
        }

        public virtual void SetEntry( string Entry ) {
            try {
                if ( Controller.MainForm != null ) {
                    // The new entry is stored before SetEntry is called, so the form acts on the
                    // new text.
                    Controller.MainForm.Entry = Entry;
                    Controller.MainForm.SetEntry();
                }
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
        }

        public virtual void ClearItems() {
            try {
                if ( Controller.MainForm != null )
                    Controller.MainForm.ClearItems();
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
        }

        public virtual void SetMode( int Mode ) {
            Trace.WriteLine( "=> SetMode" );
            try {
                if ( Controller.MainForm != null )
                    Controller.MainForm.Mode = (UnattendedForm.OperatingMode)Mode;
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
            Trace.WriteLine( "<= SetMode" );
        }

        public void AddItem( String Caption, String Entry, Binary Icon ) {
            try {
                if ( Controller.MainForm != null ) {
                    Bitmap b = null;
                    // A null icon gives an item without an image.
                    if ( Icon != null )
                        using ( Bitmap source = new Bitmap( Icon ) )
                            b = new Bitmap( source );
                    Controller.MainForm.AddItem( Caption, Entry, b );
                }
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
        }

        public void AddItems( string DisplayMember, string ValueMember, Binary Data ) {
            Trace.WriteLine( ">= AddItems" );
            try {
                // Validate that the XmlSchema has the right columns to add the items to the DataView
                if ( Data == null || string.IsNullOrEmpty( DisplayMember ) || string.IsNullOrEmpty( ValueMember ) )
                    return;
                using ( DataTable t = new DataTable() ) {
                    // DTD processing is prohibited and no resolver is set, so the XML can't pull
                    // in external content.
                    using ( XmlReader reader = XmlReader.Create( Data, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null } ) )
                        t.ReadXml( reader );
                    // Both named columns must exist in the parsed table; otherwise the form's
                    // current items are left as they are.
                    if ( t.Columns.IndexOf( DisplayMember ) < 0 || t.Columns.IndexOf( ValueMember ) < 0 )
                        return;

                    // Now okay to pass off to the Main Form
                    Trace.WriteLine( "Pass items to main form" );
                    if ( Controller.MainForm != null ) {
                        // Items are cleared before any are added, so a valid table with no rows
                        // leaves the list empty.
                        Controller.MainForm.ClearItems();
                        if ( t.Rows.Count > 0 )
                            Controller.MainForm.AddItems( DisplayMember, ValueMember, t );
                    }
                }
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
            Trace.WriteLine( "<= Clear Items" );
        }

        public void SetCaption( string Caption ) {
            Trace.WriteLine( "=> SetCaption" );
            try {
                if ( Controller.MainForm != null )
                    Controller.MainForm.Caption = Caption;
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
            Trace.WriteLine( "<= SetCaption" );
        }

        public void ShowMessage( string Caption, string Msg ) {
            try {
                if ( Controller.MainForm != null ) {
                    Controller.MainForm.ShowMessage( Caption, Msg );
                    // Mode is switched to Dialog only after the message has been handed to the
                    // form.
                    Controller.MainForm.Mode = UnattendedForm.OperatingMode.Dialog;
                }
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
        }

        public void ConfirmEntries( Binary Entries ) {
            try {
                if ( Controller.MainForm != null && Entries != null ) {
                    DataTable t = new DataTable();
                    // Parsed with the same restricted reader settings as AddItems, but the whole
                    // table is passed on without any column checks.
                    using ( XmlReader reader = XmlReader.Create( Entries, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null } ) )
                        t.ReadXml( reader );
                    Controller.MainForm.ConfirmEntries( t );
                }
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
        }

        public void ConfigureClient( string Host, int Port, string StationName ) {
            try {
                if ( Controller.MainForm != null ) {
                    Trace.WriteLine( string.Format( "{0}:{1}:{2}", Host, Port, StationName ) );
                    // Host, port and station are assigned one after another, so an exception in
                    // one setter skips the ones after it.
                    Controller.MainForm.Host = Host;
                    Controller.MainForm.Port = Port;
                    Controller.MainForm.Station = StationName;
                }
            } catch ( Exception error ) {
                Trace.WriteLine( error.ToString() );
            }
        }

    }
}
