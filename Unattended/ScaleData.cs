/*
 * Defines a remotable record that holds an identifier, a name and a weight as text, together with
 * an activator that returns blank instances. Each property setter raises a change notification, so
 * reading a record from a stream notifies once per field. ReadComplex and WriteComplex use the
 * same field order for each setting: Oid, Name, Weight under strict ordering, and Name, Oid,
 * Weight otherwise.
 */
namespace Unattended
{
  using System.Reflection;
  using RemObjects.SDK.Types;
  using RemObjects.SDK;
  using System;

  /// <summary>
  /// object from class ScaleData
  /// </summary>
  [Obfuscation( Exclude = true )]
  [RemObjects.SDK.RemotableAttribute( ActivatorClass = typeof( ScaleData_Activator ) )]
  public class ScaleData : RemObjects.SDK.Types.ComplexType
  {
    private Int32 __Oid;
    private String __Name;
    private String __Weight;

    public virtual Int32 Oid
    {
      get
      {
        return __Oid;
      }
      set
      {
        __Oid = value;
        // The notification is raised even when the new value equals the old one, because no
        // comparison is made.
        TriggerPropertyChanged( "Oid" );
      }
    }

    [RemObjects.SDK.StreamAsAttribute( RemObjects.SDK.StreamingFormat.UTF8 )]
    public virtual String Name
    {
      get
      {
        return __Name;
      }
      set
      {
        __Name = value;
        TriggerPropertyChanged( "Name" );
      }
    }

    [RemObjects.SDK.StreamAsAttribute( RemObjects.SDK.StreamingFormat.UTF8 )]
    public virtual String Weight
    {
      get
      {
        return __Weight;
      }
      set
      {
        __Weight = value;
        TriggerPropertyChanged( "Weight" );
      }
    }

    public override void ReadComplex( RemObjects.SDK.Serializer aSerializer )
    {
      // The strict branch follows declaration order, and the other branch follows alphabetical
      // order of field name. Each branch must stay in step with the matching branch in
      // WriteComplex.
      if (aSerializer.RecordStrictOrder)
      {
        Oid = aSerializer.ReadInt32( "Oid" );
        // Name and Weight travel as UTF8 strings, as their StreamAs attributes declare.
        Name = aSerializer.ReadUtf8String( "Name" );
        Weight = aSerializer.ReadUtf8String( "Weight" );
      }
      else
      {
        Name = aSerializer.ReadUtf8String( "Name" );
        Oid = aSerializer.ReadInt32( "Oid" );
        Weight = aSerializer.ReadUtf8String( "Weight" );
      }
    }

    public override void WriteComplex( RemObjects.SDK.Serializer aSerializer )
    {
      if (aSerializer.RecordStrictOrder)
      {
        aSerializer.WriteInt32( "Oid", Oid );
        aSerializer.WriteUtf8String( "Name", Name );
        aSerializer.WriteUtf8String( "Weight", Weight );
      }
      else
      {
        aSerializer.WriteUtf8String( "Name", Name );
        aSerializer.WriteInt32( "Oid", Oid );
        aSerializer.WriteUtf8String( "Weight", Weight );
      }
    }

  }

  /// <summary>
  /// Activator for ScaleData
  /// </summary>
  [Obfuscation( Exclude = true, ApplyToMembers = false )]
  [ActivatorAttribute]
  public class ScaleData_Activator : TypeActivator
  {
    /// <summary>
    /// Returns a new instance with default field values.
    /// </summary>
    public override Object CreateInstance()
    {
      return new ScaleData();
    }

  }

}
