/*
 * Carries three integer session-manager settings across a remoting boundary. The Remotable
 * attribute names the companion activator, which lets the framework construct an empty instance
 * before filling it. ReadComplex and WriteComplex move the three values through a Serializer, and
 * the serializer's RecordStrictOrder flag decides the order of the fields.
 */
using System;
using RemObjects.SDK;
using RemObjects.SDK.Types;

namespace RemObjects.SDK.Server.MasterServer
{
  [Remotable(ActivatorClass=typeof(TROSessionManagerConfiguration_Activator))]
  public class TROSessionManagerConfiguration : ComplexType
  {
    private int __MaxSessions;
    private int __SessionDuration;
    private int __MessageDuration;
    public virtual int MaxSessions {
        get {
          return __MaxSessions;
        }
        set {
          __MaxSessions = value;
        }
    }
    public virtual int SessionDuration {
        get {
          return __SessionDuration;
        }
        set {
          __SessionDuration = value;
        }
    }
    public virtual int MessageDuration {
        get {
          return __MessageDuration;
        }
        set {
          __MessageDuration = value;
        }
    }
    /// <summary>
    /// Both branches read the same three named values; only the order differs. Each order matches
    /// the one WriteComplex uses for the same flag. Strict order follows declaration order. The
    /// other order is alphabetical: MaxSessions, MessageDuration, SessionDuration.
    /// </summary>
    public override void ReadComplex(Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder)
      {
        MaxSessions = aSerializer.ReadInt32("MaxSessions");
        SessionDuration = aSerializer.ReadInt32("SessionDuration");
        MessageDuration = aSerializer.ReadInt32("MessageDuration");
      }
      else
      {
        MaxSessions = aSerializer.ReadInt32("MaxSessions");
        MessageDuration = aSerializer.ReadInt32("MessageDuration");
        SessionDuration = aSerializer.ReadInt32("SessionDuration");
      }
    }
    /// <summary>
    /// Keep this order in step with ReadComplex whenever a field is added or renamed, so that both
    /// modes stay symmetric.
    /// </summary>
    public override void WriteComplex(Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder)
      {
        aSerializer.WriteInt32("MaxSessions", MaxSessions);
        aSerializer.WriteInt32("SessionDuration", SessionDuration);
        aSerializer.WriteInt32("MessageDuration", MessageDuration);
      }
      else
      {
        aSerializer.WriteInt32("MaxSessions", MaxSessions);
        aSerializer.WriteInt32("MessageDuration", MessageDuration);
        aSerializer.WriteInt32("SessionDuration", SessionDuration);
      }
    }
    /// <summary>
    /// Leaves all three values at 0 until ReadComplex or the setters fill them.
    /// </summary>
    public TROSessionManagerConfiguration()
    {
    }
  }
  [Activator]
  public class TROSessionManagerConfiguration_Activator : TypeActivator
  {
    public TROSessionManagerConfiguration_Activator()
    {
    }
    public override object CreateInstance()
    {
      // Returns a fresh instance with every field at 0, ready to be filled by deserialization.
      return new TROSessionManagerConfiguration();
    }
  }
}
