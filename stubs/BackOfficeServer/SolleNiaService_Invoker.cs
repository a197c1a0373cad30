// Stand-in for the back-office server's generated server side of SolleNiaService (library "SolleNiaLibrary"), which
// the repo does not hold: each Invoke_<Method> reads the parameters the client proxy writes, calls the service and
// writes the result under "Result"; a method with no result sends no response.
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;
using SeltaTro.SolleNia;

namespace BackOffice
{
    [InvokerAttribute]
    public class SolleNiaService_Invoker : Invoker
    {
        public static void Invoke_AddCustomer(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            using (var __dispose = new ObjectDisposer(1))
            {
                var __value_Customer = (CustomerStruct)__Message.Read("Customer", typeof(CustomerStruct), StreamingFormat.Default);
                __dispose.Add(__value_Customer);
                var __result = ((ISolleNiaService)__Instance).AddCustomer(__value_Customer);
                __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "AddCustomerResponse");
                __Message.WriteAnsiString("Result", __result);
                __Message.FinalizeMessage();
                __oResponseOptions = ResponseOptions.roDefault;
            }
        }

        public static void Invoke_AddHauler(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            using (var __dispose = new ObjectDisposer(1))
            {
                var __value_Hauler = (HaulerStruct)__Message.Read("Hauler", typeof(HaulerStruct), StreamingFormat.Default);
                __dispose.Add(__value_Hauler);
                var __result = ((ISolleNiaService)__Instance).AddHauler(__value_Hauler);
                __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "AddHaulerResponse");
                __Message.WriteAnsiString("Result", __result);
                __Message.FinalizeMessage();
                __oResponseOptions = ResponseOptions.roDefault;
            }
        }

        public static void Invoke_AddInbound(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            using (var __dispose = new ObjectDisposer(3))
            {
                string __value_TruckNumber = __Message.ReadAnsiString("TruckNumber");
                var __value_Customer = (CustomerStruct)__Message.Read("Customer", typeof(CustomerStruct), StreamingFormat.Default);
                var __value_Hauler = (HaulerStruct)__Message.Read("Hauler", typeof(HaulerStruct), StreamingFormat.Default);
                var __value_Product = (ProductStruct)__Message.Read("Product", typeof(ProductStruct), StreamingFormat.Default);
                double __value_WeightIn = __Message.ReadDouble("WeightIn");
                System.DateTime __value_TimeIn = __Message.ReadDateTime("TimeIn");
                string __value_Trailer = __Message.ReadAnsiString("Trailer");
                string __value_PurchaseOrder = __Message.ReadAnsiString("PurchaseOrder");
                __dispose.Add(__value_Customer);
                __dispose.Add(__value_Hauler);
                __dispose.Add(__value_Product);
                var __result = ((ISolleNiaService)__Instance).AddInbound(__value_TruckNumber, __value_Customer, __value_Hauler, __value_Product, __value_WeightIn, __value_TimeIn, __value_Trailer, __value_PurchaseOrder);
                __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "AddInboundResponse");
                __Message.Write("Result", __result, typeof(InboundStruct), StreamingFormat.Default);
                __Message.FinalizeMessage();
                __oResponseOptions = ResponseOptions.roDefault;
            }
        }

        public static void Invoke_AddTicket(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            using (var __dispose = new ObjectDisposer(3))
            {
                var __value_Hauler = (HaulerStruct)__Message.Read("Hauler", typeof(HaulerStruct), StreamingFormat.Default);
                string __value_Inbound = __Message.ReadAnsiString("Inbound");
                double __value_Gross = __Message.ReadDouble("Gross");
                double __value_Tare = __Message.ReadDouble("Tare");
                double __value_Net = __Message.ReadDouble("Net");
                double __value_Tons = __Message.ReadDouble("Tons");
                var __value_Customer = (CustomerStruct)__Message.Read("Customer", typeof(CustomerStruct), StreamingFormat.Default);
                var __value_Product = (ProductStruct)__Message.Read("Product", typeof(ProductStruct), StreamingFormat.Default);
                string __value_TruckNumber = __Message.ReadAnsiString("TruckNumber");
                double __value_WeightIn = __Message.ReadDouble("WeightIn");
                System.DateTime __value_TimeIn = __Message.ReadDateTime("TimeIn");
                System.DateTime __value_TimeOut = __Message.ReadDateTime("TimeOut");
                string __value_Driver = __Message.ReadAnsiString("Driver");
                string __value_Trailer = __Message.ReadAnsiString("Trailer");
                string __value_PurchaseOrder = __Message.ReadAnsiString("PurchaseOrder");
                __dispose.Add(__value_Hauler);
                __dispose.Add(__value_Customer);
                __dispose.Add(__value_Product);
                var __result = ((ISolleNiaService)__Instance).AddTicket(__value_Hauler, __value_Inbound, __value_Gross, __value_Tare, __value_Net, __value_Tons, __value_Customer, __value_Product, __value_TruckNumber, __value_WeightIn, __value_TimeIn, __value_TimeOut, __value_Driver, __value_Trailer, __value_PurchaseOrder);
                __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "AddTicketResponse");
                __Message.Write("Result", __result, typeof(TicketStruct), StreamingFormat.Default);
                __Message.FinalizeMessage();
                __oResponseOptions = ResponseOptions.roDefault;
            }
        }

        public static void Invoke_GetNextId(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_SequenceName = __Message.ReadAnsiString("SequenceName");
            var __result = ((ISolleNiaService)__Instance).GetNextId(__value_SequenceName);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetNextIdResponse");
            __Message.WriteInt32("Result", __result);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GenerateOid(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            var __result = ((ISolleNiaService)__Instance).GenerateOid();
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GenerateOidResponse");
            __Message.Write("Result", __result, typeof(System.Guid), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_DeleteInbound(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_Oid = __Message.ReadAnsiString("Oid");
            ((ISolleNiaService)__Instance).DeleteInbound(__value_Oid);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "DeleteInboundResponse");
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roNoResponse;
        }

        public static void Invoke_GetCustomerById(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_Oid = __Message.ReadAnsiString("Oid");
            var __result = ((ISolleNiaService)__Instance).GetCustomerById(__value_Oid);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetCustomerByIdResponse");
            __Message.Write("Result", __result, typeof(CustomerStruct), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GetCustomers(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            var __result = ((ISolleNiaService)__Instance).GetCustomers();
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetCustomersResponse");
            __Message.Write("Result", __result, typeof(CustomerStruct[]), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GetHaulers(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            var __result = ((ISolleNiaService)__Instance).GetHaulers();
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetHaulersResponse");
            __Message.Write("Result", __result, typeof(HaulerStruct[]), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GetProducts(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            var __result = ((ISolleNiaService)__Instance).GetProducts();
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetProductsResponse");
            __Message.Write("Result", __result, typeof(ProductStruct[]), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GetWeight(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            int __value_Index = __Message.ReadInt32("Index");
            var __result = ((ISolleNiaService)__Instance).GetWeight(__value_Index);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetWeightResponse");
            __Message.WriteDouble("Result", __result);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GetWeightById(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            int __value_ScaleId = __Message.ReadInt32("ScaleId");
            var __result = ((ISolleNiaService)__Instance).GetWeightById(__value_ScaleId);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetWeightByIdResponse");
            __Message.WriteInt32("Result", __result);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GetInbound(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            var __result = ((ISolleNiaService)__Instance).GetInbound();
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetInboundResponse");
            __Message.Write("Result", __result, typeof(InboundStruct[]), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GetTickets(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            System.DateTime __value_FromDate = __Message.ReadDateTime("FromDate");
            System.DateTime __value_ToDate = __Message.ReadDateTime("ToDate");
            var __result = ((ISolleNiaService)__Instance).GetTickets(__value_FromDate, __value_ToDate);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetTicketsResponse");
            __Message.Write("Result", __result, typeof(TicketStruct[]), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_GetDrivers(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            var __result = ((ISolleNiaService)__Instance).GetDrivers();
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "GetDriversResponse");
            __Message.Write("Result", __result, typeof(DriverStruct[]), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }

        public static void Invoke_PrintTicket(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_Ticket = __Message.ReadAnsiString("Ticket");
            ((ISolleNiaService)__Instance).PrintTicket(__value_Ticket);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "PrintTicketResponse");
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roNoResponse;
        }

        public static void Invoke_SaveSignature(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            using (var __dispose = new ObjectDisposer(1))
            {
                string __value_Ticket = __Message.ReadAnsiString("Ticket");
                var __value_Signature = (Binary)__Message.Read("Signature", typeof(Binary), StreamingFormat.Default);
                __dispose.Add(__value_Signature);
                ((ISolleNiaService)__Instance).SaveSignature(__value_Ticket, __value_Signature);
                __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "SaveSignatureResponse");
                __Message.FinalizeMessage();
                __oResponseOptions = ResponseOptions.roNoResponse;
            }
        }

        public static void Invoke_SendTicket(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_Ticket = __Message.ReadAnsiString("Ticket");
            ((ISolleNiaService)__Instance).SendTicket(__value_Ticket);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "SendTicketResponse");
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roNoResponse;
        }

        public static void Invoke_CaptureImages(IROService __Instance, IMessage __Message, IServerChannelInfo __ServerChannelInfo, out ResponseOptions __oResponseOptions)
        {
            string __value_Ticket = __Message.ReadAnsiString("Ticket");
            var __result = ((ISolleNiaService)__Instance).CaptureImages(__value_Ticket);
            __Message.InitializeResponseMessage(__ServerChannelInfo, "SolleNiaLibrary", "SolleNiaService", "CaptureImagesResponse");
            __Message.WriteBoolean("Result", __result);
            __Message.FinalizeMessage();
            __oResponseOptions = ResponseOptions.roDefault;
        }
    }

    [ActivatorAttribute]
    public class SolleNiaService_Activator : ServiceActivator
    {
        public override IROService CreateInstance()
        {
            return new SolleNiaService();
        }
    }
}
