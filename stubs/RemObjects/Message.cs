// Stand-in for the remoting SDK's messages (RemObjects.SDK.IMessage, Message, BinMessage, SoapMessage, JsonMessage).
// A message is a serializer with a header: client id, library, interface and method name. The three kinds share
// one binary codec (WireFormat), which only this stand-in has to understand.
using System;
using System.Collections.Generic;
using System.IO;
using RemObjects.SDK.Serialization;
using RemObjects.SDK.Server;

namespace RemObjects.SDK
{
    public interface IMessage
    {
        Guid ClientID { get; set; }
        IMessage Clone();
        void InitializeRequestMessage(IChannel aChannel, string aLibraryName, string aInterfaceName, string aMessageName);
        void InitializeResponseMessage(IServerChannelInfo aChannelInfo, string aLibraryName, string aInterfaceName, string aMessageName);
        void FinalizeMessage();
        void Clear();
        object Read(string aName, Type aType, StreamingFormat aFormat);
        void Write(string aName, object aValue, Type aType, StreamingFormat aFormat);
        string ReadAnsiString(string aName);
        void WriteAnsiString(string aName, string aValue);
        int ReadInt32(string aName);
        void WriteInt32(string aName, int aValue);
        double ReadDouble(string aName);
        void WriteDouble(string aName, double aValue);
        DateTime ReadDateTime(string aName);
        void WriteDateTime(string aName, DateTime aValue);
        bool ReadBoolean(string aName);
        void WriteBoolean(string aName, bool aValue);
        Guid ReadGuid(string aName);
    }

    public abstract class Message : Serializer, IMessage, IDisposable
    {
        internal const string ContentType = "application/octet-stream";
        /// <summary>
        /// The method name of a reply that carries a server error; its value "Message" holds the error's text.
        /// </summary>
        internal const string ExceptionName = "Exception";

        internal string LibraryName;
        internal string InterfaceName;
        internal string MessageName;

        public Guid ClientID { get; set; }

        /// <summary>
        /// An empty message of the same kind and client.
        /// </summary>
        public IMessage Clone()
        {
            Message lMessage = (Message)Activator.CreateInstance(GetType());
            lMessage.ClientID = ClientID;
            return lMessage;
        }

        public void InitializeRequestMessage(IChannel aChannel, string aLibraryName, string aInterfaceName, string aMessageName)
        {
            Initialize(aLibraryName, aInterfaceName, aMessageName);
        }

        public void InitializeResponseMessage(IServerChannelInfo aChannelInfo, string aLibraryName, string aInterfaceName, string aMessageName)
        {
            Initialize(aLibraryName, aInterfaceName, aMessageName);
        }

        private void Initialize(string aLibraryName, string aInterfaceName, string aMessageName)
        {
            Values.Clear();
            LibraryName = aLibraryName;
            InterfaceName = aInterfaceName;
            MessageName = aMessageName;
        }

        public void FinalizeMessage()
        {
        }

        public void Clear()
        {
            Values.Clear();
        }

        public void Dispose()
        {
            Clear();
        }

        internal byte[] Encode()
        {
            using (MemoryStream lStream = new MemoryStream())
            using (BinaryWriter lWriter = new BinaryWriter(lStream))
            {
                lWriter.Write(ClientID.ToByteArray());
                lWriter.Write(LibraryName ?? "");
                lWriter.Write(InterfaceName ?? "");
                lWriter.Write(MessageName ?? "");
                WireFormat.WriteRecord(lWriter, this);
                lWriter.Flush();
                return lStream.ToArray();
            }
        }

        internal void Decode(byte[] aBytes)
        {
            using (BinaryReader lReader = new BinaryReader(new MemoryStream(aBytes)))
            {
                ClientID = new Guid(lReader.ReadBytes(16));
                LibraryName = lReader.ReadString();
                InterfaceName = lReader.ReadString();
                MessageName = lReader.ReadString();
                Values.Clear();
                WireFormat.ReadRecord(lReader, this);
            }
        }
    }

