/*
 * Remotable name/value pair with a data-type label, all three carried as ANSI strings. Each setter
 * raises PropertyChanged, so reading a record through ReadComplex fires one notification per
 * field. For each RecordStrictOrder setting, ReadComplex and WriteComplex use the same field
 * order, and any added field must keep that match. Parameter_Activator, named in the Remotable
 * attribute, creates empty instances.
 */
using System;
using System.Reflection;

namespace SeltaTro
{
    using System;
    using RemObjects.SDK;
    using RemObjects.SDK.Types;


    [Remotable(ActivatorClass=typeof(Parameter_Activator))]
    [Obfuscation(Exclude=true)]
    public class Parameter : ComplexType
    {
        private string __Name;
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Name
        {
            get
            {
                return __Name;
            }
            set
            {
                __Name = value;
                this.TriggerPropertyChanged("Name");
            }
        }
        private string __Value;
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Value
        {
            get
            {
                return __Value;
            }
            set
            {
                __Value = value;
                this.TriggerPropertyChanged("Value");
            }
        }
        private string __DataType;
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string DataType
        {
            get
            {
                return __DataType;
            }
            set
            {
                __DataType = value;
                this.TriggerPropertyChanged("DataType");
            }
        }

        public override void ReadComplex(Serializer aSerializer)
        {
            // Strict order is declaration order: Name, Value, DataType. Otherwise the fields go
            // alphabetically: DataType, Name, Value.
            if (aSerializer.RecordStrictOrder)
            {
                this.Name = aSerializer.ReadAnsiString("Name");
                this.Value = aSerializer.ReadAnsiString("Value");
                this.DataType = aSerializer.ReadAnsiString("DataType");
            }
            else
            {
                this.DataType = aSerializer.ReadAnsiString("DataType");
                this.Name = aSerializer.ReadAnsiString("Name");
                this.Value = aSerializer.ReadAnsiString("Value");
            }
        }
        
        /// <summary>
        /// Each branch writes in the same order that ReadComplex reads for that setting.
        /// </summary>
        public override void WriteComplex(Serializer aSerializer)
        {
            if (aSerializer.RecordStrictOrder)
            {
                aSerializer.WriteAnsiString("Name", this.Name);
                aSerializer.WriteAnsiString("Value", this.Value);
                aSerializer.WriteAnsiString("DataType", this.DataType);
            }
            else
            {
                aSerializer.WriteAnsiString("DataType", this.DataType);
                aSerializer.WriteAnsiString("Name", this.Name);
                aSerializer.WriteAnsiString("Value", this.Value);
            }
        }
        
        public Parameter()
            : base()
        {
        }
    }    
    
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
	[Activator()]
    public class Parameter_Activator : TypeActivator
    {
    	public Parameter_Activator() 
            : base()
        {
        }

        /// <summary>
        /// Returns a fresh instance with all three strings null.
        /// </summary>
        public override object CreateInstance()
        {
            return new Parameter();
        }
    }    
}
