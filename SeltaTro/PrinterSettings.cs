/*
 * Remotable set of printer connection settings: port mode and parity as UniPort enums, data bits,
 * port number, host and baud rate. Every setter raises PropertyChanged through ComplexType.
 * WriteComplex and ReadComplex stream the six fields by name, in one of two orders chosen by the
 * serializer's RecordStrictOrder flag. For each flag value both methods use the same order, so a
 * field added or moved in one must be matched in the other. PrinterSettings_Activator, named in
 * the Remotable attribute, creates empty instances.
 */
using System.Reflection;
using PortMode = SeltaTro.Serial.UniPort.PortMode;
using DataParity = SeltaTro.Serial.UniPort.DataParity;

namespace SeltaTro
{
    using System;
    using RemObjects.SDK;
    using RemObjects.SDK.Types;


    [Remotable(ActivatorClass=typeof(PrinterSettings_Activator))]
    [Obfuscation(Exclude=true)]
    public class PrinterSettings : ComplexType
    {
        private PortMode __Mode;
        public virtual PortMode Mode
        {
            get
            {
                return __Mode;
            }
            set
            {
                __Mode = value;
                this.TriggerPropertyChanged("Mode");
            }
        }
        private DataParity __Parity;
        public virtual DataParity Parity
        {
            get
            {
                return __Parity;
            }
            set
            {
                __Parity = value;
                this.TriggerPropertyChanged("Parity");
            }
        }
        private int __DataBits;
        public virtual int DataBits
        {
            get
            {
                return __DataBits;
            }
            set
            {
                __DataBits = value;
                this.TriggerPropertyChanged("DataBits");
            }
        }
        /// <summary>
        /// Port, DataBits and BaudRate are plain Int32 values, and the setters do no range check.
        /// </summary>
        private int __Port;
        public virtual int Port
        {
            get
            {
                return __Port;
            }
            set
            {
                __Port = value;
                this.TriggerPropertyChanged("Port");
            }
        }
        private string __Host;
        /// <summary>
        /// Host is the only string field, and it is streamed as ANSI.
        /// </summary>
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Host
        {
            get
            {
                return __Host;
            }
            set
            {
                __Host = value;
                this.TriggerPropertyChanged("Host");
            }
        }
        private int __BaudRate;
        public virtual int BaudRate
        {
            get
            {
                return __BaudRate;
            }
            set
            {
                __BaudRate = value;
                this.TriggerPropertyChanged("BaudRate");
            }
        }

        /// <summary>
        /// Assigning through the setters raises six PropertyChanged events per read, one for each
        /// field.
        /// </summary>
        public override void ReadComplex(Serializer aSerializer)
        {
            // Strict order follows declaration: Mode, Parity, DataBits, Port, Host, BaudRate.
            if (aSerializer.RecordStrictOrder)
            {
                // Enums go through the generic Read with their type, and the cast unboxes the
                // returned object to PortMode.
                this.Mode = ((PortMode)(aSerializer.Read("Mode", typeof(PortMode), StreamingFormat.Default)));
                this.Parity = ((DataParity)(aSerializer.Read("Parity", typeof(DataParity), StreamingFormat.Default)));
                this.DataBits = aSerializer.ReadInt32("DataBits");
                this.Port = aSerializer.ReadInt32("Port");
                this.Host = aSerializer.ReadAnsiString("Host");
                this.BaudRate = aSerializer.ReadInt32("BaudRate");
            }
            else
            {
                // Non-strict order is alphabetical by name: BaudRate, DataBits, Host, Mode,
                // Parity, Port.
                this.BaudRate = aSerializer.ReadInt32("BaudRate");
                this.DataBits = aSerializer.ReadInt32("DataBits");
                this.Host = aSerializer.ReadAnsiString("Host");
                this.Mode = ((PortMode)(aSerializer.Read("Mode", typeof(PortMode), StreamingFormat.Default)));
                this.Parity = ((DataParity)(aSerializer.Read("Parity", typeof(DataParity), StreamingFormat.Default)));
                this.Port = aSerializer.ReadInt32("Port");
            }
        }
        
        /// <summary>
        /// Each branch writes exactly the order that ReadComplex reads for the same flag value.
        /// </summary>
        public override void WriteComplex(Serializer aSerializer)
        {
            if (aSerializer.RecordStrictOrder)
            {
                // Enums are written through the generic Write, which is given the declared enum
                // type along with the value.
                aSerializer.Write("Mode", this.Mode, typeof(PortMode), StreamingFormat.Default);
                aSerializer.Write("Parity", this.Parity, typeof(DataParity), StreamingFormat.Default);
                aSerializer.WriteInt32("DataBits", this.DataBits);
                aSerializer.WriteInt32("Port", this.Port);
                aSerializer.WriteAnsiString("Host", this.Host);
                aSerializer.WriteInt32("BaudRate", this.BaudRate);
            }
            else
            {
                // For example, BaudRate comes first here but last in the strict branch.
                aSerializer.WriteInt32("BaudRate", this.BaudRate);
                aSerializer.WriteInt32("DataBits", this.DataBits);
                aSerializer.WriteAnsiString("Host", this.Host);
                aSerializer.Write("Mode", this.Mode, typeof(PortMode), StreamingFormat.Default);
                aSerializer.Write("Parity", this.Parity, typeof(DataParity), StreamingFormat.Default);
                aSerializer.WriteInt32("Port", this.Port);
            }
        }
        
        /// <summary>
        /// A new instance has zeroed numbers and enums and a null Host.
        /// </summary>
        public PrinterSettings()
            : base()
        {
        }
    }
    
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
	[Activator()]
    public class PrinterSettings_Activator : TypeActivator
    {
    	public PrinterSettings_Activator() 
            : base()
        {
        }

        public override object CreateInstance()
        {
            return new PrinterSettings();
        }
    }    
}
