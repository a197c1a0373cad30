using System;
using System.Data;
using System.IO;
using SeltaTro.Data;
using Xunit;

namespace Tests.SeltaTro
{
    public class Truck : DifferedDeleteObject
    {
        public Truck(Session session) : base(session) { }
        public Truck(Session session, DataRow row) : base(session, row) { }
        public string Plate { get; set; }
        public int Axles { get; set; }
    }

    // A later version of Truck, with one more column.
    [Persistent("Truck")]
    public class TruckV2 : Truck
    {
        public TruckV2(Session session) : base(session) { }
        public TruckV2(Session session, DataRow row) : base(session, row) { }
        public double Tare { get; set; }
    }

    [DefaultProperty("Customer")]
    public class Ticket : SimpleObject
    {
        public Ticket(Session session) : base(session) { }
        public Ticket(Session session, DataRow row) : base(session, row) { }
        [AutoIncrement]
        public int Id { get; set; }
        [Size(10)]
        public string Customer { get; set; }
        public int Number { get; set; }
        [NonPersistent]
        public string Note { get; set; }
    }

    public class SessionTests
    {
        internal static Session NewSession(Session.Providers provider)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return new Session { Provider = provider, Catalog = Path.Combine(folder, provider == Session.Providers.SQLite ? "Data.db" : "Data.sdf") };
        }

        [Fact]
        public void MappingHonoursSizeAutoIncrementNonPersistentAndDefaultProperty()
        {
            Session session = NewSession(Session.Providers.SQLCe);
            session.CreateUpdateSchema(new Version("1.0.0.0"), typeof(Ticket));
            DataTable table = session.GetSchema().Tables["Ticket"];
            Assert.Equal(10, table.Columns["Customer"].MaxLength);
            Assert.False(table.Columns.Contains("Note"));
            Assert.True(table.Columns["Id"].AutoIncrement);

            Ticket first = session.CreateObject<Ticket>(), second = session.CreateObject<Ticket>();
            first.Customer = "Mill";
            first.Save();
            second.Save();
            first.Number = 7;
            first.Save();
            Assert.Equal(new[] { 1, 2 }, new[] { first.Id, second.Id });
            Assert.Equal(2, session.GetObjects<Ticket>().Count);
            Assert.Equal(7, session.FindObject<Ticket>("Id", 1).Number);
            Assert.Equal("Mill", first.ToString());
        }

        [Fact]
        public void FindObjectGivesNullForNoMatchAndFailsForSeveral()
        {
            Session session = NewSession(Session.Providers.SQLite);
            session.CreateUpdateSchema(new Version("1.0.0.0"), typeof(Ticket));
            session.CreateObject<Ticket>().Save();
            session.CreateObject<Ticket>().Save();
            Assert.Null(session.FindObject<Ticket>("Id", 3));
            Assert.Throws<DBException>(() => session.FindObject<Ticket>("Number", 0));
        }

        [Fact]
        public void ChangedSettingsTakeEffectOnTheNextCall()
        {
            Session session = NewSession(Session.Providers.SQLCe);
            session.KeepOpen = true;
            session.CreateUpdateSchema(new Version("1.0.0.0"), typeof(Ticket));
            session.CreateObject<Ticket>().Save();
            session.Catalog = Path.ChangeExtension(session.Catalog, ".other.sdf");
            session.CreateUpdateSchema(new Version("1.0.0.0"), typeof(Ticket));
            Assert.Empty(session.GetObjects<Ticket>());
        }
    }
}
