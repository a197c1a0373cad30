/*
 * Defines two serializable record types and a client proxy that sends named calls to a remote
 * "SolleNiaLibrary" service over a RemObjects SDK message and channel. TicketStruct extends
 * InboundStruct with weighing and exit fields, and DriverStruct holds three strings. Each record
 * writes and reads its fields through a Serializer in one of two mirrored orders, and a matching
 * activator creates the empty instance that deserialization then fills. The proxy methods share
 * one sequence: take the message, initialize the request with library, interface and method names,
 * write arguments by name, finalize, dispatch, read any "Result", then clear. CoSolleNiaService
 * returns the proxy typed as ISolleNiaService.
 */
using System;
using RemObjects.SDK;
using RemObjects.SDK.Types;

namespace SeltaTro.SolleNia {
    #region Structures
    /// <summary>
    /// Ticket record that adds gross, tare, net, tons, exit time, an inbound reference and a number
    /// to the inherited InboundStruct fields. The Remotable attribute ties it to
    /// TicketStruct_Activator, which creates the instance before ReadComplex fills it. No property
    /// computes Net or Tons from the other weights, so all seven values are stored exactly as set,
    /// whether assigned locally or read from a message.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true)]
    [Remotable(ActivatorClass=typeof(TicketStruct_Activator))]
    public class TicketStruct : InboundStruct {
        /// <summary>
        /// Backing fields for the properties below. They are assigned only inside the setters,
        /// which are the only place in this class that raise change notifications, so writing a
        /// field directly would skip the notification.
        /// </summary>
        private double __Gross;
        private double __Tare;
        private double __Net;
        private double __Tons;
        private System.DateTime __TimeOut;
        private string __Inbound;
        private int __Number;
        /// <summary>
        /// Each setter stores the value first and then calls TriggerPropertyChanged with the
        /// property name, so a listener that reads the property sees the new value. There is no
        /// equality check: assigning the same value again still raises the notification, and
        /// deserialization also goes through these setters, raising one notification per field.
        /// </summary>
        public virtual double Gross {
            get {
                return __Gross;
            }
            set {
                __Gross = value;
                TriggerPropertyChanged("Gross");
            }
        }
        public virtual double Tare {
            get {
                return __Tare;
            }
            set {
                __Tare = value;
                TriggerPropertyChanged("Tare");
            }
        }
        public virtual double Net {
            get {
                return __Net;
            }
            set {
                __Net = value;
                TriggerPropertyChanged("Net");
            }
        }
        public virtual double Tons {
            get {
                return __Tons;
            }
            set {
                __Tons = value;
                TriggerPropertyChanged("Tons");
            }
        }
        public virtual System.DateTime TimeOut {
            get {
                return __TimeOut;
            }
            set {
                __TimeOut = value;
                TriggerPropertyChanged("TimeOut");
            }
        }
        /// <summary>
        /// StreamAs marks the string for ANSI streaming, the same format that ReadComplex and
        /// WriteComplex use explicitly through ReadAnsiString and WriteAnsiString.
        /// </summary>
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Inbound {
            get {
                return __Inbound;
            }
            set {
                __Inbound = value;
                TriggerPropertyChanged("Inbound");
            }
        }
        public virtual int Number {
            get {
                return __Number;
            }
            set {
                __Number = value;
                TriggerPropertyChanged("Number");
            }
        }
        /// <summary>
        /// Reads the fields in one of two layouts, chosen by the serializer's RecordStrictOrder
        /// flag. This method must mirror WriteComplex exactly, in field names and in order, or
        /// values land in the wrong properties or the read fails.
        /// </summary>
        public override void ReadComplex(Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                // Strict order puts the inherited InboundStruct fields first through
                // base.ReadComplex, then this class's seven fields in declaration order: Gross,
                // Tare, Net, Tons, TimeOut, Inbound, Number.
                base.ReadComplex(aSerializer);
                Gross = aSerializer.ReadDouble("Gross");
                Tare = aSerializer.ReadDouble("Tare");
                Net = aSerializer.ReadDouble("Net");
                Tons = aSerializer.ReadDouble("Tons");
                TimeOut = aSerializer.ReadDateTime("TimeOut");
                Inbound = aSerializer.ReadAnsiString("Inbound");
                Number = aSerializer.ReadInt32("Number");
            }
            else {
                // Non-strict order reads every field, inherited ones included, in alphabetical
                // order by name, and does not call the base method. A field added to InboundStruct
                // must therefore also be added here and in WriteComplex. Nested records are read
                // with their declared type, and the cast expects the serializer to return that
                // type.
                Customer = ((CustomerStruct)(aSerializer.Read("Customer", typeof(CustomerStruct), StreamingFormat.Default)));
                Driver = ((DriverStruct)(aSerializer.Read("Driver", typeof(DriverStruct), StreamingFormat.Default)));
                Gross = aSerializer.ReadDouble("Gross");
                Hauler = ((HaulerStruct)(aSerializer.Read("Hauler", typeof(HaulerStruct), StreamingFormat.Default)));
                Inbound = aSerializer.ReadAnsiString("Inbound");
                Net = aSerializer.ReadDouble("Net");
                Number = aSerializer.ReadInt32("Number");
                Oid = aSerializer.ReadAnsiString("Oid");
                Product = ((ProductStruct)(aSerializer.Read("Product", typeof(ProductStruct), StreamingFormat.Default)));
                PurchaseOrder = aSerializer.ReadAnsiString("PurchaseOrder");
                Tare = aSerializer.ReadDouble("Tare");
                TimeIn = aSerializer.ReadDateTime("TimeIn");
                TimeOut = aSerializer.ReadDateTime("TimeOut");
                Tons = aSerializer.ReadDouble("Tons");
                Trailer = aSerializer.ReadAnsiString("Trailer");
                Truck = ((TruckStruct)(aSerializer.Read("Truck", typeof(TruckStruct), StreamingFormat.Default)));
                TruckNo = aSerializer.ReadAnsiString("TruckNo");
                WeightIn = aSerializer.ReadDouble("WeightIn");
            }
        }
        /// <summary>
        /// Writes the same two layouts that ReadComplex reads. With RecordStrictOrder false, a
        /// ticket goes out as Customer, Driver, Gross, Hauler, Inbound, Net, Number, Oid and so on,
        /// which is the order the non-strict branch of ReadComplex expects back.
        /// </summary>
        public override void WriteComplex(Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                // The base fields are written first, so the inherited values precede the ticket
                // values in the stream, as the strict branch of ReadComplex requires.
                base.WriteComplex(aSerializer);
                aSerializer.WriteDouble("Gross", Gross);
                aSerializer.WriteDouble("Tare", Tare);
                aSerializer.WriteDouble("Net", Net);
                aSerializer.WriteDouble("Tons", Tons);
                aSerializer.WriteDateTime("TimeOut", TimeOut);
                aSerializer.WriteAnsiString("Inbound", Inbound);
                aSerializer.WriteInt32("Number", Number);
            }
            else {
                // The inherited values are taken through the inherited properties, so this branch
                // writes the whole record without base.WriteComplex.
                aSerializer.Write("Customer", Customer, typeof(CustomerStruct), StreamingFormat.Default);
                aSerializer.Write("Driver", Driver, typeof(DriverStruct), StreamingFormat.Default);
                aSerializer.WriteDouble("Gross", Gross);
                aSerializer.Write("Hauler", Hauler, typeof(HaulerStruct), StreamingFormat.Default);
                aSerializer.WriteAnsiString("Inbound", Inbound);
                aSerializer.WriteDouble("Net", Net);
                aSerializer.WriteInt32("Number", Number);
                aSerializer.WriteAnsiString("Oid", Oid);
                aSerializer.Write("Product", Product, typeof(ProductStruct), StreamingFormat.Default);
                aSerializer.WriteAnsiString("PurchaseOrder", PurchaseOrder);
                aSerializer.WriteDouble("Tare", Tare);
                aSerializer.WriteDateTime("TimeIn", TimeIn);
                aSerializer.WriteDateTime("TimeOut", TimeOut);
                aSerializer.WriteDouble("Tons", Tons);
                aSerializer.WriteAnsiString("Trailer", Trailer);
                aSerializer.Write("Truck", Truck, typeof(TruckStruct), StreamingFormat.Default);
                aSerializer.WriteAnsiString("TruckNo", TruckNo);
                aSerializer.WriteDouble("WeightIn", WeightIn);
            }
        }
    }
    
    /// <summary>
    /// Creates the empty TicketStruct that deserialization fills through ReadComplex. It derives
    /// from InboundStruct_Activator but overrides CreateInstance, so the object it produces is the
    /// ticket subclass and not a plain InboundStruct.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    [Activator()]
    public class TicketStruct_Activator : InboundStruct_Activator {
        public TicketStruct_Activator() {
        }
        /// <summary>
        /// The new instance starts with this class's own fields at their defaults: zero weights and
        /// number, DateTime.MinValue for TimeOut, and a null Inbound.
        /// </summary>
        public override object CreateInstance() {
            return new TicketStruct();
        }
    }
    
    /// <summary>
    /// Driver record of three strings, each streamed as ANSI. Like TicketStruct, it streams in
    /// declaration order when RecordStrictOrder is set and in alphabetical order (Name, Oid,
    /// Password) otherwise.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true)]
    [Remotable(ActivatorClass=typeof(DriverStruct_Activator))]
    public class DriverStruct : ComplexType {
        private string __Oid;
        private string __Name;
        private string __Password;
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Oid {
            get {
                return __Oid;
            }
            set {
                __Oid = value;
                TriggerPropertyChanged("Oid");
            }
        }
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Name {
            get {
                return __Name;
            }
            set {
                __Name = value;
                TriggerPropertyChanged("Name");
            }
        }
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Password {
            get {
                return __Password;
            }
            set {
                __Password = value;
                TriggerPropertyChanged("Password");
            }
        }
        /// <summary>
        /// The two branches differ only in whether Oid or Name comes first. Each must stay in step
        /// with the matching branch of WriteComplex.
        /// </summary>
        public override void ReadComplex(Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                Oid = aSerializer.ReadAnsiString("Oid");
                Name = aSerializer.ReadAnsiString("Name");
                Password = aSerializer.ReadAnsiString("Password");
            }
            else {
                Name = aSerializer.ReadAnsiString("Name");
                Oid = aSerializer.ReadAnsiString("Oid");
                Password = aSerializer.ReadAnsiString("Password");
            }
        }
        /// <summary>
        /// Mirror of ReadComplex: strict order writes Oid, Name, Password, and non-strict order
        /// writes Name, Oid, Password.
        /// </summary>
        public override void WriteComplex(Serializer aSerializer) {
            if (aSerializer.RecordStrictOrder) {
                aSerializer.WriteAnsiString("Oid", Oid);
                aSerializer.WriteAnsiString("Name", Name);
                aSerializer.WriteAnsiString("Password", Password);
            }
            else {
                aSerializer.WriteAnsiString("Name", Name);
                aSerializer.WriteAnsiString("Oid", Oid);
                aSerializer.WriteAnsiString("Password", Password);
            }
        }
    }
    
    /// <summary>
    /// Lets deserialization create a DriverStruct before its fields are read. It is the class named
    /// in DriverStruct's Remotable attribute.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
    [Activator()]
    public class DriverStruct_Activator : TypeActivator {
        public DriverStruct_Activator() {
        }
        public override object CreateInstance() {
            return new DriverStruct();
        }
    }
    #endregion
    
    #region Service Proxy
    
    /// <summary>
    /// Client proxy for ISolleNiaService. Each method turns one call into a single request and
    /// reply on the message and channel held by the base Proxy. From the caller's side, each call
    /// returns only after Dispatch has finished and the result has been read back from the same
    /// message object.
    /// </summary>
    public class SolleNiaService_Proxy : Proxy, ISolleNiaService, IROService {
        
        /// <summary>
        /// Builds the proxy from a message format and a transport channel given separately;
        /// requests then go to the default interface name.
        /// </summary>
        public SolleNiaService_Proxy(IMessage aMessage, IClientChannel aClientChannel) : 
                base(aMessage, aClientChannel) {
        }
        /// <summary>
        /// A non-null override name replaces the "SolleNiaService" name returned by
        /// __GetInterfaceName, for servers that publish the same methods under another interface
        /// name.
        /// </summary>
        public SolleNiaService_Proxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName) : 
                base(aMessage, aClientChannel, aOverrideInterfaceName) {
        }
        /// <summary>
        /// Builds the proxy from an IRemoteService rather than from a separate message and channel,
        /// handing it to the base Proxy.
        /// </summary>
        public SolleNiaService_Proxy(IRemoteService aRemoteService) : 
                base(aRemoteService) {
        }
        public SolleNiaService_Proxy(IRemoteService aRemoteService, string aOverrideInterfaceName) : 
                base(aRemoteService, aOverrideInterfaceName) {
        }
        protected override string __GetInterfaceName() {
            // Together with "SolleNiaLibrary", this is the name the server routes the request by.
            return "SolleNiaService";
        }
        /// <summary>
        /// Pattern for every call below. InitializeRequestMessage names the library, the active
        /// interface and the method, so renaming either side breaks routing. Parameters are written
        /// under their own names. FinalizeMessage closes the request before Dispatch, and the reply
        /// is read from the same message once Dispatch fills it. Clear runs only after the value
        /// has been copied to a local variable.
        /// </summary>
        public virtual string AddCustomer(CustomerStruct Customer) {
            IMessage __Message = __GetMessage();
            // Uses __GetActiveInterfaceName rather than a literal, so a proxy built with an
            // override interface name sends every call to that name.
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "AddCustomer");
            __Message.Write("Customer", Customer, typeof(CustomerStruct), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            // Read as an ANSI string under the name Result; both the name and the format must
            // match what the reply carries.
            System.String __Value = __Message.ReadAnsiString("Result");
            __Message.Clear();
            return __Value;
        }
        public virtual string AddHauler(HaulerStruct Hauler) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "AddHauler");
            __Message.Write("Hauler", Hauler, typeof(HaulerStruct), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            System.String __Value = __Message.ReadAnsiString("Result");
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// Writes eight arguments in parameter order and returns the inbound record read from the
        /// reply.
        /// </summary>
        public virtual InboundStruct AddInbound(string TruckNumber, CustomerStruct Customer, HaulerStruct Hauler, ProductStruct Product, double WeightIn, System.DateTime TimeIn, string Trailer, string PurchaseOrder) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "AddInbound");
            __Message.WriteAnsiString("TruckNumber", TruckNumber);
            __Message.Write("Customer", Customer, typeof(CustomerStruct), StreamingFormat.Default);
            __Message.Write("Hauler", Hauler, typeof(HaulerStruct), StreamingFormat.Default);
            __Message.Write("Product", Product, typeof(ProductStruct), StreamingFormat.Default);
            __Message.WriteDouble("WeightIn", WeightIn);
            __Message.WriteDateTime("TimeIn", TimeIn);
            __Message.WriteAnsiString("Trailer", Trailer);
            __Message.WriteAnsiString("PurchaseOrder", PurchaseOrder);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            // The cast matches the typeof(InboundStruct) passed to Read; if Read returns null, the
            // cast yields null instead of throwing.
            SeltaTro.SolleNia.InboundStruct __Value = ((SeltaTro.SolleNia.InboundStruct)(__Message.Read("Result", typeof(InboundStruct), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// Sends all fifteen ticket values as separate arguments rather than as a TicketStruct.
        /// Driver travels as a plain string here, while the returned TicketStruct carries Driver as
        /// a DriverStruct. Net and Tons are sent as given and are not checked against Gross and
        /// Tare.
        /// </summary>
        public virtual TicketStruct AddTicket(HaulerStruct Hauler, string Inbound, double Gross, double Tare, double Net, double Tons, CustomerStruct Customer, ProductStruct Product, string TruckNumber, double WeightIn, System.DateTime TimeIn, System.DateTime TimeOut, string Driver, string Trailer, string PurchaseOrder) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "AddTicket");
            __Message.Write("Hauler", Hauler, typeof(HaulerStruct), StreamingFormat.Default);
            __Message.WriteAnsiString("Inbound", Inbound);
            __Message.WriteDouble("Gross", Gross);
            __Message.WriteDouble("Tare", Tare);
            __Message.WriteDouble("Net", Net);
            __Message.WriteDouble("Tons", Tons);
            __Message.Write("Customer", Customer, typeof(CustomerStruct), StreamingFormat.Default);
            __Message.Write("Product", Product, typeof(ProductStruct), StreamingFormat.Default);
            __Message.WriteAnsiString("TruckNumber", TruckNumber);
            __Message.WriteDouble("WeightIn", WeightIn);
            __Message.WriteDateTime("TimeIn", TimeIn);
            __Message.WriteDateTime("TimeOut", TimeOut);
            __Message.WriteAnsiString("Driver", Driver);
            __Message.WriteAnsiString("Trailer", Trailer);
            __Message.WriteAnsiString("PurchaseOrder", PurchaseOrder);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            SeltaTro.SolleNia.TicketStruct __Value = ((SeltaTro.SolleNia.TicketStruct)(__Message.Read("Result", typeof(TicketStruct), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// Returns the Int32 that the reply carries for the named sequence. Nothing here caches or
        /// increments it, so each call costs one round trip.
        /// </summary>
        public virtual int GetNextId(string SequenceName) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetNextId");
            __Message.WriteAnsiString("SequenceName", SequenceName);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            System.Int32 __Value = __Message.ReadInt32("Result");
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// No arguments are written, so only the routing names travel. The Result is read as a
        /// Guid, while the Oid properties and Oid arguments in this file are strings.
        /// </summary>
        public virtual System.Guid GenerateOid() {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GenerateOid");
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            System.Guid __Value = __Message.ReadGuid("Result");
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// Void call: no Result is read, and the method returns once Dispatch completes and the
        /// message is cleared.
        /// </summary>
        public virtual void DeleteInbound(string Oid) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "DeleteInbound");
            __Message.WriteAnsiString("Oid", Oid);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            __Message.Clear();
        }
        /// <summary>
        /// Looks up by the string Oid and returns the single CustomerStruct read from the reply.
        /// </summary>
        public virtual CustomerStruct GetCustomerById(string Oid) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetCustomerById");
            __Message.WriteAnsiString("Oid", Oid);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            CustomerStruct __Value = ((CustomerStruct)(__Message.Read("Result", typeof(CustomerStruct), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// The whole array is read at once, and the array type passed to Read must match the
        /// element type the reply holds.
        /// </summary>
        public virtual CustomerStruct[] GetCustomers() {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetCustomers");
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            CustomerStruct[] __Value = ((CustomerStruct[])(__Message.Read("Result", typeof(CustomerStruct[]), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        public virtual HaulerStruct[] GetHaulers() {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetHaulers");
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            HaulerStruct[] __Value = ((HaulerStruct[])(__Message.Read("Result", typeof(HaulerStruct[]), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        public virtual ProductStruct[] GetProducts() {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetProducts");
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            ProductStruct[] __Value = ((ProductStruct[])(__Message.Read("Result", typeof(ProductStruct[]), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// Takes an Index and returns a double. GetWeightById below takes a ScaleId and returns an
        /// Int32, so the two calls do not share a result type.
        /// </summary>
        public virtual double GetWeight(int Index) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetWeight");
            __Message.WriteInt32("Index", Index);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            System.Double __Value = __Message.ReadDouble("Result");
            __Message.Clear();
            return __Value;
        }
        public virtual int GetWeightById(int ScaleId) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetWeightById");
            __Message.WriteInt32("ScaleId", ScaleId);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            System.Int32 __Value = __Message.ReadInt32("Result");
            __Message.Clear();
            return __Value;
        }
        public virtual InboundStruct[] GetInbound() {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetInbound");
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            InboundStruct[] __Value = ((InboundStruct[])(__Message.Read("Result", typeof(InboundStruct[]), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// Both bounds are sent as DateTime values. This method does not check that FromDate
        /// precedes ToDate; the range is applied by the server.
        /// </summary>
        public virtual TicketStruct[] GetTickets(System.DateTime FromDate, System.DateTime ToDate) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetTickets");
            __Message.WriteDateTime("FromDate", FromDate);
            __Message.WriteDateTime("ToDate", ToDate);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            TicketStruct[] __Value = ((TicketStruct[])(__Message.Read("Result", typeof(TicketStruct[]), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        public virtual DriverStruct[] GetDrivers() {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "GetDrivers");
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            DriverStruct[] __Value = ((DriverStruct[])(__Message.Read("Result", typeof(DriverStruct[]), StreamingFormat.Default)));
            __Message.Clear();
            return __Value;
        }
        /// <summary>
        /// PrintTicket, SendTicket and SaveSignature take the ticket as a string key and return
        /// nothing.
        /// </summary>
        public virtual void PrintTicket(string Ticket) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "PrintTicket");
            __Message.WriteAnsiString("Ticket", Ticket);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            __Message.Clear();
        }
        /// <summary>
        /// The signature is written with Write and typeof(Binary) rather than as a string, so it
        /// travels as binary data next to the ticket key.
        /// </summary>
        public virtual void SaveSignature(string Ticket, Binary Signature) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "SaveSignature");
            __Message.WriteAnsiString("Ticket", Ticket);
            __Message.Write("Signature", Signature, typeof(Binary), StreamingFormat.Default);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            __Message.Clear();
        }
        public virtual void SendTicket(string Ticket) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "SendTicket");
            __Message.WriteAnsiString("Ticket", Ticket);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            __Message.Clear();
        }
        /// <summary>
        /// The only call here that returns a Boolean, which it reads under Result from the reply.
        /// </summary>
        public virtual bool CaptureImages(string Ticket) {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "SolleNiaLibrary", __GetActiveInterfaceName(), "CaptureImages");
            __Message.WriteAnsiString("Ticket", Ticket);
            __Message.FinalizeMessage();
            __ClientChannel.Dispatch(__Message);
            System.Boolean __Value = __Message.ReadBoolean("Result");
            __Message.Clear();
            return __Value;
        }
    }
    #endregion
    
    #region Service Class Factory
    /// <summary>
    /// Factory that hands out the proxy through the ISolleNiaService interface. Both overloads use
    /// the server's default interface name.
    /// </summary>
    public class CoSolleNiaService {
        /// <summary>
        /// Returns the proxy typed as the interface, so callers depend only on ISolleNiaService.
        /// The factory has no overload that accepts an override interface name.
        /// </summary>
        public static ISolleNiaService Create(IMessage aMessage, IClientChannel aClientChannel) {
            return new SolleNiaService_Proxy(aMessage, aClientChannel);
        }
        public static ISolleNiaService Create(IRemoteService aRemoteService) {
            return new SolleNiaService_Proxy(aRemoteService);
        }
    }
    #endregion
}
