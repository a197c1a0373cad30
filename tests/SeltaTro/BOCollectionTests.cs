using System;
using SeltaTro.Data;
using Xunit;

namespace Tests.SeltaTro
{
    public class BOCollectionTests
    {
        [Fact]
        public void ListsOneTypeFilteredByKeyColumnsAndSorted()
        {
            Session session = SessionTests.NewSession(Session.Providers.SQLCe);
            session.CreateUpdateSchema(new Version("1.0.0.0"), typeof(Ticket));
            foreach (var pair in new[] { Tuple.Create("Mill", 3), Tuple.Create("Quarry", 1), Tuple.Create("Mill", 1), Tuple.Create("Mill", 2) })
            {
                Ticket ticket = session.CreateObject<Ticket>();
                ticket.Customer = pair.Item1;
                ticket.Number = pair.Item2;
                ticket.Save();
            }

            BOCollection mill = new BOCollection(session, typeof(Ticket), "Number", "Customer", "Mill");

            Assert.Equal(new[] { "Mill:1", "Mill:2", "Mill:3" }, mill.Items.ConvertAll(t => ((Ticket)t).Customer + ":" + ((Ticket)t).Number));
        }
    }
}
