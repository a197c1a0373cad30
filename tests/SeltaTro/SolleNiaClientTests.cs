using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BackOffice;
using SeltaTro.SolleNia;
using Xunit;

namespace Tests.SeltaTro
{
    public class BackOfficeFixture : IDisposable
    {
        public const int Port = 18100;
        private readonly BackOfficeServer fServer = new BackOfficeServer(Port);

        public BackOfficeFixture()
        {
            SolleNiaService.Products.Add(new ProductStruct { Oid = "P1", Name = "Gravel", UnitPrice = 12.5m });
            SolleNiaService.Trucks.Add(new TruckStruct { Oid = "T1", TruckNumber = "TR-7", Tare = 11800, KeyedTare = true });
            SolleNiaService.Drivers.Add(new DriverStruct { Oid = "D1", Name = "Ann", Password = "1234" });
        }

        public void Dispose()
        {
            SolleNiaClient.Disconnect();
            fServer.Dispose();
        }
    }

    /// <summary>
    /// The back-office and camera clients against the stand-in servers on this machine.
    /// </summary>
    public class SolleNiaClientTests : IClassFixture<BackOfficeFixture>
    {
        public SolleNiaClientTests()
        {
            SolleNiaClient.Host = "127.0.0.1";
            SolleNiaClient.Port = BackOfficeFixture.Port;
        }

        private static TicketStruct AddTicket(DateTime aTimeOut)
        {
            var lCustomer = new CustomerStruct { Oid = "C9", CompanyName = "Quarry" };
            return SolleNiaClient.AddTicket(new HaulerStruct { CompanyName = "Haul" }, "IN-1", 30000, 12000, 18000, 9, lCustomer,
                SolleNiaClient.GetProducts()[0], "TR-7", 30000, aTimeOut.AddHours(-1), aTimeOut, "Ann", "TL-2", "PO-5");
        }

        [Fact]
        public void LooksUpCustomersHaulersProductsAndDrivers()
        {
            string lCustomer = SolleNiaClient.AddCustomer(new CustomerStruct { CompanyName = "Acme", City = "Tulsa" });
            SolleNiaClient.AddHauler(new HaulerStruct { CompanyName = "Fast Haul", PhoneNumber = "555" });

            Assert.Equal("Tulsa", SolleNiaClient.GetCustomers().Single(c => c.Oid == lCustomer).City);
            Assert.Equal("Acme", SolleNiaClient.GetCustomerById(new Guid(lCustomer)).CompanyName);
            Assert.Contains(SolleNiaClient.GetHaulers(), h => h.CompanyName == "Fast Haul" && h.PhoneNumber == "555");
            ProductStruct lProduct = SolleNiaClient.GetProducts().Single();
            Assert.Equal(new object[] { "Gravel", 12.5m }, new object[] { lProduct.Name, lProduct.UnitPrice });
            Assert.Equal("Ann", SolleNiaClient.GetDrivers().Single().Name);
        }

        [Fact]
        public void NextTicketNumberCountsUp()
        {
            int lFirst = SolleNiaClient.GetNextTicketNumber();

            Assert.Equal(lFirst + 1, SolleNiaClient.GetNextTicketNumber());
        }

        [Fact]
        public void SavesAnInboundTicketWithItsTruckAndReadsItBack()
        {
            var lTimeIn = new DateTime(2024, 5, 6, 7, 8, 9);
            InboundStruct lSaved = SolleNiaClient.AddInbound("TR-7", new CustomerStruct { CompanyName = "Acme" }, new HaulerStruct(),
                new ProductStruct { Name = "Sand" }, 31250.5, lTimeIn, "TL-1", "PO-1");

            InboundStruct lRead = SolleNiaClient.GetInbound().Single(i => i.Oid == lSaved.Oid);
            Assert.Equal(11800, lSaved.Truck.Tare);
            Assert.True(lRead.Truck.KeyedTare);
            Assert.Equal(new object[] { "Acme", "Sand", 31250.5, lTimeIn, "TL-1", "PO-1" },
                new object[] { lRead.Customer.CompanyName, lRead.Product.Name, lRead.WeightIn, lRead.TimeIn, lRead.Trailer, lRead.PurchaseOrder });
        }

        [Fact]
        public void SavesAnOutboundTicketAndListsItByTimeOut()
        {
            var lTimeOut = new DateTime(2023, 1, 2, 3, 4, 5);
            TicketStruct lSaved = AddTicket(lTimeOut);

            TicketStruct lRead = SolleNiaClient.GetTickets(lTimeOut.AddMinutes(-1), lTimeOut.AddMinutes(1)).Single();
            Assert.Equal(lSaved.Oid, lRead.Oid);
            Assert.True(lSaved.Number > 0);
            Assert.Equal(new object[] { 18000.0, "IN-1", "Ann", "Quarry", "Gravel", lTimeOut },
                new object[] { lRead.Net, lRead.Inbound, lRead.Driver.Name, lRead.Customer.CompanyName, lRead.Product.Name, lRead.TimeOut });
            Assert.Empty(SolleNiaClient.GetTickets(lTimeOut.AddMinutes(1), lTimeOut.AddMinutes(2)));
        }

        [Fact]
        public void PrintsSendsAndCapturesImagesOfATicket()
        {
            var lTicket = new Guid(AddTicket(DateTime.Now).Oid);

            SolleNiaClient.PrintTicket(lTicket);
            SolleNiaClient.SendTicket(lTicket);

            Assert.True(SolleNiaClient.CaptureImages(lTicket));
            Assert.Contains(lTicket.ToString(), SolleNiaService.Printed);
            Assert.Contains(lTicket.ToString(), SolleNiaService.Sent);
            Assert.Contains(lTicket.ToString(), SolleNiaService.Captured);
        }

        [Fact]
        public void ACallTheServerRefusesThrowsItsMessageAndTheNextCallConnectsAgain()
        {
            Exception lError = Assert.ThrowsAny<Exception>(() => SolleNiaClient.PrintTicket(Guid.Empty));

            Assert.Contains("not found", lError.Message);
            SolleNiaClient.Disconnect();
            Assert.NotEmpty(SolleNiaClient.GetProducts());
        }

        [Fact]
        public void SavesTheSignatureAsAnImage()
        {
            var lTicket = new Guid(AddTicket(DateTime.Now).Oid);

            using (var lSignature = new Bitmap(40, 20))
                SolleNiaClient.SaveSignature(lTicket, lSignature);

            using (var lReceived = new Bitmap(new MemoryStream(SolleNiaService.Signatures[lTicket.ToString()])))
                Assert.Equal(new Size(40, 20), lReceived.Size);
        }

        [Fact]
        public void CameraCapturesAnImageOnlyWhenHostAndPortAreSet()
        {
            CameraClient.Host = "127.0.0.1";
            CameraClient.Port = 0;
            Assert.False(CameraClient.SaveImage(2));

            CameraClient.Port = BackOfficeFixture.Port;
            Assert.True(CameraClient.SaveImage(2));
            Assert.Equal(new[] { 2 }, ImageCaptureService.Captures);
        }
    }
}
