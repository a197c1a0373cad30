using System;
using System.Data;
using System.IO;
using SeltaTro.Data;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    [ImportKey("Customer", "Product")]
    public class Delivery : SimpleObject
    {
        public Delivery(Session session) : base(session) { }
        public Delivery(Session session, DataRow row) : base(session, row) { }
        [AutoIncrement]
        public int Id { get; set; }
        [VisibleInExport(ColumnIndex = 1)]
        public string Customer { get; set; }
        [VisibleInExport(ColumnIndex = 2)]
        public string Product { get; set; }
        [VisibleInExport(Caption = "Net (t)", ColumnIndex = 3, DataFormat = "0.00")]
        public double Net { get; set; }
        [VisibleInExport(Caption = "Note", ColumnIndex = 4)]
        public string Remark { get; set; }
        public int? Axles { get; set; }
        public TimeSpan Wait { get; set; }
    }

    [Collection("Forms")]
    public class CSVExportTests
    {
        // A repository on a new SQLite database, holding two deliveries.
        static DataRepository Deliveries()
        {
            LocalSettings.FileName = Ui.SettingsFile;
            DataRepositoryTests.UseDatabase(Session.Providers.SQLite);
            DataRepository repository = new ProgramRepository(typeof(Delivery));
            foreach (var values in new[] { Tuple.Create("Sand", 10.0, "said \"no\""), Tuple.Create("Gravel", 20.0, (string)null) })
            {
                Delivery delivery = repository.CreateObject<Delivery>();
                delivery.Customer = "Mill";
                delivery.Product = values.Item1;
                delivery.Net = values.Item2;
                delivery.Remark = values.Item3;
                delivery.Save();
            }
            return repository;
        }

        [Theory]
        [InlineData(typeof(CSVExport), ".csv")]
        [InlineData(typeof(XlsExport), ".xls")]
        public void TableAndBusinessObjectsAreWrittenWithCaptionsAndFormatsToTheHardDisk(Type format, string extension)
        {
            DataTable table = new DataTable("Weights");
            table.Columns.Add("Name", typeof(string)).Caption = "Customer name";
            table.Columns.Add("Weight", typeof(double)).ExtendedProperties["DataFormat"] = "0.00";
            table.Columns.Add("Note", typeof(string));
            table.Rows.Add("Mill \"North\"", 3.5, DBNull.Value);
            string name = Guid.NewGuid().ToString("N");
            bool created = !Directory.Exists(@"\Hard Disk");
            Directory.CreateDirectory(@"\Hard Disk");
            try
            {
                using (BaseExport export = (BaseExport)Activator.CreateInstance(format))
                using (DataRepository repository = Deliveries())
                {
                    Assert.True(export.ExportData(table, name + "-table" + extension));
                    Assert.True(export.ExportData(repository.GetObjects<Delivery>(), name + "-list" + extension));
                }

                Assert.Equal("\"Customer name\",\"Weight\",\"Note\"\n\"Mill \"\"North\"\"\",3.50,\"\"\n",
                    File.ReadAllText(@"\Hard Disk\" + name + "-table.csv").Replace("\r", ""));
                Assert.Equal("\"Customer\",\"Product\",\"Net (t)\",\"Note\"\n\"Mill\",\"Sand\",10.00,\"said \"\"no\"\"\"\n\"Mill\",\"Gravel\",20.00,\n",
                    File.ReadAllText(@"\Hard Disk\" + name + "-list.csv").Replace("\r", ""));
            }
            finally
            {
                foreach (string file in Directory.GetFiles(@"\Hard Disk", name + "*"))
                    File.Delete(file);
                if (created)
                    Directory.Delete(@"\Hard Disk");
            }
        }

        [Fact]
        public void ImportUpdatesTheObjectAllKeysFindAndCreatesTheRest()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            File.WriteAllText(file, "Customer,Product,Net,Remark\r\n\"Mill\",\"Gravel\",25.5,\r\n\"Quarry\",,7,\"He said \"\"hi\"\", twice\"\r\n");
            using (DataRepository repository = Deliveries())
            {
                Assert.True(new CSVExport().ImportData<Delivery>(repository.session, file));

                Assert.Equal(new[] { "Mill/Sand/10/said \"no\"", "Mill/Gravel/25.5/", "Quarry//7/He said \"hi\", twice" },
                    repository.GetObjects<Delivery>().ConvertAll(d => d.Customer + "/" + d.Product + "/" + d.Net + "/" + d.Remark));

                // A nullable and a TimeSpan column, as the export writes them.
                File.WriteAllText(file, "Customer,Product,Axles,Wait\r\n\"Mill\",\"Sand\",5,\"00:01:30\"\r\n");
                Assert.True(new CSVExport().ImportData<Delivery>(repository.session, file));
                Assert.Equal(5, repository.GetObjects<Delivery>().Find(d => d.Product == "Sand").Axles);
            }
            File.Delete(file);
        }
    }
}
