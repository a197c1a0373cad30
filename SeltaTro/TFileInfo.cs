/*
 * Remotable file description: a file name, a type name and a 64-bit size. Setters raise
 * PropertyChanged through ComplexType. ReadComplex and WriteComplex stream the fields by name, in
 * an order chosen by the serializer's RecordStrictOrder flag, and keep read and write in step.
 * TFileInfo_Activator creates empty instances.
 */
using System;
using System.Reflection;

namespace SeltaTro
{
    using System;
    using RemObjects.SDK;
    using RemObjects.SDK.Types;


    [Obfuscation(Exclude=true)]
    [Remotable(ActivatorClass=typeof(TFileInfo_Activator))]
    public class TFileInfo : ComplexType
    {
        private string __Filename;
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string Filename
        {
            get
            {
                return __Filename;
            }
            set
            {
                __Filename = value;
                this.TriggerPropertyChanged("Filename");
            }
        }
        private string __FileTypeName;
        [StreamAs(StreamingFormat.AnsiString)]
        public virtual string FileTypeName
        {
            get
            {
                return __FileTypeName;
            }
            set
            {
                __FileTypeName = value;
                this.TriggerPropertyChanged("FileTypeName");
            }
        }
        /// <summary>
        /// FileSize is a long and is streamed with the Int64 methods, so values beyond the int
        /// range survive the round trip.
        /// </summary>
        private long __FileSize;
        public virtual long FileSize
        {
            get
            {
                return __FileSize;
            }
            set
            {
                __FileSize = value;
                this.TriggerPropertyChanged("FileSize");
            }
        }

        public override void ReadComplex(Serializer aSerializer)
        {
            // Strict order is declaration order: Filename, FileTypeName, FileSize.
            if (aSerializer.RecordStrictOrder)
            {
                this.Filename = aSerializer.ReadAnsiString("Filename");
                this.FileTypeName = aSerializer.ReadAnsiString("FileTypeName");
                this.FileSize = aSerializer.ReadInt64("FileSize");
            }
            else
            {
                // Non-strict order is alphabetical ignoring case. "filename" comes before
                // "filesize" because n < s, and "filesize" comes before "filetypename" because s <
                // t, so FileSize sits between the two strings.
                this.Filename = aSerializer.ReadAnsiString("Filename");
                this.FileSize = aSerializer.ReadInt64("FileSize");
                this.FileTypeName = aSerializer.ReadAnsiString("FileTypeName");
            }
        }
        
        /// <summary>
        /// Both branches write in the order that ReadComplex reads for the same flag; only the last
        /// two fields swap places.
        /// </summary>
        public override void WriteComplex(Serializer aSerializer)
        {
            if (aSerializer.RecordStrictOrder)
            {
                aSerializer.WriteAnsiString("Filename", this.Filename);
                aSerializer.WriteAnsiString("FileTypeName", this.FileTypeName);
                aSerializer.WriteInt64("FileSize", this.FileSize);
            }
            else
            {
                aSerializer.WriteAnsiString("Filename", this.Filename);
                aSerializer.WriteInt64("FileSize", this.FileSize);
                aSerializer.WriteAnsiString("FileTypeName", this.FileTypeName);
            }
        }
        
        public TFileInfo()
            : base()
        {
        }
    }
    
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
	[Activator()]
    public class TFileInfo_Activator : TypeActivator
    {
    	public TFileInfo_Activator() 
            : base()
        {
        }

        /// <summary>
        /// Returns an instance with null strings and FileSize 0.
        /// </summary>
        public override object CreateInstance()
        {
            return new TFileInfo();
        }
    }    
}
