/*
 * A static gateway to a remote service reached over HTTP with binary messages. All callers share a
 * single channel and service proxy. Each operation calls Connect, which builds the channel and
 * proxy from Host and Port on first use, then forwards its arguments to the proxy; Guid
 * identifiers are sent as strings. On any exception the wrapper calls Disconnect, which drops both
 * objects, and rethrows, so the next call builds a new connection. Changing Host or Port after
 * connecting has no effect until Disconnect runs.
 */
using System;
using RemObjects.SDK;
using RemObjects.SDK.Types;

namespace SeltaTro.SolleNia
{
    public class SolleNiaClient
    {
        /// <summary>
        /// The default port, used by URL unless Port is assigned before Connect.
        /// </summary>
        private static int _Port = 8095;
        private static string lHost;
        private static RemObjects.SDK.IpHttpClientChannel lClientChannel = null;
        private static ISolleNiaService lService;

        public static string URL
        {
            get
            {
                return string.Format(@"http://{0}:{1}/bin", Host, Port);
            }
        }

        public static string Host
        {
            get { return lHost; }
            set { lHost = value; }
        }
        public static int Port
        {
            get { return SolleNiaClient._Port; }
            set { SolleNiaClient._Port = value; }
        }


        public static void Connect()
        {
            // The channel reference is the only guard. Once it is set, later calls reuse the
            // existing channel and proxy even if URL has changed since.
            if (lClientChannel == null)
            {
                lClientChannel = new IpHttpClientChannel();
                lClientChannel.TargetUrl = URL;
                // The proxy binds the binary message format to this channel, and Disconnect
                // discards both together.
                lService = CoSolleNiaService.Create(new BinMessage(), lClientChannel);
            }
        }


        public static void Disconnect()
        {
            // Calling Disconnect when nothing is connected is harmless: it only resets both fields
            // to null again.
            if (lClientChannel != null)
                lClientChannel.Dispose();

            lService = null;
            lClientChannel = null;
        }


        public static string AddCustomer(CustomerStruct Customer)
        {
            try
            {
                Connect();

                return lService.AddCustomer(Customer);
            }
            catch (Exception ex)
            {
                // Any failure, whether from the transport or from the service, drops the shared
                // connection so that the next call reconnects. The exception still reaches the
                // caller.
                Disconnect();

                throw (ex);
            }
        }

        public static string AddHauler(HaulerStruct Hauler)
        {
            try
            {
                Connect();

                return lService.AddHauler(Hauler);
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static InboundStruct AddInbound(string TruckNumber, CustomerStruct Customer, HaulerStruct Hauler, ProductStruct Product, double WeightIn, DateTime TimeIn, string Trailer, string PurchaseOrder)
        {
            try
            {
                Connect();

                return lService.AddInbound(TruckNumber, Customer, Hauler, Product, WeightIn, TimeIn, Trailer, PurchaseOrder);
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static TicketStruct AddTicket(HaulerStruct Hauler, string Inbound, double Gross, double Tare, double Net, double Tons, CustomerStruct Customer, ProductStruct Product, string TruckNumber, double WeightIn, DateTime TimeIn, DateTime TimeOut, string Driver, string Trailer, string PurchaseOrder)
        {
            try
            {
                Connect();

                return lService.AddTicket(Hauler, Inbound, Gross, Tare, Net, Tons, Customer, Product, TruckNumber, WeightIn, TimeIn, TimeOut, Driver, Trailer, PurchaseOrder);
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static int GetNextId(string SequenceName)
        {
            try
            {
                Connect();

                return lService.GetNextId(SequenceName);
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static bool CaptureImages(Guid TicketOid)
        {
            try
            {
                Connect();

                // The Guid travels as its default hyphenated 32-digit string form. The same
                // conversion is used by every identifier-taking call here.
                return lService.CaptureImages(TicketOid.ToString());
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }




        public static int GetNextTicketNumber()
        {
            // Ticket numbers come from the general id sequence under this fixed sequence name.
            // Connection handling and errors therefore come from GetNextId.
            return SolleNiaClient.GetNextId("Aggregate.Module.Ticket");
        }

        public static void DeleteInbound(Guid Oid)
        {
            try
            {
                Connect();

                // The call returns nothing, so success is signalled only by the absence of an
                // exception.
                lService.DeleteInbound(Oid.ToString());
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static CustomerStruct GetCustomerById(Guid Oid)
        {
            try
            {
                Connect();

                return lService.GetCustomerById(Oid.ToString());
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static CustomerStruct[] GetCustomers()
        {
            try
            {
                Connect();

                return lService.GetCustomers();
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static HaulerStruct[] GetHaulers()
        {
            try
            {
                Connect();

                return lService.GetHaulers();
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static ProductStruct[] GetProducts()
        {
            try
            {
                Connect();

                return lService.GetProducts();
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static double GetWeight(int Index)
        {
            try
            {
                Connect();

                return lService.GetWeight(Index);
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static int GetWeightById(int ScaleId)
        {
            try
            {
                Connect();

                return lService.GetWeightById(ScaleId);
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }


        public static InboundStruct[] GetInbound()
        {
            try
            {
                Connect();

                return lService.GetInbound();
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static TicketStruct[] GetTickets(DateTime FromDate, DateTime ToDate)
        {
            try
            {
                Connect();

                return lService.GetTickets(FromDate, ToDate);
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static DriverStruct[] GetDrivers()
        {
            try
            {
                Connect();

                return lService.GetDrivers();
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static void PrintTicket(Guid Ticket)
        {
            try
            {
                Connect();

                lService.PrintTicket(Ticket.ToString());
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }

        public static void SaveSignature(Guid Ticket, System.Drawing.Image Signature)
        {
            // Created before the try so that the finally block can dispose of it whether the call
            // succeeds or fails.
            Binary sigImage = new Binary();

            try
            {
                Connect();

                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    // Re-encodes the signature as JPEG whatever its original format. The stream is
                    // rewound because Save leaves the position at the end, and the copy has to
                    // start from the first encoded byte.
                    Signature.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);

                    RemObjects.SDK.Helpers.StreamHelpers.CopyFromStreamToStream(stream, sigImage);
                }

                // Encoding happens inside the try, so a failure in Save, including a null
                // Signature, also triggers Disconnect.
                lService.SaveSignature(Ticket.ToString(), sigImage);
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
            finally
            {
                // Runs after the remote call has returned or thrown, so the binary buffer is
                // released in every case.
                sigImage.Dispose();
            }
        }

        public static void SendTicket(Guid Ticket)
        {
            try
            {
                Connect();

                lService.SendTicket(Ticket.ToString());
            }
            catch (Exception ex)
            {
                Disconnect();

                throw (ex);
            }
        }


    }
}
