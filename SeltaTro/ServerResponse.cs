/*
 * Remotable reply record: an ANSI error string, a binary data payload and an integer result code.
 * Setters raise PropertyChanged through ComplexType. ReadComplex and WriteComplex stream the three
 * fields by name. They use declaration order when the serializer's RecordStrictOrder is set and
 * alphabetical order (Data, Error, Result) otherwise, with read and write kept in step for each
 * case. ServerResponse_Activator creates empty instances.
 */
using System;
using System.Reflection;

namespace SeltaTro
{
    using System;
    using RemObjects.SDK;
    using RemObjects.SDK.Types;


    [Obfuscation(Exclude=true)]
    [Remotable(ActivatorClass=typeof(ServerResponse_Activator))]
    public class ServerResponse : ComplexType
    {
        private string __Error;
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Error
        {
            get
            {
                return __Error;
            }
            set
            {
                __Error = value;
                this.TriggerPropertyChanged("Error");
            }
        }
        /// <summary>
        /// Data holds a Binary, which is streamed through the generic Read and Write with its type
        /// rather than through a dedicated method.
        /// </summary>
        private Binary __Data;
        public virtual Binary Data
        {
            get
            {
                return __Data;
            }
            set
            {
                __Data = value;
                this.TriggerPropertyChanged("Data");
            }
        }
        private int __Result;
        public virtual int Result
        {
            get
            {
                return __Result;
            }
            set
            {
                __Result = value;
                this.TriggerPropertyChanged("Result");
            }
        }

        public override void ReadComplex(Serializer aSerializer)
        {
            // Each assignment goes through a setter, so reading raises three PropertyChanged
            // events.
            if (aSerializer.RecordStrictOrder)
            {
                this.Error = aSerializer.ReadAnsiString("Error");
                // The cast turns the generic Read result back into a Binary.
                this.Data = ((Binary)(aSerializer.Read("Data", typeof(Binary), StreamingFormat.Default)));
                this.Result = aSerializer.ReadInt32("Result");
            }
            else
            {
                this.Data = ((Binary)(aSerializer.Read("Data", typeof(Binary), StreamingFormat.Default)));
                this.Error = aSerializer.ReadAnsiString("Error");
                this.Result = aSerializer.ReadInt32("Result");
            }
        }
        
        /// <summary>
        /// The write order in each branch mirrors ReadComplex: Error, Data, Result when strict, and
        /// Data first otherwise.
        /// </summary>
        public override void WriteComplex(Serializer aSerializer)
        {
            if (aSerializer.RecordStrictOrder)
            {
                aSerializer.WriteAnsiString("Error", this.Error);
                aSerializer.Write("Data", this.Data, typeof(Binary), StreamingFormat.Default);
                aSerializer.WriteInt32("Result", this.Result);
            }
            else
            {
                aSerializer.Write("Data", this.Data, typeof(Binary), StreamingFormat.Default);
                aSerializer.WriteAnsiString("Error", this.Error);
                aSerializer.WriteInt32("Result", this.Result);
            }
        }
        
        /// <summary>
        /// A new instance has null Error and Data, and Result 0.
        /// </summary>
        public ServerResponse()
            : base()
        {
        }
    }
    
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
	[Activator()]
    public class ServerResponse_Activator : TypeActivator
    {
    	public ServerResponse_Activator() 
            : base()
        {
        }

        public override object CreateInstance()
        {
            return new ServerResponse();
        }
    }    
}
