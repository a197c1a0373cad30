/*
 * Writes the same CSV text under a .csv extension, whatever extension is given: report.xls becomes
 * report.csv.
 */
using System.Collections.Generic;

namespace SeltaTro.Data
{
	public class XlsExport : CSVExport
	{
		public override bool ExportData<T>(List<T> data, string filename)
		{
			string path = System.IO.Path.ChangeExtension(filename, ".csv");
			return base.ExportData<T>(data, path);
		}

		public override bool ExportData(System.Data.DataTable table, string filename)
		{
			return base.ExportData(table, System.IO.Path.ChangeExtension(filename, ".csv"));
		}
	}
}
