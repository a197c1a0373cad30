using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using RemObjects.SDK;
using RemObjects.SDK.Types;
using SeltaTro;
using SeltaTro.Data;
using Xunit;

namespace Tests.SeltaTro
{
    public class Scale : BaseObject
    {
        public Scale(Session session) : base(session) { }
        public Scale(Session session, DataRow row) : base(session, row) { }
        public string Name { get; set; }
    }

    public class DataServerFixture : IDisposable
    {
        public const int Port = 18300;
        public readonly DataServer Server = new DataServer { Port = Port };

        public DataServerFixture()
        {
            Server.StartServer();
        }

        public void Dispose()
        {
            Server.StopServer();
        }
    }

    /// <summary>
    /// The device's database and files served by a DataServer on this machine, used from a Session with the Remote
    /// provider and from the file service's client.
    /// </summary>
    public class DataServerTests : IClassFixture<DataServerFixture>
    {
        private static Session Remote(Session device)
        {
            return new Session { Provider = Session.Providers.Remote, DataSource = "127.0.0.1", Port = DataServerFixture.Port, Catalog = device.Catalog };
        }

        [Theory]
        [InlineData(Session.Providers.SQLite)]
        [InlineData(Session.Providers.SQLCe)]
        public void RemoteSessionWorksOnTheDevicesDatabase(Session.Providers provider)
        {
            Session device = SessionTests.NewSession(provider);
            device.CreateUpdateSchema(new Version("1.0.0.0"), typeof(TruckV2), typeof(Ticket), typeof(Scale));
            Session remote = Remote(device);

            TruckV2 truck = remote.CreateObject<TruckV2>();
            truck.Plate = "AB-1";
            truck.Tare = 11.5;
            truck.Save();
            Ticket ticket = remote.CreateObject<Ticket>();
            ticket.Customer = "Mill";
            ticket.Save();
            Scale scale = remote.CreateObject<Scale>();
            scale.Save();
            TruckV2 found = remote.FindObject<TruckV2>("Oid", truck.Oid);
            found.Axles = 6;
            found.Save();
            remote.FindObject<Scale>("Oid", scale.Oid).OnDelete();

            Assert.Equal(1, ticket.Id);
            Assert.Equal(new object[] { "AB-1", 6, 11.5, true }, new object[] { found.Plate, found.Axles, found.Tare, found.Active });
            Assert.Equal(6, device.FindObject<TruckV2>("Plate", "AB-1").Axles);
            Assert.Empty(device.GetObjects<Scale>());
            DataTable tickets = remote.GetSchema().Tables["Ticket"];
            Assert.True(tickets.Columns["Id"].AutoIncrement);

            tickets.Rows.Add(null, "Quarry", 3);
            new RemoteProvider { Session = remote }.ApplyUpdates(tickets);
            Assert.Equal(new[] { "Mill", "Quarry" }, device.GetObjects<Ticket>().Select(t => t.Customer).OrderBy(c => c));
            Assert.Equal(new[] { "Mill", "Quarry" }, new BOCollection(remote, typeof(Ticket), "Customer").Items.ConvertAll(t => ((Ticket)t).Customer));
        }

        [Fact]
        public void ValuesKeepTheirMeaningInAnyCultureAndNullMatchesNothing()
        {
            Session device = SessionTests.NewSession(Session.Providers.SQLite);
            device.CreateUpdateSchema(new Version("1.0.0.0"), typeof(TruckV2));
            Session remote = Remote(device);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                TruckV2 truck = remote.CreateObject<TruckV2>();
                truck.Tare = 11.5;
                truck.Save();
                Assert.Equal(11.5, remote.FindObject<TruckV2>("Tare", 11.5).Tare);
                Assert.Empty(remote.GetObjects<TruckV2>("SELECT * FROM [Truck] WHERE [Plate]=@Param1", new object[] { null }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RemoteFilesAreListedPutGotRenamedAndDeleted()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string sub = Path.Combine(folder, "Logs");
            var files = new FileService_AsyncProxy(new BinMessage(), new IpHttpClientChannel { TargetUrl = string.Format("http://127.0.0.1:{0}/bin", DataServerFixture.Port) });

            files.EndCreateDirectory(files.BeginCreateDirectory(sub, null, null));
            files.EndPutFile(files.BeginPutFile(Path.Combine(folder, "a.txt"), new Binary(Encoding.ASCII.GetBytes("ticket")), null, null));
            files.EndRenameFile(files.BeginRenameFile(Path.Combine(folder, "a.txt"), Path.Combine(folder, "b.txt"), null, null));
            TFileInfo[] listed = files.EndGetDirectory(files.BeginGetDirectory(folder, null, null));
            Binary got = files.EndGetFile(files.BeginGetFile(Path.Combine(folder, "b.txt"), null, null));

            Assert.Equal(new[] { "Folder Logs 0", "File b.txt 6" }, listed.Select(f => f.FileTypeName + " " + Path.GetFileName(f.Filename) + " " + f.FileSize));
            Assert.Equal("ticket", Encoding.ASCII.GetString(got.ToArray()));
            files.EndDeleteFile(files.BeginDeleteFile(Path.Combine(folder, "b.txt"), null, null));
            files.EndDeleteDirectory(files.BeginDeleteDirectory(sub, null, null));
            Assert.False(files.EndFileExists(files.BeginFileExists(Path.Combine(folder, "b.txt"), null, null)));
            Assert.False(files.EndDirectoryExists(files.BeginDirectoryExists(sub, null, null)));
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }
    }
}
