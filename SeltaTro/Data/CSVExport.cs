/*
 * Writes a DataTable or a list of objects as comma-separated text, and reads such text back into
 * session objects. Each file-name method resolves the path with CheckFilePath, deletes any
 * existing file and passes a new FileStream to its stream overload, which does the work. On
 * export, string, char, DateTime and TimeSpan values are quoted with inner quotes doubled, other
 * values are written bare, and a null value leaves its field empty. On import, the first line
 * names properties of T. Each later line is split by GetNextValue, converted in GetValues, matched
 * to an existing object through the type's import keys, and saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Reflection;
using SeltaTro.Forms;

namespace SeltaTro.Data
{
	public class CSVExport : BaseExport
    {

		/// <summary>
		/// Throws on a null table or an empty name before the file is touched. The existing file is
		/// deleted only after both checks pass, and the result is whatever the stream overload
		/// returns.
		/// </summary>
		public override bool ExportData(DataTable table, string filename)
		{
			if (table == null)
				throw new Exception("Table missing");
			if (string.IsNullOrEmpty(filename))
				throw new Exception("File name missing");

			Trace.WriteLine("Export to file");

			string path = CheckFilePath(filename);

			if (File.Exists(path))
				File.Delete(path);

			using (FileStream file = new FileStream(path, FileMode.Create))
			{
				try
				{
					return ExportData(table, file);
				}
				finally
				{
					file.Close();
					file.Dispose();
				}
			}
		}

		/// <summary>
		/// The StreamWriter is disposed at the end of the using block, which also closes the
		/// caller's stream, so the stream cannot be written to afterwards. Rows are written by
		/// ExportRow in table order.
		/// </summary>
		public override bool ExportData(DataTable table, Stream stream)
		{
			if (table == null)
				throw new Exception("Table missing");
			if (stream == null)
				throw new Exception("Invalid stream");

			Trace.WriteLine(String.Format("Export {0} records to stream", table.Rows.Count));

			string csv_columns = string.Empty;
			using (StreamWriter writer = new StreamWriter(stream))
			{
				// Column Headers
				if (IncludeHeader)
				{
					Trace.WriteLine("Write column headers");

					// Captions are quoted and separated by commas, with no trailing comma:
					// captions Id and Name give "Id","Name".
					for (int i = 0; i < table.Columns.Count; i++)
					{
						csv_columns = String.Format("{0}\"{1}\"", csv_columns, table.Columns[i].Caption);
						if (i < table.Columns.Count - 1)
							csv_columns += ',';
					}
					writer.WriteLine(csv_columns);

					Trace.WriteLine(csv_columns);
				}

				Trace.WriteLine("\r\nBefore Loop\r\n");

				foreach (DataRow row in table.Rows)
				{
					Trace.WriteLine("Before Export Rowr\r\n");
					ExportRow(row, writer);
				}
			}

			return true;
		}

		/// <summary>
		/// Builds one line from the row's columns in table order. The column's DataFormat extended
		/// property, when set, is used as a .NET format specifier.
		/// </summary>
		private void ExportRow(DataRow row, StreamWriter writer)
		{
			Trace.WriteLine("Starting Export Row\r\n");

			DataColumnCollection columns = row.Table.Columns;
			Trace.WriteLine("After row.Table.Columns");

			string LineData = string.Empty;
			string value = string.Empty;
			for (int i = 0; i < columns.Count; i++)
			{
				DataColumn column = columns[i];
				Trace.WriteLine("After DataColumn");

				// A database null is DBNull.Value, not null, so it passes the null test below and
				// formats as an empty string; in a string-typed column it is written as two
				// quotes.
				object data = row[column];

				Trace.WriteLine("After row{column]");


				Type dataType = column.DataType;

				Trace.WriteLine("After dataType");

				// These four types are quoted so that commas inside their text stay within one
				// field when GetNextValue reads the line back.
				bool isStringField = ((dataType == typeof(string)) || (dataType == typeof(char)) || (dataType == typeof(DateTime))
					|| (dataType == typeof(TimeSpan)));

				Trace.WriteLine("After isStringField");

				if (data != null)
				{
					object data_format = column.ExtendedProperties["DataFormat"];
					string format = string.Empty;
					if (data_format != null)
						format = data_format.ToString();

					Trace.WriteLine("After ExtendedProperties");

					if (string.IsNullOrEmpty(format))
						value = string.Format("{0}", data);
					else
					{
						// The outer braces are doubled to escape them: format "0.00" gives
						// "{0:0.00}", so 3.14159 becomes 3.14 in the current culture.
						string format_string = string.Format("{{0:{0}}}", format);
						value = string.Format(format_string, data);
					}

					// Doubling inner quotes matches GetNextValue: ab"c is written as "ab""c".
					if (isStringField)
						LineData = string.Format("{0}\"{1}\"", LineData, value.Replace("\"", "\"\""));
					else
						LineData = string.Format("{0}{1}", LineData, value);

				}

				// The comma is added even for a null value, so every line has one field per
				// column: three columns with a null middle value give a,,c.
				if (i < columns.Count - 1)
					LineData += ',';
			}

			writer.WriteLine(LineData);
			Trace.WriteLine(LineData);
		}

		/// <summary>
		/// Resolves and replaces the file the same way as the DataTable overload, then writes
		/// through the list's stream overload.
		/// </summary>
		public override bool ExportData<T>(List<T> data, string filename)
		{
			string path = CheckFilePath(filename);
			if (File.Exists(path))
				File.Delete(path);

			using (FileStream file = new FileStream(path, FileMode.Create))
			{
				try
				{
					return ExportData(data, file);
				}
				finally
				{
					file.Close();
					file.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns the rest of the line after the first field, or null after the last one; the
		/// separator is a comma or a tab. A quoted field keeps its inner commas and reads a doubled
		/// quote as one: "\"a,\"\"b\"\"\",5" gives the value a,"b" and the rest 5, and
		/// "\"\",5" gives an empty value and the rest 5.
		/// </summary>
		private string GetNextValue(string line, out string value)
		{
			if (string.IsNullOrEmpty(line))
			{
				value = string.Empty;
				return null;
			}

			char[] delimiters = { ',', '\t' };
			string result = line;
			Trace.WriteLine(result);
			// For a quoted field, the opening quote is removed. The loop then skips each doubled
			// quote by searching again two characters on, and stops at a quote that is last or is
			// followed by a comma or tab. For a,""b""",5 the quotes at indexes 2 and 5 are
			// skipped, and the search stops at 7, since index 8 is a comma.
			if (result[0] == '"')
			{
				result = result.Remove(0, 1);
				Trace.WriteLine(result);
				int idx = result.IndexOf('"');
				while ((idx >= 0) && (idx < result.Length - 1) && (result[idx + 1] != ',') && (result[idx + 1] != '\t'))
				{
					idx = result.IndexOf('"', result[idx + 1] == '"' ? idx + 2 : idx + 1);
				}
				if (idx > 0)
				{
					value = result.Substring(0, idx).Replace("\"\"", "\"");
					result = result.Remove(0, idx + 1);
				}
				else
					value = string.Empty;

				// If no delimiter is left, the quoted field was the last one, and the null result
				// ends the loop in SplitLine.
				idx = result.IndexOfAny(delimiters);
				if (idx >= 0)
					result = result.Remove(0, idx + 1);
				else
					result = null;
			}
			else
			{
				// An unquoted field is taken as it stands, up to the next comma or tab, with no
				// unescaping.
				int i = result.IndexOfAny(delimiters);
				if (i >= 0)
				{
					value = result.Substring(0, i);
					result = result.Remove(0, i + 1);
				}
				else
				{
					value = result;
					result = null;
				}
			}

			Trace.WriteLine(result);
			return result;
		}

		/// <summary>
		/// The line is trimmed first, which drops a trailing '\r'. An empty field gives an empty
		/// value, so "a,,b," gives four values.
		/// </summary>
		private List<string> SplitLine(string line)
		{
			string s = line.Trim();
			List<string> parts = new List<string>();
			while (s != null)
			{
				string value;
				s = GetNextValue(s, out value);
				parts.Add(value);
			}
			return parts;
		}

		/// <summary>
		/// Returns the parsed values of the import-key columns in the order the keys are listed.
		/// Each key name is matched to a header, and a key with no header throws.
		/// </summary>
		private object[] GetKeyValues(string[] ImportKeys, List<string> columns, List<object> values)
		{
			List<object> keys = new List<object>();
			for (int i = 0; i < ImportKeys.Length; i++)
			{
				string ik = ImportKeys[i];
				int col = columns.IndexOf(ik);
				if (col < 0)
					throw new Exception(String.Format("Key column '{0}' not found", ik));

				object data = values[col];

				keys.Add(data);
			}

			return keys.ToArray();
		}

		/// <summary>
		/// The field count must equal the header count, and every header must be a public property
		/// of T. An empty field becomes null. Other fields are converted to the property's type
		/// (the underlying one of a nullable) with Convert.ChangeType using the current culture, or
		/// TimeSpan.Parse for a TimeSpan, as the export writes it.
		/// </summary>
		private List<object> GetValues<T>(List<string> columns, string line)
		{
			List<string> lineParts = SplitLine(line);
			// The line is split before the count is checked, so a quoted field that holds commas
			// counts as one field.
			if (columns.Count != lineParts.Count)
			{
				string message = String.Format("Improperly formatted line.\r\nLine: {0}\r\nExpected: {1}", line, string.Join(",", columns));
				throw new Exception(message);
			}
			List<object> data_values = new List<object>();
			Type t = typeof(T);
			for (int i = 0; i < columns.Count; i++)
			{
				string prop_name = columns[i];
				PropertyInfo pi = t.GetProperty(prop_name);
				if (pi == null)
					throw new Exception(String.Format("Property '{0}' does not exist in type '{1}'", prop_name, t.Name));
				Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;

				try
				{
					if (string.IsNullOrEmpty(lineParts[i]))
						data_values.Add(null);
					else if (type == typeof(TimeSpan))
						data_values.Add(TimeSpan.Parse(lineParts[i]));
					else
						data_values.Add(Convert.ChangeType(lineParts[i], type, null));
				}
				catch (Exception ec)
				{
					// Rethrows with the property name and the raw text, so the message shows which
					// column failed.
					string message = String.Format("Error reading property '{0}' value: {1}.\r\nMessage: {2}", prop_name, lineParts[i], ec.Message);
					throw new Exception(message);
				}
			}
			return data_values;
		}

		/// <summary>
		/// Length and Seek are used, so the stream must be seekable. Each row is saved before the
		/// next one is read, so an exception from GetValues stops the import with the earlier rows
		/// already saved.
		/// </summary>
		public override bool ImportData<T>(Session session, Stream stream)
		{
			if (stream.Length < 1)
				throw new Exception("Empty file/stream");

			stream.Seek(0, SeekOrigin.Begin);
			// Get the Import Keys
			string[] ImportKeys = GetImportKeys<T>();
			// The import keys are property names that identify an existing object; rows cannot be
			// matched without them.
			if (ImportKeys == null)
				throw new Exception(String.Format("No import key specified for type '{0}'", typeof(T).Name));

			List<T> list = session.GetObjects<T>();
			using (StreamReader reader = new StreamReader(stream))
			{
				// The first line must be a header of property names, which SplitLine trims and
				// splits like any row.
				string line = reader.ReadLine();
				// Get the column names
				List<string> columns = SplitLine(line);

				while (!reader.EndOfStream)
				{
					line = reader.ReadLine();
					List<object> data_values = GetValues<T>(columns, line);

					// Search for an item with the key values
					SimpleObject item = null;
					// A failed key lookup is shown in a message dialog rather than thrown, and the
					// row is then imported as a new object.
					try
					{
						object[] keyValues = GetKeyValues(ImportKeys, columns, data_values);
						item = FindObject<T>(list, ImportKeys, keyValues) as SimpleObject;
					}
					catch (Exception ec)
					{
						MessageDialog.ShowMessage("ImportData<>", ec.Message);
					}
					if (item == null)
					{
						// Create a new instance of this type
						item = session.CreateObject<T>() as SimpleObject;
					}

					// Set the item properties
					for (int i = 0; i < columns.Count; i++)
					{
						// Null values are skipped, so an empty field leaves the property at its
						// current or default value.
						if (data_values[i] != null)
							SetProperty(item, columns[i], data_values[i]);
					}

					item.Save();
				}
			}
			return true;

		}

		/// <summary>
		/// Opens an existing file for reading and writing; a missing file throws with the resolved
		/// path.
		/// </summary>
		public override bool ImportData<T>(Session session, string filename)
		{
			string path = CheckFilePath(filename);

			if (File.Exists(path))
			{
				FileStream file = new FileStream(path, FileMode.Open);
				try
				{
					return this.ImportData<T>(session, file);
				}
				finally
				{
					file.Dispose();
				}
			}

			throw new Exception(String.Format("'{0}' not found.", path));
		}

		/// <summary>
		/// GetColumns supplies each column's property, caption and optional format. Values follow
		/// the same quoting and format rules as ExportRow, and a null property value leaves its
		/// field empty, which the import reads back as null.
		/// </summary>
		public override bool ExportData<T>(List<T> data, Stream stream)
		{
			Trace.WriteLine(String.Format("Export {0} records to stream", data.Count));

			string csv_columns = string.Empty;
			using (StreamWriter writer = new StreamWriter(stream))
			{
			// Headers

			List<ExportColumn> columns = GetColumns<T>();
			int col = 0;

				// Column Headers
				if (IncludeHeader)
				{
					for (; col < columns.Count; col++)
					{
						csv_columns = String.Format("{0}\"{1}\"", csv_columns, columns[col].Caption);
						if (col < columns.Count - 1)
							csv_columns += ',';
					}
					writer.WriteLine(csv_columns);
					Trace.WriteLine(csv_columns);
				}

				foreach (T item in data)
				{
					// Rows
					csv_columns = string.Empty;
					string value = string.Empty;
					for (col = 0; col < columns.Count; col++)
					{
						ExportColumn column = columns[col];

						object item_data = column.pi.GetValue(item, null);
						Type dataType = column.pi.PropertyType;

						bool isStringField = ((dataType == typeof(string)) || (dataType == typeof(char)) || (dataType == typeof(DateTime))
							|| (dataType == typeof(TimeSpan)));

						if (item_data != null)
						{
							if (string.IsNullOrEmpty(column.DataFormat))
								value = string.Format("{0}", item_data);
							else
							{
								string format_string = string.Format("{{0:{0}}}", column.DataFormat);
								value = string.Format(format_string, item_data);
							}

							if (isStringField)
								csv_columns = String.Format("{0}\"{1}\"", csv_columns, value.Replace("\"", "\"\""));
							else
								csv_columns = String.Format("{0}{1}", csv_columns, value);
						}

						if (col < columns.Count - 1)
							csv_columns += ',';
					}

					writer.WriteLine(csv_columns);
					Trace.WriteLine(csv_columns);
				}
			}
			return true;
		}
    }
}
