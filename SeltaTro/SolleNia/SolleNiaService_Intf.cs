using RemObjects.SDK.Types;

namespace SeltaTro.SolleNia
{
    /// <summary>
    /// Operations of the back-office server (library "SolleNiaLibrary"): its customers, haulers, products, drivers,
    /// inbound and outbound tickets, sequences and scale weights, and what it does with a ticket.
    /// </summary>
    public interface ISolleNiaService : RemObjects.SDK.IROService
    {
        string AddCustomer(CustomerStruct Customer);
        string AddHauler(HaulerStruct Hauler);
        InboundStruct AddInbound(string TruckNumber, CustomerStruct Customer, HaulerStruct Hauler, ProductStruct Product, double WeightIn, System.DateTime TimeIn, string Trailer, string PurchaseOrder);
        TicketStruct AddTicket(HaulerStruct Hauler, string Inbound, double Gross, double Tare, double Net, double Tons, CustomerStruct Customer, ProductStruct Product, string TruckNumber, double WeightIn, System.DateTime TimeIn, System.DateTime TimeOut, string Driver, string Trailer, string PurchaseOrder);
        int GetNextId(string SequenceName);
        System.Guid GenerateOid();
        void DeleteInbound(string Oid);
        CustomerStruct GetCustomerById(string Oid);
        CustomerStruct[] GetCustomers();
        HaulerStruct[] GetHaulers();
        ProductStruct[] GetProducts();
        double GetWeight(int Index);
        int GetWeightById(int ScaleId);
        InboundStruct[] GetInbound();
        TicketStruct[] GetTickets(System.DateTime FromDate, System.DateTime ToDate);
        DriverStruct[] GetDrivers();
        void PrintTicket(string Ticket);
        void SaveSignature(string Ticket, Binary Signature);
        void SendTicket(string Ticket);
        bool CaptureImages(string Ticket);
    }
}
