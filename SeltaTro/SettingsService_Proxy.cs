using System;
using RemObjects.SDK;

namespace SeltaTro
{
  /// <summary>
  /// Synchronous client for the server's SettingsService: each call sends its request and waits for the reply,
  /// which the channel loads into the same message.
  /// </summary>
  public class SettingsService_Proxy : Proxy, ISettingsService {

    public SettingsService_Proxy(IMessage aMessage, IClientChannel aClientChannel) : base(aMessage, aClientChannel) {
    }

    public SettingsService_Proxy(IRemoteService aRemoteService) : base(aRemoteService) {
    }

    protected override string __GetInterfaceName() {
      return "SettingsService";
    }

    private IMessage Request(string Method) {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(this.__ClientChannel, "CommonLibrary", this.__GetActiveInterfaceName(), Method);
      return __Message;
    }

    private IMessage Request(string Method, string Node, string Key) {
      IMessage __Message = Request(Method);
      __Message.WriteAnsiString("Node", Node);
      __Message.WriteAnsiString("Key", Key);
      return __Message;
    }

    /// <summary>Sends the request; the reply is read from the same message.</summary>
    private IMessage Dispatch(IMessage __Message) {
      __Message.FinalizeMessage();
      this.__ClientChannel.Dispatch(__Message);
      return __Message;
    }

    /// <summary>Sends the request and reads the reply's Result.</summary>
    private T Answer<T>(IMessage __Message, Func<string, T> Read) {
      Dispatch(__Message);
      T __result = Read("Result");
      __Message.Clear();
      return __result;
    }

    public virtual bool ReadBool(string Node, string Key, bool DefaultValue) {
      IMessage __Message = Request("ReadBool", Node, Key);
      __Message.WriteBoolean("DefaultValue", DefaultValue);
      return Answer(__Message, __Message.ReadBoolean);
    }

    public virtual DateTime ReadDateTime(string Node, string Key, DateTime DefaultValue) {
      IMessage __Message = Request("ReadDateTime", Node, Key);
      __Message.WriteDateTime("DefaultValue", DefaultValue);
      return Answer(__Message, __Message.ReadDateTime);
    }

    public virtual double ReadDouble(string Node, string Key, double DefaultValue) {
      IMessage __Message = Request("ReadDouble", Node, Key);
      __Message.WriteDouble("DefaultValue", DefaultValue);
      return Answer(__Message, __Message.ReadDouble);
    }

    public virtual int ReadInt(string Node, string Key, int DefaultValue) {
      IMessage __Message = Request("ReadInt", Node, Key);
      __Message.WriteInt32("DefaultValue", DefaultValue);
      return Answer(__Message, __Message.ReadInt32);
    }

    public virtual string ReadString(string Node, string Key, string DefaultValue) {
      IMessage __Message = Request("ReadString", Node, Key);
      __Message.WriteAnsiString("DefaultValue", DefaultValue);
      return Answer(__Message, __Message.ReadAnsiString);
    }

    public virtual string[] ReadStrings(string Node, string Key, string[] DefaultValues) {
      IMessage __Message = Request("ReadStrings", Node, Key);
      __Message.Write("DefaultValues", DefaultValues, typeof(string[]), StreamingFormat.AnsiString);
      return Answer(__Message, Result => (string[])__Message.Read(Result, typeof(string[]), StreamingFormat.AnsiString));
    }

    public virtual string ReadSettings() {
      IMessage __Message = Request("ReadSettings");
      return Answer(__Message, __Message.ReadAnsiString);
    }

    public virtual void WriteBool(string Node, string Key, bool Value) {
      IMessage __Message = Request("WriteBool", Node, Key);
      __Message.WriteBoolean("Value", Value);
      Dispatch(__Message).Clear();
    }

    public virtual void WriteDateTime(string Node, string Key, DateTime Value) {
      IMessage __Message = Request("WriteDateTime", Node, Key);
      __Message.WriteDateTime("Value", Value);
      Dispatch(__Message).Clear();
    }

    public virtual void WriteDouble(string Node, string Key, double Value) {
      IMessage __Message = Request("WriteDouble", Node, Key);
      __Message.WriteDouble("Value", Value);
      Dispatch(__Message).Clear();
    }

    public virtual void WriteInt(string Node, string Key, int Value) {
      IMessage __Message = Request("WriteInt", Node, Key);
      __Message.WriteInt32("Value", Value);
      Dispatch(__Message).Clear();
    }

    public virtual void WriteSettings(string Settings) {
      IMessage __Message = Request("WriteSettings");
      __Message.WriteAnsiString("Settings", Settings);
      Dispatch(__Message).Clear();
    }

    public virtual void WriteString(string Node, string Key, string Value) {
      IMessage __Message = Request("WriteString", Node, Key);
      __Message.WriteAnsiString("Value", Value);
      Dispatch(__Message).Clear();
    }

    public virtual void WriteStrings(string Node, string Key, string[] Values) {
      IMessage __Message = Request("WriteStrings", Node, Key);
      __Message.Write("Values", Values, typeof(string[]), StreamingFormat.AnsiString);
      Dispatch(__Message).Clear();
    }
  }
}
