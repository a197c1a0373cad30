using System;
using RemObjects.SDK.Types;

namespace SeltaTro.SolleNia
{
    /// <summary>
    /// Asynchronous form of ISolleNiaService. Every Begin method has a matching End method, which must be called with
    /// the returned IAsyncResult to finish the call and collect any result.
    /// </summary>
    public interface ISolleNiaService_Async : RemObjects.SDK.IROService_Async
    {
        System.IAsyncResult BeginAddCustomer(CustomerStruct Customer, System.AsyncCallback __Callback, object __UserData);
        string EndAddCustomer(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginAddHauler(HaulerStruct Hauler, System.AsyncCallback __Callback, object __UserData);
        string EndAddHauler(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginAddInbound(string TruckNumber, CustomerStruct Customer, HaulerStruct Hauler, ProductStruct Product, double WeightIn, System.DateTime TimeIn, string Trailer, string PurchaseOrder, System.AsyncCallback __Callback, object __UserData);
        InboundStruct EndAddInbound(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginAddTicket(HaulerStruct Hauler, string Inbound, double Gross, double Tare, double Net, double Tons, CustomerStruct Customer, ProductStruct Product, string TruckNumber, double WeightIn, System.DateTime TimeIn, System.DateTime TimeOut, string Driver, string Trailer, string PurchaseOrder, System.AsyncCallback __Callback, object __UserData);
        TicketStruct EndAddTicket(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetNextId(string SequenceName, System.AsyncCallback __Callback, object __UserData);
        int EndGetNextId(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGenerateOid(System.AsyncCallback __Callback, object __UserData);
        System.Guid EndGenerateOid(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginDeleteInbound(string Oid, System.AsyncCallback __Callback, object __UserData);
        void EndDeleteInbound(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetCustomerById(string Oid, System.AsyncCallback __Callback, object __UserData);
        CustomerStruct EndGetCustomerById(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetCustomers(System.AsyncCallback __Callback, object __UserData);
        CustomerStruct[] EndGetCustomers(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetHaulers(System.AsyncCallback __Callback, object __UserData);
        HaulerStruct[] EndGetHaulers(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetProducts(System.AsyncCallback __Callback, object __UserData);
        ProductStruct[] EndGetProducts(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetWeight(int Index, System.AsyncCallback __Callback, object __UserData);
        double EndGetWeight(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetWeightById(int ScaleId, System.AsyncCallback __Callback, object __UserData);
        int EndGetWeightById(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetInbound(System.AsyncCallback __Callback, object __UserData);
        InboundStruct[] EndGetInbound(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetTickets(System.DateTime FromDate, System.DateTime ToDate, System.AsyncCallback __Callback, object __UserData);
        TicketStruct[] EndGetTickets(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginGetDrivers(System.AsyncCallback __Callback, object __UserData);
        DriverStruct[] EndGetDrivers(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginPrintTicket(string Ticket, System.AsyncCallback __Callback, object __UserData);
        void EndPrintTicket(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginSaveSignature(string Ticket, RemObjects.SDK.Types.Binary Signature, System.AsyncCallback __Callback, object __UserData);
        void EndSaveSignature(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginSendTicket(string Ticket, System.AsyncCallback __Callback, object __UserData);
        void EndSendTicket(System.IAsyncResult __AsyncResult);

        System.IAsyncResult BeginCaptureImages(string Ticket, System.AsyncCallback __Callback, object __UserData);
        bool EndCaptureImages(System.IAsyncResult __AsyncResult);
    }
}