    public class BinMessage : Message
    {
    }

    public class SoapMessage : Message
    {
    }

    public class JsonMessage : Message
    {
        public bool WrapResult { get; set; }
        public bool SessionIdAsId { get; set; }
        public bool SendExtendedException { get; set; }
    }
}

namespace RemObjects.SDK.Serialization
{
    /// <summary>
    /// Writes a record as its value count, then each name and value; each value starts with a byte that tells
    /// its kind.
    /// </summary>
    internal static class WireFormat
    {
        private static readonly Type[] Kinds = { null, typeof(string), typeof(int), typeof(long), typeof(double), typeof(decimal),
            typeof(bool), typeof(DateTime), typeof(Guid), typeof(byte[]), typeof(List<object>), typeof(Serializer) };

        public static void WriteRecord(BinaryWriter aWriter, Serializer aRecord)
        {
            aWriter.Write(aRecord.Values.Count);
            foreach (KeyValuePair<string, object> lValue in aRecord.Values)
            {
                aWriter.Write(lValue.Key);
                WriteValue(aWriter, lValue.Value);
            }
        }

        public static void ReadRecord(BinaryReader aReader, Serializer aRecord)
        {
            for (int lCount = aReader.ReadInt32(); lCount > 0; lCount--)
            {
                string lName = aReader.ReadString();
                aRecord.Values.Add(new KeyValuePair<string, object>(lName, ReadValue(aReader)));
            }
        }

        private static void WriteValue(BinaryWriter aWriter, object aValue)
        {
            int lKind = aValue == null ? 0 : Array.IndexOf(Kinds, aValue.GetType());
            if (lKind < 0) throw new NotSupportedException("Cannot stream a value of type " + aValue.GetType().Name + ".");
            aWriter.Write((byte)lKind);
            switch (lKind)
            {
                case 1: aWriter.Write((string)aValue); break;
                case 2: aWriter.Write((int)aValue); break;
                case 3: aWriter.Write((long)aValue); break;
                case 4: aWriter.Write((double)aValue); break;
                case 5: aWriter.Write((decimal)aValue); break;
                case 6: aWriter.Write((bool)aValue); break;
                case 7: aWriter.Write(((DateTime)aValue).ToBinary()); break;
                case 8: aWriter.Write(((Guid)aValue).ToByteArray()); break;
                case 9: aWriter.Write(((byte[])aValue).Length); aWriter.Write((byte[])aValue); break;
                case 10:
                    List<object> lList = (List<object>)aValue;
                    aWriter.Write(lList.Count);
                    foreach (object lItem in lList) WriteValue(aWriter, lItem);
                    break;
                case 11:
                    aWriter.Write(((Serializer)aValue).TypeName ?? "");
                    WriteRecord(aWriter, (Serializer)aValue);
                    break;
            }
        }

        private static object ReadValue(BinaryReader aReader)
        {
            switch (aReader.ReadByte())
            {
                case 1: return aReader.ReadString();
                case 2: return aReader.ReadInt32();
                case 3: return aReader.ReadInt64();
                case 4: return aReader.ReadDouble();
                case 5: return aReader.ReadDecimal();
                case 6: return aReader.ReadBoolean();
                case 7: return DateTime.FromBinary(aReader.ReadInt64());
                case 8: return new Guid(aReader.ReadBytes(16));
                case 9: return aReader.ReadBytes(aReader.ReadInt32());
                case 10:
                    List<object> lList = new List<object>();
                    for (int lCount = aReader.ReadInt32(); lCount > 0; lCount--) lList.Add(ReadValue(aReader));
                    return lList;
                case 11:
                    Serializer lRecord = new Serializer();
                    lRecord.TypeName = aReader.ReadString();
                    ReadRecord(aReader, lRecord);
                    return lRecord;
                default: return null;
            }
        }
    }
}
