// Stand-in for the back-office server's SolleNiaService, which the repo does not hold. It keeps its records in
// memory for the life of the process and answers from what was stored: the calls' own records, plus the products,
// trucks, drivers and scale weights a test puts in as the back office's data.
using System;
using System.Collections.Generic;
using RemObjects.SDK.Server;
using RemObjects.SDK.Server.ClassFactories;
using RemObjects.SDK.Types;
using SeltaTro.SolleNia;

namespace BackOffice
{
    [StandardClassFactory]
    [Service(Name = "SolleNiaService", InvokerClass = typeof(SolleNiaService_Invoker), ActivatorClass = typeof(SolleNiaService_Activator))]
    public class SolleNiaService : Service, ISolleNiaService
    {
        public static readonly List<CustomerStruct> Customers = new List<CustomerStruct>();
        public static readonly List<HaulerStruct> Haulers = new List<HaulerStruct>();
        public static readonly List<ProductStruct> Products = new List<ProductStruct>();
        public static readonly List<TruckStruct> Trucks = new List<TruckStruct>();
        public static readonly List<DriverStruct> Drivers = new List<DriverStruct>();
        public static readonly List<InboundStruct> InboundTickets = new List<InboundStruct>();
        public static readonly List<TicketStruct> Tickets = new List<TicketStruct>();
        public static readonly Dictionary<string, int> Sequences = new Dictionary<string, int>();
        public static readonly Dictionary<int, double> Weights = new Dictionary<int, double>();
        /// <summary>
        /// The signature of each ticket, as the bytes received.
        /// </summary>
        public static readonly Dictionary<string, byte[]> Signatures = new Dictionary<string, byte[]>();
        /// <summary>
        /// The tickets printed, sent, and those whose images were captured, in the order asked.
        /// </summary>
        public static readonly List<string> Printed = new List<string>();
        public static readonly List<string> Sent = new List<string>();
        public static readonly List<string> Captured = new List<string>();

        public string AddCustomer(CustomerStruct Customer)
        {
            Customer.Oid = GenerateOid().ToString();
            Customers.Add(Customer);
            return Customer.Oid;
        }

        public string AddHauler(HaulerStruct Hauler)
        {
            Hauler.Oid = GenerateOid().ToString();
            Haulers.Add(Hauler);
            return Hauler.Oid;
        }

        public InboundStruct AddInbound(string TruckNumber, CustomerStruct Customer, HaulerStruct Hauler, ProductStruct Product, double WeightIn, DateTime TimeIn, string Trailer, string PurchaseOrder)
        {
            InboundStruct lInbound = new InboundStruct();
            Fill(lInbound, TruckNumber, Customer, Hauler, Product, WeightIn, TimeIn, Trailer, PurchaseOrder);
            InboundTickets.Add(lInbound);
            return lInbound;
        }

        public TicketStruct AddTicket(HaulerStruct Hauler, string Inbound, double Gross, double Tare, double Net, double Tons, CustomerStruct Customer, ProductStruct Product, string TruckNumber, double WeightIn, DateTime TimeIn, DateTime TimeOut, string Driver, string Trailer, string PurchaseOrder)
        {
            TicketStruct lTicket = new TicketStruct();
            Fill(lTicket, TruckNumber, Customer, Hauler, Product, WeightIn, TimeIn, Trailer, PurchaseOrder);
            lTicket.Inbound = Inbound;
            lTicket.Gross = Gross;
            lTicket.Tare = Tare;
            lTicket.Net = Net;
            lTicket.Tons = Tons;
            lTicket.TimeOut = TimeOut;
            lTicket.Driver = Drivers.Find(d => d.Name == Driver);
            lTicket.Number = GetNextId("Aggregate.Module.Ticket");
            Tickets.Add(lTicket);
            return lTicket;
        }

        private void Fill(InboundStruct aInbound, string aTruckNumber, CustomerStruct aCustomer, HaulerStruct aHauler, ProductStruct aProduct, double aWeightIn, DateTime aTimeIn, string aTrailer, string aPurchaseOrder)
        {
            aInbound.Oid = GenerateOid().ToString();
            aInbound.TruckNo = aTruckNumber;
            aInbound.Truck = Trucks.Find(t => t.TruckNumber == aTruckNumber);
            aInbound.Customer = aCustomer;
            aInbound.Hauler = aHauler;
            aInbound.Product = aProduct;
            aInbound.WeightIn = aWeightIn;
            aInbound.TimeIn = aTimeIn;
            aInbound.Trailer = aTrailer;
            aInbound.PurchaseOrder = aPurchaseOrder;
        }

        public int GetNextId(string SequenceName)
        {
            int lId;
            Sequences.TryGetValue(SequenceName, out lId);
            return Sequences[SequenceName] = lId + 1;
        }

        public Guid GenerateOid()
        {
            return Guid.NewGuid();
        }

        public void DeleteInbound(string Oid)
        {
            InboundTickets.RemoveAll(i => i.Oid == Oid);
        }

        public CustomerStruct GetCustomerById(string Oid)
        {
            return Customers.Find(c => c.Oid == Oid);
        }

        public CustomerStruct[] GetCustomers()
        {
            return Customers.ToArray();
        }

        public HaulerStruct[] GetHaulers()
        {
            return Haulers.ToArray();
        }

        public ProductStruct[] GetProducts()
        {
            return Products.ToArray();
        }

        public double GetWeight(int Index)
        {
            double lWeight;
            Weights.TryGetValue(Index, out lWeight);
            return lWeight;
        }

        public int GetWeightById(int ScaleId)
        {
            return (int)GetWeight(ScaleId);
        }

        public InboundStruct[] GetInbound()
        {
            return InboundTickets.ToArray();
        }

        public TicketStruct[] GetTickets(DateTime FromDate, DateTime ToDate)
        {
            return Tickets.FindAll(t => t.TimeOut >= FromDate && t.TimeOut <= ToDate).ToArray();
        }

        public DriverStruct[] GetDrivers()
        {
            return Drivers.ToArray();
        }

        public void PrintTicket(string Ticket)
        {
            Printed.Add(FindTicket(Ticket).Oid);
        }

        public void SaveSignature(string Ticket, Binary Signature)
        {
            Signatures[FindTicket(Ticket).Oid] = Signature.ToArray();
        }

        public void SendTicket(string Ticket)
        {
            Sent.Add(FindTicket(Ticket).Oid);
        }

        public bool CaptureImages(string Ticket)
        {
            Captured.Add(FindTicket(Ticket).Oid);
            return true;
        }

        private TicketStruct FindTicket(string aOid)
        {
            TicketStruct lTicket = Tickets.Find(t => t.Oid == aOid);
            if (lTicket == null) throw new Exception("Ticket " + aOid + " not found.");
            return lTicket;
        }
    }
}
