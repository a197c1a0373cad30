/*
 * Keeps key/value settings in an XML file under a "configuration" root. Groups are node paths, and
 * each entry is an "add" element with "key" and "value" attributes. The document is loaded on the
 * first ReadString or WriteString, which also registers Backup and Restore admin actions. Reading
 * a missing key writes the default back, so the file fills with defaults as they are requested.
 * Typed readers and writers convert through strings, and one static mutex serializes access to the
 * shared document.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using SeltaTro.Forms;
namespace SeltaTro.Utility {
	/// <summary>
	/// Local machine settings class
	/// </summary>
	public class LocalSettings {
		private static string _FileName = @"\NAND_Flash\extern\LocalSettings.config";
		public static string FileName {
			get { return _FileName; }
			set { _FileName = value; }
		}
		private static string BackupFileName = @"\Hard disk\LocalSettings.config";

		private static XmlDocument xmlDoc;
		private static XmlNode rootNode;
		/// <summary>
		/// Guards xmlDoc and rootNode across threads. The owning thread can acquire a Mutex again,
		/// which ReadString relies on when it calls WriteString.
		/// </summary>
		private static Mutex m = new Mutex();

		/// <summary>
		/// Initialize xml doc object on first use and load it from the config file
		/// </summary>
		private static void InitializeXmlDoc() {
			// The body runs once, because xmlDoc stays non-null afterwards; callers already hold
			// the mutex.
			if (xmlDoc == null) {
				AdminDialog.RegisterCallback("Settings","Backup", AdminGroup.User, SeltaTro.Properties.Resources.software_save_128, new AdminPageItem.CallbackHandler(diade_ExecuteAction));
				AdminDialog.RegisterCallback("Settings","Restore", AdminGroup.User, SeltaTro.Properties.Resources.software_reload_128, new AdminPageItem.CallbackHandler(diade_ExecuteAction));

				xmlDoc = new XmlDocument();
				LoadFromConfig();
			}
		}

		private static void diade_ExecuteAction(AdminPageItem item) {
			// Dispatches on the caption the item was registered with, so these cases must match
			// the RegisterCallback captions.
			switch (item.Caption) {
				case "Backup":
					BackupSettings();
					break;
				case "Restore":
					RestoreSettings();
					break;
				default:
					MessageDialog.ShowMessage("Admin Error", "Unrecognized action");
					break;
			}
		}

		private static void WaitForHarddisk() {
			// Repeats until the drive directory appears. Cancel throws, and the backup or restore
			// handler shows that exception to the user.
			while (!Directory.Exists("\\Hard disk")) {
				string msg = "Please plug-in a USB Flash Drive then click 'OK'. If the Flash Drive is not detected after several tries then please make sure it is formatted as FAT or FAT32 and try again.";
				var r = MessageDialog.ShowMessage("USB Drive", msg, new string[] { "OK", "CANCEL" });
				if (r.Caption == "CANCEL") throw new Exception("Operation canceled by user.");
			}
		}

		private static void BackupSettings() {
			try {
				WaitForHarddisk();

				// The mutex is taken only after the drive is present, so waiting on the user does
				// not block other settings access.
				m.WaitOne();
				try {
					if (File.Exists(BackupFileName)) File.Delete(BackupFileName);

					using (var writer = XmlWriter.Create(BackupFileName)) {
						xmlDoc.Save(writer);
					}
				} finally {
					m.ReleaseMutex();
				}
			} catch (Exception e) {
				MessageDialog.ShowException(e);
			}
		}

		private static void RestoreSettings() {
			try {
				var r = MessageDialog.ShowMessage("Restore Settings", "Restore application settings now?", new string[] { "YES", "NO" });
				if (r.Caption == "NO") return;

				WaitForHarddisk();

				if (File.Exists(BackupFileName)) {
					m.WaitOne();
					try {
						// A new document replaces the loaded one and the root is selected again.
						// It is then saved to the main file, so the restore persists.
						xmlDoc = new XmlDocument();
						using (var reader = XmlReader.Create(BackupFileName)) {
							xmlDoc.Load(reader);
						}
						rootNode = xmlDoc.SelectSingleNode("configuration");
						SaveConfig();
					} finally {
						m.ReleaseMutex();
					}
				} else
					MessageDialog.ShowMessage("Restore Settings", "Backup file not found.");
			} catch (Exception e) {
				MessageDialog.ShowException(e);
			}
		}

		#region Private Attributes
		protected static void LoadFromConfig() {
			// GetDirectoryName can return an empty string for a bare file name, and then no
			// directory is created.
			String p = Path.GetDirectoryName(FileName);

			// Create directory if it does not exists
			if (!String.IsNullOrEmpty(p) && !Directory.Exists(p))
				Directory.CreateDirectory(p);

			if (File.Exists(FileName)) {
				using (var reader = XmlReader.Create(FileName)) {
					xmlDoc.Load(reader);
				}
				rootNode = xmlDoc.SelectSingleNode("configuration");
			} else {
				// When no file exists yet, this builds an empty document with a UTF-8 declaration
				// and a "configuration" root and saves it at once.
				XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
				rootNode = xmlDoc.CreateElement("configuration");
				xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
				xmlDoc.AppendChild(rootNode);
				SaveConfig();
			}
		}

		public static void SaveConfig() {
			// Does nothing before the document is loaded; otherwise it rewrites the whole file.
			if (xmlDoc != null) {
				using (var writer = XmlWriter.Create(FileName)) {
					xmlDoc.Save(writer);
				}
			}
		}

		public static XmlNode CreateNode(XmlNode parentNode, string nodeName) {
			XmlNode nd = xmlDoc.CreateElement(nodeName);
			parentNode.AppendChild(nd);
			return nd;
		}

		public static XmlNode SelectNode(XmlNode parentNode, string path) {
			// Bad arguments show a message box and return null rather than throwing.
			if (parentNode == null) {
				MessageBox.Show("Parent node can not be null");
				return null;
			}

			if (path == null || path.Length == 0) {
				MessageBox.Show("Node path can not be empty");
				return null;
			}

			XmlNode nd = null;
			// Walks a slash-separated path one segment at a time, creating missing nodes. For
			// "A/B", A is selected or created under parentNode, then the call recurses with "B".
			int i = path.IndexOf('/');
			if (i > 0) {
				var name = path.Substring(0, i);
				var subpath = path.Remove(0, i + 1);
				XmlNode pn = parentNode.SelectSingleNode(name);
				if (pn == null) pn = CreateNode(parentNode, name);
				nd = SelectNode(pn, subpath);
			} else {
				nd = parentNode.SelectSingleNode(path);
				if (nd == null) {
					nd = CreateNode(parentNode, path);
				}
			}
			return nd;
		}

		public static void AddKey(XmlNode parentNode, string strKey, string strValue) {
			try {
				// Duplicate keys are rejected; the new element is appended and the file saved.
				if (KeyExists(parentNode, strKey)) throw new ArgumentException("Key name: <" + strKey + "> already exists in the configuration.");

				XmlNode element = xmlDoc.CreateNode(XmlNodeType.Element, "add", string.Empty);
				XmlAttribute att = xmlDoc.CreateAttribute("key");
				XmlAttribute att2 = xmlDoc.CreateAttribute("value");
				element.Attributes.Append(att);
				element.Attributes.Append(att2);
				element.Attributes["key"].Value = strKey;
				element.Attributes["value"].Value = strValue;
				parentNode.AppendChild(element);
				SaveConfig();
			} catch (Exception ex) {
				throw ex;
			}
		}

		public static void UpdateKey(XmlNode parentNode, string strKey, string newValue) {

			if (!KeyExists(parentNode, strKey)) throw new ArgumentNullException("Key", "<" + strKey + "> does not exist in the configuration. Update failed.");

			foreach (XmlNode child in parentNode) {
				if (child.Attributes["key"].Value == strKey) child.Attributes["value"].Value = newValue;
			}
			SaveConfig();
		}

		public static void DeleteKey(XmlNode parentNode, string strKey) {

			if (!KeyExists(parentNode, strKey)) throw new ArgumentNullException("Key", "<" + strKey + "> does not exist in the configuration. Update failed.");

			foreach (XmlNode child in parentNode) {
				if (child.Attributes["key"].Value == strKey) parentNode.RemoveChild(child);
			}
			SaveConfig();
		}

		public static bool KeyExists(XmlNode parentNode, string strKey) {
			// A null parent or an empty key gives false; each child is read through its "key"
			// attribute.
			if (parentNode != null && strKey != null && strKey.Length > 0) {
				foreach (XmlNode child in parentNode) {
					if (child.Attributes["key"].Value == strKey) return true;
				}
			}
			return false;
		}
		#endregion

		public static void WriteString(string strNode, string strKey, string strValue) {
			m.WaitOne();
			try {
				Trace.WriteLine(String.Format("Write: '{0}', '{1}', '{2}'", strNode, strKey, strValue));
				InitializeXmlDoc();

				XmlNode pn = SelectNode(rootNode, strNode);

				// Updates or adds, so writing the same key twice still leaves one entry.
				if (KeyExists(pn, strKey))
					UpdateKey(pn, strKey, strValue);
				else
					AddKey(pn, strKey, strValue);

				SaveConfig();
			} finally {
				m.ReleaseMutex();
			}
		}

		public static string ReadString(string strNode, string strKey, string strDefaultValue) {
			if (string.IsNullOrEmpty(strNode)) throw new Exception("Node cannot be an empty string");
			if (string.IsNullOrEmpty(strKey)) throw new Exception("Key name cannot be an empty string");

			m.WaitOne();
			try {
				InitializeXmlDoc();

				XmlNode pn = SelectNode(rootNode, strNode);
				// An existing key returns its stored value. A missing key is written with the
				// default, creating any missing nodes, and the default is returned.
				if (KeyExists(pn, strKey)) {
					foreach (XmlNode child in pn) {
						if (child.Attributes["key"].Value == strKey) {
							string strReturn = child.Attributes["value"].Value;
							return strReturn;
						}
					}
					return strDefaultValue;
				} else {
					// WriteString takes the mutex again on this thread; the two releases balance
					// the two acquisitions.
					WriteString(strNode, strKey, strDefaultValue);
					return strDefaultValue;
				}
			} finally {
				m.ReleaseMutex();
			}
		}

		/// <summary>
		/// read DateTime value from local machine settings
		/// </summary>
		public static DateTime ReadDateTime(string strNode, string strKey, DateTime dateDefaultValue) {
			// The default is stored as ToString text and parsed back with DateTime.Parse; an empty
			// stored value gives DateTime.MinValue.
			string s = ReadString(strNode, strKey, dateDefaultValue.ToString());
			if (string.IsNullOrEmpty(s))
				return DateTime.MinValue;
			else
				return DateTime.Parse(s);
		}

		/// <summary>
		/// write DateTime value to local machine settings
		/// </summary>
		public static void WriteDateTime(string strNode, string strKey, DateTime dateValue) {
			WriteString(strNode, strKey, dateValue.ToString());
		}

		public static void WriteBool(string strNode, string strKey, bool boolValue) {
			WriteString(strNode, strKey, Convert.ToString(boolValue));
		}

		public static bool ReadBool(string strNode, string strKey, bool boolDefaultValue) {
			// Convert.ToBoolean accepts the "True"/"False" text that Convert.ToString writes;
			// other text throws FormatException.
			return Convert.ToBoolean(ReadString(strNode, strKey, Convert.ToString(boolDefaultValue)));
		}

		public static void WriteInt(string strNode, string strKey, int intValue) {
			WriteString(strNode, strKey, Convert.ToString(intValue));
		}

		public static int ReadInt(string strNode, string strKey, int intDefaultValue) {
			return Convert.ToInt32(ReadString(strNode, strKey, intDefaultValue.ToString()));
		}

		public static void WriteDouble(string strNode, string strKey, double dblValue) {
			WriteString(strNode, strKey, Convert.ToString(dblValue));
		}

		public static double ReadDouble(string strNode, string strKey, double dblDefaultValue) {
			return Convert.ToDouble(ReadString(strNode, strKey, dblDefaultValue.ToString()));
		}

		/// <summary>
		/// Write string array to settings file
		/// </summary>
		public static void WriteStrings(string strNode, string strKey, List<string> strings) {
			if (strings != null && strings.Count > 0) WriteStrings(strNode, strKey, strings.ToArray());
		}

		/// <summary>
		/// Write string array to settings file
		/// </summary>
		public static void WriteStrings(string strNode, string strKey, string[] strings) {
			// Null or empty input writes nothing. For example, {"a","b","c"} is stored as
			// "a\nb\nc".
			if (strings != null && strings.Length > 0) {
				// One item a line: the XML file takes no other control character.
				string add = string.Empty;
				for (int i = 0; i < strings.Length; i++) {
					if (i == 0)
						add = strings[i];
					else
						add = string.Format("{0}\n{1}", add, strings[i]);
				}
				WriteString(strNode, strKey, add);
			}
		}

		public static string[] ReadStrings(string strNode, string strKey, string[] defaultValue) {
			string strs = ReadString(strNode, strKey, string.Empty);

			// A missing key is first stored as an empty string, and then the default is written
			// and returned. A stored "a\nb" gives {"a","b"}.
			if (string.IsNullOrEmpty(strs)) {
				WriteStrings(strNode, strKey, defaultValue);
				return defaultValue;
			}

			return strs.Split('\n');
		}

		public static List<string> ReadStrings(string strNode, string strKey, List<string> defaultValue) {
			string strs = ReadString(strNode, strKey, string.Empty);

			if (string.IsNullOrEmpty(strs)) {
				WriteStrings(strNode, strKey, defaultValue);
				return defaultValue;
			}

			return new List<string>(strs.Split('\n'));
		}

		public static string ReadSettings() {
			// Requires the document to be loaded already.
			using (MemoryStream stream = new MemoryStream()) {
				using (var writer = XmlWriter.Create(stream)) {
					xmlDoc.Save(writer);
				}

				// The stream is rewound so the reader starts at the beginning of the saved text.
				stream.Position = 0;
				using (StreamReader rr = new StreamReader(stream)) {
					return rr.ReadToEnd();
				}
			}
		}

		public static void ApplySettings(string Settings) {
			// Null or empty text leaves the document and the file unchanged; otherwise the text
			// replaces the document and is saved.
			if (String.IsNullOrEmpty(Settings)) return;

			using (MemoryStream stream = new MemoryStream()) {
				StreamWriter sw = new StreamWriter(stream);
				sw.Write(Settings);
				// Flushing and rewinding let the reader see the full text from the start.
				sw.Flush();
				stream.Position = 0;
				using (var reader = XmlReader.Create(stream)) {
					xmlDoc.Load(reader);
				}
				rootNode = xmlDoc.SelectSingleNode("configuration");
			}
			SaveConfig();
		}

	}
}
