using System;
using System.Diagnostics;
using System.ComponentModel;
using SeltaTro.Utility;


namespace SeltaTro.Serial {
	/// <summary>
	/// Builds lines from the characters received. A line feed clears the buffer and a carriage
	/// return ends the line.
	/// </summary>
	public class UHFTagReader : UniPort {
		public delegate void TagRead(object sender, string Tag);
		public event TagRead OnTagRead;
		
		private string Data;
		private string tag;
		public string Tag {
			get { return tag; }
			set { tag = value; }
		}

		private IContainer components = null;

		public UHFTagReader() {
			InitializeComponent();
		}

		public UHFTagReader(IContainer container) {
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();
		}

		public override void Open() {
			base.Open();
			try {
				// Sent once the port is open. A send failure is only traced, and the port stays
				// open.
				Send("[STID]");
			} catch (Exception ex) {
				Trace.WriteLine(ex.ToString());
			}
		}

		protected override void DoCharacterReceived(char c) {
			try {
				if (c == '\n') { // line feed
					Data = string.Empty;
					return;
				}
				if (c == '\r') { // carriage return
					// "OK" replies are reader acknowledgements, not tags.
					if (Data.Trim().ToUpper() == "OK") {
						Data = string.Empty;
						return;
					}
					// The event fires only when the line differs from the last tag, so a tag that
					// is held in range is reported once.
					if (Data.Trim() != Tag) {
						Tag = Data.Trim();
						if (OnTagRead != null) OnTagRead(this, Tag);
					}
					Data = string.Empty;
					return;
				}
				Data += c;
			} catch (Exception ex) {
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
