/*
 * Remote print service that fills a print format with named values and sends it to one printer
 * object, which every service instance shares through a static field. Print takes settings from
 * the caller or, when none are given, from the PrinterConfig section of local settings, and
 * PrintTemplate loads the format from a file first. PrintBusinessObject opens a database session
 * for a catalog, loads objects of a named type and prints each one with the stored settings.
 * Printer setup and output run inside lock(printer), and errors are returned as text rather than
 * thrown, with "OK" meaning success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

using RemObjects.SDK.Server;

namespace SeltaTro
{
	[Service(Name="PrintService", InvokerClass=typeof(PrintService_Invoker), ActivatorClass=typeof(PrintService_Activator))]
	[RemObjects.SDK.Server.ClassFactories.StandardClassFactory]
	public class PrintService :  RemObjects.SDK.Server.Service, IPrintService {

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Static, so configuration set by one call stays for the next, which is why each print
		/// path configures the printer again inside the lock.
		/// </summary>
		private static SeltaTro.Serial.Printer printer = new SeltaTro.Serial.Printer();
    private List<Data.Session> ConnectionPool = new List<Data.Session>();

		public PrintService()
		{
			// This call is required by the Service Component Designer.
			InitializeComponent();
		}

		private void InitializeComponent()
		{
		}
		#region Component Designer generated code

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>    
		protected override void Dispose( bool aDisposing )
		{
			if (aDisposing) 
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( aDisposing );
		}

		/// <summary>
		/// Any Mode other than "TCP" selects COM, and Host is only read in TCP mode. Unlisted baud
		/// rates fall back to 9600. Parity names match only in lower case, and any other text gives
		/// None.
		/// </summary>
		private void LoadPrinterSettings()
		{
			printer.SelectPrinter(SeltaTro.Utility.LocalSettings.ReadString("PrinterConfig", "Printer","PrinterDriver"));
			if(SeltaTro.Utility.LocalSettings.ReadString("PrinterConfig","Mode","COM")=="TCP")
			{
				printer.Mode = SeltaTro.Serial.UniPort.PortMode.TCP;
				printer.Host =SeltaTro.Utility.LocalSettings.ReadString("PrinterConfig", "IPAddress","192.168.34.14");
			}
			else
				printer.Mode = SeltaTro.Serial.UniPort.PortMode.COM;

			printer.Port =SeltaTro.Utility.LocalSettings.ReadInt("PrinterConfig", "Port",2);

			switch (SeltaTro.Utility.LocalSettings.ReadInt("PrinterConfig","BaudRate",9600))
			{
				case 300:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br300;
					break;
				case 1200:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br1200;
					break;
				case 2400:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br2400;
					break;
				case 4800:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br4800;
					break;
				case 19200:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br19200;
					break;
				case 38400:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br38400;
					break;
				case 57600:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br57600;
					break;
				case 115200:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br115200;
					break;
				default:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br9600;
					break;
			}

			if(SeltaTro.Utility.LocalSettings.ReadString("PrinterConfig", "DataWidth", "db8") == "db7")
				printer.DataBits = SeltaTro.Serial.UniPort.DataWidth.db7;
			else
				printer.DataBits = SeltaTro.Serial.UniPort.DataWidth.db8 ;

			switch (SeltaTro.Utility.LocalSettings.ReadString("PrinterConfig", "Parity","none"))
			{
				case "even":
					printer.Parity = SeltaTro.Serial.Parity.Even;
					break;
				case "mark":
					printer.Parity = SeltaTro.Serial.Parity.Mark;
					break;
				case "none":
					printer.Parity = SeltaTro.Serial.Parity.None;
					break;
				case "odd":
					printer.Parity = SeltaTro.Serial.Parity.Odd;
					break;
				case "space":
					printer.Parity = SeltaTro.Serial.Parity.Space;
					break;
				default:
					printer.Parity = SeltaTro.Serial.Parity.None;
					break;
			}
		}

		public virtual string Print(string PrinterDriver,PrinterSettings Settings, string PrintFormat, int Copies, Parameter[] Values)
		{
			try
			{
				// Setup and printing share one lock, so a concurrent call cannot reconfigure the
				// shared printer between them.
				lock(printer)
				{
				if(Settings==null)
				{
					LoadPrinterSettings();
				}
				else
				{
					SetupPrinter(PrinterDriver,Settings.Mode,Settings.Parity,Settings.DataBits,Settings.Port,Settings.Host,Settings.BaudRate);
				}

				Dictionary<string, object> Data=new Dictionary<string,object>();;
				foreach(Parameter param in Values)
				{
					// Each value arrives as text with a type name such as System.Int32, which
					// Type.GetType resolves and ChangeType converts, so "3" becomes the int 3. A
					// duplicate Name makes Add throw, and the catch returns that error as the
					// result.
					System.Type valueType = System.Type.GetType(param.DataType);
					Data.Add(param.Name,Convert.ChangeType(param.Value,valueType));
				}

				printer.Print(Copies,PrintFormat,Data);
				}
				return "OK";
			}
			catch(Exception ex)
			{
				// The full exception text, including the stack trace, is returned to the remote
				// caller.
				return ex.ToString();
			}
		}

		public virtual string PrintTemplate(string PrinterDriver,PrinterSettings Settings, string FileName, int Copies, Parameter[] Values)
		{
			try
			{
				string PrintFormat=SeltaTro.Serial.BaseTransmit.LoadTemplate(FileName);

				// An empty or missing template prints nothing yet still reports OK.
				if(!string.IsNullOrEmpty(PrintFormat))
					return Print(PrinterDriver,Settings,PrintFormat,Copies,Values);
				else
					return "OK";
			}
			catch(Exception ex)
			{
				return ex.ToString();
			}
		}

		public virtual string[] GetDriverNames()
		{
			return SeltaTro.Serial.Printer.GetDriverNames();
		}

		/// <summary>
		/// Only Even and Odd parity map through, and every other value becomes None. DataBits of 7
		/// gives db7 and any other number gives db8; unlisted baud rates become 9600.
		/// </summary>
		public void SetupPrinter(string PrinterDriver, SeltaTro.Serial.UniPort.PortMode Mode, SeltaTro.Serial.UniPort.DataParity Parity, int DataBits, int Port, string Host, int BaudRate)
		{
			printer.SelectPrinter(PrinterDriver);
			printer.Host=Host;
			printer.Port=Port;
			if(Mode==SeltaTro.Serial.UniPort.PortMode.COM)
				printer.Mode = SeltaTro.Serial.UniPort.PortMode.COM;
			else
				printer.Mode = SeltaTro.Serial.UniPort.PortMode.TCP;
			if(DataBits==7)
				printer.DataBits = SeltaTro.Serial.UniPort.DataWidth.db7;
			else
				printer.DataBits =SeltaTro.Serial.UniPort.DataWidth.db8 ;
			switch (Parity)
			{
				case SeltaTro.Serial.UniPort.DataParity.Even:
					printer.Parity = SeltaTro.Serial.Parity.Even;
					break;
				case SeltaTro.Serial.UniPort.DataParity.Odd:
					printer.Parity = SeltaTro.Serial.Parity.Odd;
					break;
				default:
					printer.Parity = SeltaTro.Serial.Parity.None;
					break;
			}

			switch (BaudRate)
			{
				case 300:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br300;
					break;
				case 1200:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br1200;
					break;
				case 2400:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br2400;
					break;
				case 4800:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br4800;
					break;
				case 19200:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br19200;
					break;
				case 38400:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br38400;
					break;
				case 57600:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br57600;
					break;
				case 115200:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br115200;
					break;
				default:
					printer.Baud = SeltaTro.Serial.UniPort.BaudRate.br9600;
					break;
			}
		}

    /// <summary>
    /// The assembly name is taken as the text before the first dot, so SeltaTro.Data.Customer
    /// resolves as "SeltaTro.Data.Customer, SeltaTro". A name with no dot makes Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static Type GetTypeByName(string TypeName)
    {
      string ClassName = TypeName;

      int Pos = TypeName.IndexOf(".");
      string AssemblyName = TypeName.Substring(0, Pos);

      return Type.GetType(String.Format("{0}, {1}", ClassName, AssemblyName));
    }

    /// <summary>
    /// Reuses a session from ConnectionPool that has the same catalog, otherwise opens a new one. A
    /// .db extension in any letter case selects SQLite, and anything else selects SQLCe. Open
    /// failures are traced and logged, and the unopened session is still returned.
    /// </summary>
    private Data.Session GetConnection(string Catalog)
    {
      foreach (Data.Session session in ConnectionPool)
      {
        if (session.Catalog == Catalog)
          return session;
      }

      Data.Session session1 = new Data.Session();

      try
      {
        string ext = Path.GetExtension(Catalog).ToUpper();

        if (ext == ".DB")
          session1.Provider = Data.Session.Providers.SQLite;
        else
          session1.Provider = Data.Session.Providers.SQLCe;

        session1.Catalog = Catalog;
        session1.KeepOpen = true;
        session1.Open();
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString());
        SeltaTro.Utility.EventLog.LogError(ex);
      }

      return session1;
    }

    public string PrintBusinessObject(string Catalog, string DataType, Parameter[] Keys, string FileName)
    {
      // The session is fetched before the argument checks, and the finally block disposes it on
      // every path.
      SeltaTro.Data.Session session1 = GetConnection(Catalog);
      try
      {
        if (String.IsNullOrEmpty(Catalog))
          throw new Exception("Catalog cannot be empty");

        if (String.IsNullOrEmpty(DataType))
          throw new Exception("DataType cannot be empty");

        string PrintFormat = SeltaTro.Serial.BaseTransmit.LoadTemplate(FileName);

        if (String.IsNullOrEmpty(PrintFormat))
          throw new Exception("Template not found");

        Type type = GetTypeByName(DataType);
        if (type == null)
          throw new Exception(String.Format("Type '{0}' not found", DataType));

        List<SeltaTro.Data.SimpleObject> o;
        if ((Keys != null) && (Keys.Length > 0))
        {
          // Only the first key filters the query, and any further keys are ignored.
          Parameter param = Keys[0];
          System.Type valueType = System.Type.GetType(param.DataType);

          if (valueType == null)
            throw new Exception("Key DataType not found");

          if (String.IsNullOrEmpty(param.Name))
            throw new Exception("Key Name cannot be empty");

          string[] fields = new string[1] { param.Name };
          object[] values = new object[1];

          // A Guid is built with its constructor because Convert.ChangeType cannot produce a Guid
          // from a string.
          if (valueType == typeof(Guid))
            values[0] = new Guid(param.Value);
          else
            values[0] = Convert.ChangeType(param.Value, valueType);

          o = session1.GetObjects(type, fields, values);
        }
        else
        {
          o = session1.GetObjects(type);
        }

        // Each object is printed once with the stored settings, and the lock keeps other calls
        // from reconfiguring the printer during the run.
        lock (printer)
        {
        LoadPrinterSettings();
        Dictionary<string, object> Data = new Dictionary<string, object>();;
        foreach (SeltaTro.Data.SimpleObject item in o)
        {
          Data.Clear();
          // The template sees each object under its runtime class name, so a Customer instance
          // uses the key Customer. Clearing first means each print carries exactly one object.
          Data.Add(item.GetType().Name, item);

          printer.Print(1, PrintFormat, Data);
        }
        }

        return "OK";
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.Message);
        // Unlike Print, only the message text is returned.
        return ex.Message;
      }
      finally
      {
        session1.Dispose();
      }
    }
  }
}
