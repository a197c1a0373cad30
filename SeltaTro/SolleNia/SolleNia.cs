using System;
using RemObjects.SDK;
using RemObjects.SDK.Types;
using System.Reflection;

namespace SeltaTro.SolleNia
{
  [Remotable(ActivatorClass=typeof(CustomerStruct_Activator))]
  [Obfuscation(Exclude=true)]
  public class CustomerStruct : ComplexType
  {
    private string __Oid;
    private string __CompanyName;
    private string __CustomerName;
    private string __StreetAddress;
    private string __City;
    private string __StateOrProvince;
    private string __PostalZipCode;
    private string __PhoneNumber;
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string Oid
    {
      get
      {
          return __Oid;
      }
      set
      {
          __Oid = value;
          TriggerPropertyChanged("Oid");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string CompanyName
    {
      get
      {
          return __CompanyName;
      }
      set
      {
          __CompanyName = value;
          TriggerPropertyChanged("CompanyName");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string CustomerName
    {
      get
      {
          return __CustomerName;
      }
      set
      {
          __CustomerName = value;
          TriggerPropertyChanged("CustomerName");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string StreetAddress
    {
      get
      {
          return __StreetAddress;
      }
      set
      {
          __StreetAddress = value;
          TriggerPropertyChanged("StreetAddress");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string City
    {
      get
      {
          return __City;
      }
      set
      {
          __City = value;
          TriggerPropertyChanged("City");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string StateOrProvince
    {
      get
      {
          return __StateOrProvince;
      }
      set
      {
          __StateOrProvince = value;
          TriggerPropertyChanged("StateOrProvince");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string PostalZipCode
    {
      get
      {
          return __PostalZipCode;
      }
      set
      {
          __PostalZipCode = value;
          TriggerPropertyChanged("PostalZipCode");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string PhoneNumber
    {
      get
      {
          return __PhoneNumber;
      }
      set
      {
          __PhoneNumber = value;
          TriggerPropertyChanged("PhoneNumber");
      }
    }
  
    #region RemObjects internal implementation - do not touch!
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        Oid = aSerializer.ReadAnsiString("Oid");
        CompanyName = aSerializer.ReadAnsiString("CompanyName");
        CustomerName = aSerializer.ReadAnsiString("CustomerName");
        StreetAddress = aSerializer.ReadAnsiString("StreetAddress");
        City = aSerializer.ReadAnsiString("City");
        StateOrProvince = aSerializer.ReadAnsiString("StateOrProvince");
        PostalZipCode = aSerializer.ReadAnsiString("PostalZipCode");
        PhoneNumber = aSerializer.ReadAnsiString("PhoneNumber");
      } 
      else 
      {
        City = aSerializer.ReadAnsiString("City");
        CompanyName = aSerializer.ReadAnsiString("CompanyName");
        CustomerName = aSerializer.ReadAnsiString("CustomerName");
        Oid = aSerializer.ReadAnsiString("Oid");
        PhoneNumber = aSerializer.ReadAnsiString("PhoneNumber");
        PostalZipCode = aSerializer.ReadAnsiString("PostalZipCode");
        StateOrProvince = aSerializer.ReadAnsiString("StateOrProvince");
        StreetAddress = aSerializer.ReadAnsiString("StreetAddress");
      }
    }
    
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.WriteAnsiString("CompanyName", CompanyName);
        aSerializer.WriteAnsiString("CustomerName", CustomerName);
        aSerializer.WriteAnsiString("StreetAddress", StreetAddress);
        aSerializer.WriteAnsiString("City", City);
        aSerializer.WriteAnsiString("StateOrProvince", StateOrProvince);
        aSerializer.WriteAnsiString("PostalZipCode", PostalZipCode);
        aSerializer.WriteAnsiString("PhoneNumber", PhoneNumber);
      } 
      else 
      {
        aSerializer.WriteAnsiString("City", City);
        aSerializer.WriteAnsiString("CompanyName", CompanyName);
        aSerializer.WriteAnsiString("CustomerName", CustomerName);
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.WriteAnsiString("PhoneNumber", PhoneNumber);
        aSerializer.WriteAnsiString("PostalZipCode", PostalZipCode);
        aSerializer.WriteAnsiString("StateOrProvince", StateOrProvince);
        aSerializer.WriteAnsiString("StreetAddress", StreetAddress);
      }
    }
    #endregion
    }
    
    [Activator]
    [Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class CustomerStruct_Activator : TypeActivator
    {
      public override object CreateInstance() { return new CustomerStruct(); }
    }
    
  [Remotable(ActivatorClass=typeof(ProductStruct_Activator))]
  [Obfuscation(Exclude=true)]
  public class ProductStruct : ComplexType
  {
    private string __Oid;
    private string __Name;
    private decimal __UnitPrice;
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string Oid
    {
      get
      {
          return __Oid;
      }
      set
      {
          __Oid = value;
          TriggerPropertyChanged("Oid");
      }
    }
  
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
          TriggerPropertyChanged("Name");
      }
    }
  
    [StreamAs(StreamingFormat.Decimal)]
    public virtual decimal UnitPrice
    {
      get
      {
          return __UnitPrice;
      }
      set
      {
          __UnitPrice = value;
          TriggerPropertyChanged("UnitPrice");
      }
    }
  
    #region RemObjects internal implementation - do not touch!
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        Oid = aSerializer.ReadAnsiString("Oid");
        Name = aSerializer.ReadAnsiString("Name");
        UnitPrice = aSerializer.ReadDecimal("UnitPrice");
      } 
      else 
      {
        Name = aSerializer.ReadAnsiString("Name");
        Oid = aSerializer.ReadAnsiString("Oid");
        UnitPrice = aSerializer.ReadDecimal("UnitPrice");
      }
    }
    
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.WriteAnsiString("Name", Name);
        aSerializer.WriteDecimal("UnitPrice", UnitPrice);
      } 
      else 
      {
        aSerializer.WriteAnsiString("Name", Name);
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.WriteDecimal("UnitPrice", UnitPrice);
      }
    }
    #endregion
    }
    
    [Activator]
    [Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class ProductStruct_Activator : TypeActivator
    {
      public override object CreateInstance() { return new ProductStruct(); }
    }
    
  [Remotable(ActivatorClass=typeof(HaulerStruct_Activator))]
  [Obfuscation(Exclude=true)]
  public class HaulerStruct : ComplexType
  {
    private string __Oid;
    private string __StreetAddress;
    private string __City;
    private string __StateOrProvince;
    private string __PostalZipCode;
    private string __PhoneNumber;
    private string __CompanyName;
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string Oid
    {
      get
      {
          return __Oid;
      }
      set
      {
          __Oid = value;
          TriggerPropertyChanged("Oid");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string StreetAddress
    {
      get
      {
          return __StreetAddress;
      }
      set
      {
          __StreetAddress = value;
          TriggerPropertyChanged("StreetAddress");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string City
    {
      get
      {
          return __City;
      }
      set
      {
          __City = value;
          TriggerPropertyChanged("City");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string StateOrProvince
    {
      get
      {
          return __StateOrProvince;
      }
      set
      {
          __StateOrProvince = value;
          TriggerPropertyChanged("StateOrProvince");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string PostalZipCode
    {
      get
      {
          return __PostalZipCode;
      }
      set
      {
          __PostalZipCode = value;
          TriggerPropertyChanged("PostalZipCode");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string PhoneNumber
    {
      get
      {
          return __PhoneNumber;
      }
      set
      {
          __PhoneNumber = value;
          TriggerPropertyChanged("PhoneNumber");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string CompanyName
    {
      get
      {
          return __CompanyName;
      }
      set
      {
          __CompanyName = value;
          TriggerPropertyChanged("CompanyName");
      }
    }
  
    #region RemObjects internal implementation - do not touch!
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        Oid = aSerializer.ReadAnsiString("Oid");
        StreetAddress = aSerializer.ReadAnsiString("StreetAddress");
        City = aSerializer.ReadAnsiString("City");
        StateOrProvince = aSerializer.ReadAnsiString("StateOrProvince");
        PostalZipCode = aSerializer.ReadAnsiString("PostalZipCode");
        PhoneNumber = aSerializer.ReadAnsiString("PhoneNumber");
        CompanyName = aSerializer.ReadAnsiString("CompanyName");
      } 
      else 
      {
        City = aSerializer.ReadAnsiString("City");
        CompanyName = aSerializer.ReadAnsiString("CompanyName");
        Oid = aSerializer.ReadAnsiString("Oid");
        PhoneNumber = aSerializer.ReadAnsiString("PhoneNumber");
        PostalZipCode = aSerializer.ReadAnsiString("PostalZipCode");
        StateOrProvince = aSerializer.ReadAnsiString("StateOrProvince");
        StreetAddress = aSerializer.ReadAnsiString("StreetAddress");
      }
    }
    
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.WriteAnsiString("StreetAddress", StreetAddress);
        aSerializer.WriteAnsiString("City", City);
        aSerializer.WriteAnsiString("StateOrProvince", StateOrProvince);
        aSerializer.WriteAnsiString("PostalZipCode", PostalZipCode);
        aSerializer.WriteAnsiString("PhoneNumber", PhoneNumber);
        aSerializer.WriteAnsiString("CompanyName", CompanyName);
      } 
      else 
      {
        aSerializer.WriteAnsiString("City", City);
        aSerializer.WriteAnsiString("CompanyName", CompanyName);
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.WriteAnsiString("PhoneNumber", PhoneNumber);
        aSerializer.WriteAnsiString("PostalZipCode", PostalZipCode);
        aSerializer.WriteAnsiString("StateOrProvince", StateOrProvince);
        aSerializer.WriteAnsiString("StreetAddress", StreetAddress);
      }
    }
    #endregion
    }
    
    [Activator]
    [Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class HaulerStruct_Activator : TypeActivator
    {
      public override object CreateInstance() { return new HaulerStruct(); }
    }
    
  [Remotable(ActivatorClass=typeof(TruckStruct_Activator))]
  [Obfuscation(Exclude=true)]
  public class TruckStruct : ComplexType
  {
    private string __Oid;
    private string __TruckNumber;
    private double __Tare;
    private bool __KeyedTare;
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string Oid
    {
      get
      {
          return __Oid;
      }
      set
      {
          __Oid = value;
          TriggerPropertyChanged("Oid");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string TruckNumber
    {
      get
      {
          return __TruckNumber;
      }
      set
      {
          __TruckNumber = value;
          TriggerPropertyChanged("TruckNumber");
      }
    }
  
    public virtual double Tare
    {
      get
      {
          return __Tare;
      }
      set
      {
          __Tare = value;
          TriggerPropertyChanged("Tare");
      }
    }
  
    public virtual bool KeyedTare
    {
      get
      {
          return __KeyedTare;
      }
      set
      {
          __KeyedTare = value;
          TriggerPropertyChanged("KeyedTare");
      }
    }
  
    #region RemObjects internal implementation - do not touch!
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        Oid = aSerializer.ReadAnsiString("Oid");
        TruckNumber = aSerializer.ReadAnsiString("TruckNumber");
        Tare = aSerializer.ReadDouble("Tare");
        KeyedTare = aSerializer.ReadBoolean("KeyedTare");
      } 
      else 
      {
        KeyedTare = aSerializer.ReadBoolean("KeyedTare");
        Oid = aSerializer.ReadAnsiString("Oid");
        Tare = aSerializer.ReadDouble("Tare");
        TruckNumber = aSerializer.ReadAnsiString("TruckNumber");
      }
    }
    
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.WriteAnsiString("TruckNumber", TruckNumber);
        aSerializer.WriteDouble("Tare", Tare);
        aSerializer.WriteBoolean("KeyedTare", KeyedTare);
      } 
      else 
      {
        aSerializer.WriteBoolean("KeyedTare", KeyedTare);
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.WriteDouble("Tare", Tare);
        aSerializer.WriteAnsiString("TruckNumber", TruckNumber);
      }
    }
    #endregion
    }
    
    [Activator]
    [Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class TruckStruct_Activator : TypeActivator
    {
      public override object CreateInstance() { return new TruckStruct(); }
    }
    
  [Remotable(ActivatorClass=typeof(InboundStruct_Activator))]
  [Obfuscation(Exclude=true)]
  public class InboundStruct : ComplexType
  {
    private CustomerStruct __Customer;
    private HaulerStruct __Hauler;
    private ProductStruct __Product;
    private DateTime __TimeIn;
    private TruckStruct __Truck;
    private string __TruckNo;
    private double __WeightIn;
    private string __Oid;
    private DriverStruct __Driver;
    private string __Trailer;
    private string __PurchaseOrder;
  
    public virtual CustomerStruct Customer
    {
      get
      {
          return __Customer;
      }
      set
      {
          __Customer = value;
          TriggerPropertyChanged("Customer");
      }
    }

    public virtual HaulerStruct Hauler
    {
      get
      {
          return __Hauler;
      }
      set
      {
          __Hauler = value;
          TriggerPropertyChanged("Hauler");
      }
    }

    public virtual ProductStruct Product
    {
      get
      {
          return __Product;
      }
      set
      {
          __Product = value;
          TriggerPropertyChanged("Product");
      }
    }

    public virtual DateTime TimeIn
    {
      get
      {
          return __TimeIn;
      }
      set
      {
          __TimeIn = value;
          TriggerPropertyChanged("TimeIn");
      }
    }

    public virtual TruckStruct Truck
    {
      get
      {
          return __Truck;
      }
      set
      {
          __Truck = value;
          TriggerPropertyChanged("Truck");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string TruckNo
    {
      get
      {
          return __TruckNo;
      }
      set
      {
          __TruckNo = value;
          TriggerPropertyChanged("TruckNo");
      }
    }
  
    public virtual double WeightIn
    {
      get
      {
          return __WeightIn;
      }
      set
      {
          __WeightIn = value;
          TriggerPropertyChanged("WeightIn");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string Oid
    {
      get
      {
          return __Oid;
      }
      set
      {
          __Oid = value;
          TriggerPropertyChanged("Oid");
      }
    }

    public virtual DriverStruct Driver
    {
      get
      {
          return __Driver;
      }
      set
      {
          __Driver = value;
          TriggerPropertyChanged("Driver");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string Trailer
    {
      get
      {
          return __Trailer;
      }
      set
      {
          __Trailer = value;
          TriggerPropertyChanged("Trailer");
      }
    }
  
    [StreamAs(StreamingFormat.AnsiString)]
    public virtual string PurchaseOrder
    {
      get
      {
          return __PurchaseOrder;
      }
      set
      {
          __PurchaseOrder = value;
          TriggerPropertyChanged("PurchaseOrder");
      }
    }
  
    #region RemObjects internal implementation - do not touch!
    public override void ReadComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        Customer = (CustomerStruct)aSerializer.Read("Customer", typeof(CustomerStruct), StreamingFormat.Default);
        Hauler = (HaulerStruct)aSerializer.Read("Hauler", typeof(HaulerStruct), StreamingFormat.Default);
        Product = (ProductStruct)aSerializer.Read("Product", typeof(ProductStruct), StreamingFormat.Default);
        TimeIn = aSerializer.ReadDateTime("TimeIn");
        Truck = (TruckStruct)aSerializer.Read("Truck", typeof(TruckStruct), StreamingFormat.Default);
        TruckNo = aSerializer.ReadAnsiString("TruckNo");
        WeightIn = aSerializer.ReadDouble("WeightIn");
        Oid = aSerializer.ReadAnsiString("Oid");
        Driver = (DriverStruct)aSerializer.Read("Driver", typeof(DriverStruct), StreamingFormat.Default);
        Trailer = aSerializer.ReadAnsiString("Trailer");
        PurchaseOrder = aSerializer.ReadAnsiString("PurchaseOrder");
      } 
      else 
      {
        Customer = (CustomerStruct)aSerializer.Read("Customer", typeof(CustomerStruct), StreamingFormat.Default);
        Driver = (DriverStruct)aSerializer.Read("Driver", typeof(DriverStruct), StreamingFormat.Default);
        Hauler = (HaulerStruct)aSerializer.Read("Hauler", typeof(HaulerStruct), StreamingFormat.Default);
        Oid = aSerializer.ReadAnsiString("Oid");
        Product = (ProductStruct)aSerializer.Read("Product", typeof(ProductStruct), StreamingFormat.Default);
        PurchaseOrder = aSerializer.ReadAnsiString("PurchaseOrder");
        TimeIn = aSerializer.ReadDateTime("TimeIn");
        Trailer = aSerializer.ReadAnsiString("Trailer");
        Truck = (TruckStruct)aSerializer.Read("Truck", typeof(TruckStruct), StreamingFormat.Default);
        TruckNo = aSerializer.ReadAnsiString("TruckNo");
        WeightIn = aSerializer.ReadDouble("WeightIn");
      }
    }
    
    public override void WriteComplex(RemObjects.SDK.Serializer aSerializer)
    {
      if (aSerializer.RecordStrictOrder) 
      {
        aSerializer.Write("Customer", Customer, typeof(CustomerStruct), StreamingFormat.Default);
        aSerializer.Write("Hauler", Hauler, typeof(HaulerStruct), StreamingFormat.Default);
        aSerializer.Write("Product", Product, typeof(ProductStruct), StreamingFormat.Default);
        aSerializer.WriteDateTime("TimeIn", TimeIn);
        aSerializer.Write("Truck", Truck, typeof(TruckStruct), StreamingFormat.Default);
        aSerializer.WriteAnsiString("TruckNo", TruckNo);
        aSerializer.WriteDouble("WeightIn", WeightIn);
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.Write("Driver", Driver, typeof(DriverStruct), StreamingFormat.Default);
        aSerializer.WriteAnsiString("Trailer", Trailer);
        aSerializer.WriteAnsiString("PurchaseOrder", PurchaseOrder);
      } 
      else 
      {
        aSerializer.Write("Customer", Customer, typeof(CustomerStruct), StreamingFormat.Default);
        aSerializer.Write("Driver", Driver, typeof(DriverStruct), StreamingFormat.Default);
        aSerializer.Write("Hauler", Hauler, typeof(HaulerStruct), StreamingFormat.Default);
        aSerializer.WriteAnsiString("Oid", Oid);
        aSerializer.Write("Product", Product, typeof(ProductStruct), StreamingFormat.Default);
        aSerializer.WriteAnsiString("PurchaseOrder", PurchaseOrder);
        aSerializer.WriteDateTime("TimeIn", TimeIn);
        aSerializer.WriteAnsiString("Trailer", Trailer);
        aSerializer.Write("Truck", Truck, typeof(TruckStruct), StreamingFormat.Default);
        aSerializer.WriteAnsiString("TruckNo", TruckNo);
        aSerializer.WriteDouble("WeightIn", WeightIn);
      }
    }
    #endregion
    }
    
    [Activator]
    [Obfuscation(Exclude=true, ApplyToMembers=false)]
    public class InboundStruct_Activator : TypeActivator
    {
      public override object CreateInstance() { return new InboundStruct(); }
    }
}
