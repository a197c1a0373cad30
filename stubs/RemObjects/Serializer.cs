// Stand-in for the remoting SDK's serializer (RemObjects.SDK.Serializer, StreamingFormat and the attributes the
// generated records carry). A serializer holds one record: its values by name, in the order written. A record
// value is itself a serializer that remembers the class it was written from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using RemObjects.SDK.Types;

namespace RemObjects.SDK
{
    public enum StreamingFormat
    {
        Default,
        None,
        AnsiString,
        UTF8,
        Decimal
    }

    /// <summary>
    /// Marks how a record field is streamed. Every record streams its own fields, so nothing reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StreamAsAttribute : Attribute
    {
        public StreamAsAttribute(StreamingFormat aFormat)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RemotableAttribute : Attribute
    {
        public Type ActivatorClass { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivatorAttribute : Attribute
    {
    }

    /// <summary>
    /// Values are kept as null, string, int, long, double, decimal, bool, DateTime, Guid, byte[] (a Binary),
    /// List&lt;object&gt; (an array) or Serializer (a record). An enum is kept as its int. A name that was never
    /// written reads as the type's default.
    /// </summary>
    public class Serializer
    {
        internal readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();
        internal string TypeName;

        /// <summary>
        /// Values are found by name, so the order a record reads them in does not matter.
        /// </summary>
        public bool RecordStrictOrder
        {
            get { return true; }
        }

        public void WriteAnsiString(string aName, string aValue) { Values.Add(new KeyValuePair<string, object>(aName, aValue)); }
        // A string is kept whole, so a UTF8 one is stored as an ANSI one is.
        public void WriteUtf8String(string aName, string aValue) { WriteAnsiString(aName, aValue); }
        public void WriteInt32(string aName, int aValue) { Values.Add(new KeyValuePair<string, object>(aName, aValue)); }
        public void WriteInt64(string aName, long aValue) { Values.Add(new KeyValuePair<string, object>(aName, aValue)); }
        public void WriteDouble(string aName, double aValue) { Values.Add(new KeyValuePair<string, object>(aName, aValue)); }
        public void WriteDecimal(string aName, decimal aValue) { Values.Add(new KeyValuePair<string, object>(aName, aValue)); }
        public void WriteDateTime(string aName, DateTime aValue) { Values.Add(new KeyValuePair<string, object>(aName, aValue)); }
        public void WriteBoolean(string aName, bool aValue) { Values.Add(new KeyValuePair<string, object>(aName, aValue)); }

        public string ReadAnsiString(string aName) { return (string)Find(aName); }
        public string ReadUtf8String(string aName) { return ReadAnsiString(aName); }
        public int ReadInt32(string aName) { return (int)Read(aName, typeof(int), StreamingFormat.Default); }
        public long ReadInt64(string aName) { return (long)Read(aName, typeof(long), StreamingFormat.Default); }
        public double ReadDouble(string aName) { return (double)Read(aName, typeof(double), StreamingFormat.Default); }
        public decimal ReadDecimal(string aName) { return (decimal)Read(aName, typeof(decimal), StreamingFormat.Default); }
        public DateTime ReadDateTime(string aName) { return (DateTime)Read(aName, typeof(DateTime), StreamingFormat.Default); }
        public bool ReadBoolean(string aName) { return (bool)Read(aName, typeof(bool), StreamingFormat.Default); }
        public Guid ReadGuid(string aName) { return (Guid)Read(aName, typeof(Guid), StreamingFormat.Default); }

        public void Write(string aName, object aValue, Type aType, StreamingFormat aFormat)
        {
            Values.Add(new KeyValuePair<string, object>(aName, ToValue(aValue)));
        }

        public object Read(string aName, Type aType, StreamingFormat aFormat)
        {
            return FromValue(Find(aName), aType);
        }

        public void WriteObject(object aObject)
        {
            foreach (PropertyInfo lProperty in aObject.GetType().GetProperties())
                if (lProperty.CanRead && lProperty.CanWrite)
                    Write(lProperty.Name, lProperty.GetValue(aObject, null), lProperty.PropertyType, StreamingFormat.Default);
        }

        public void ReadObject(object aObject)
        {
            foreach (PropertyInfo lProperty in aObject.GetType().GetProperties())
                if (lProperty.CanRead && lProperty.CanWrite)
                    lProperty.SetValue(aObject, Read(lProperty.Name, lProperty.PropertyType, StreamingFormat.Default), null);
        }

        private object Find(string aName)
        {
            foreach (KeyValuePair<string, object> lValue in Values)
                if (lValue.Key == aName) return lValue.Value;
            return null;
        }

        private static object ToValue(object aObject)
        {
            if (aObject == null) return null;
            if (aObject is Binary) return ((Binary)aObject).ToArray();
            if (aObject is Enum) return Convert.ToInt32(aObject);
            if (aObject is ComplexType)
            {
                Serializer lRecord = new Serializer();
                lRecord.TypeName = aObject.GetType().Name;
                ((ComplexType)aObject).WriteComplex(lRecord);
                return lRecord;
            }
            if (aObject is Array)
            {
                List<object> lList = new List<object>();
                foreach (object lItem in (Array)aObject) lList.Add(ToValue(lItem));
                return lList;
            }
            return aObject;
        }

        private static object FromValue(object aValue, Type aType)
        {
            if (aValue == null) return aType.IsValueType ? Activator.CreateInstance(aType) : null;
            if (typeof(Stream).IsAssignableFrom(aType)) return new Binary((byte[])aValue);
            if (aType.IsEnum) return Enum.ToObject(aType, aValue);
            if (aType.IsArray)
            {
                List<object> lList = (List<object>)aValue;
                Array lArray = Array.CreateInstance(aType.GetElementType(), lList.Count);
                for (int i = 0; i < lList.Count; i++) lArray.SetValue(FromValue(lList[i], aType.GetElementType()), i);
                return lArray;
            }
            Serializer lRecord = aValue as Serializer;
            if (lRecord == null) return aValue;

            // The record may be of a subclass of the declared type (a TicketStruct where an InboundStruct is
            // declared); it is created as the class it was written from.
            Type lType = aType;
            if (lRecord.TypeName != aType.Name)
            {
                lType = Array.Find(aType.Assembly.GetTypes(), t => t.Name == lRecord.TypeName && aType.IsAssignableFrom(t))
                    ?? TypeManager.FindType(lRecord.TypeName);
                if (lType == null || !aType.IsAssignableFrom(lType))
                    throw new Exception("Unknown class '" + lRecord.TypeName + "' found in stream.");
            }
            TypeActivator lActivator = TypeManager.FindTypeActivator(lType);
            ComplexType lObject = (ComplexType)(lActivator != null ? lActivator.CreateInstance() : Activator.CreateInstance(lType));
            lObject.ReadComplex(lRecord);
            return lObject;
        }
    }
}
