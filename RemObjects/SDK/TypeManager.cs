/*
 * Maps type names read from streams to runtime types and builds instances of them. FindAnyType
 * resolves the standard names case-insensitively and otherwise falls back to FindType. FindType
 * checks a name cache, then derives array types from element names, then scans the registered
 * assemblies for a Remotable type with that simple name. Found types are cached along with an
 * optional activator taken from the Remotable attribute. CreateInstanceOfType uses that activator
 * when there is one and Activator.CreateInstance otherwise.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RemObjects.SDK {
  public class TypeManager {
    /// <summary>
    /// Cache from exact, case-sensitive name to type; it is also the lock object used when reading
    /// the activator table.
    /// </summary>
    static Dictionary<String, Type> fTypes = new Dictionary<String, Type>();
    static Dictionary<Type, TypeActivator> fTypeActivators = new Dictionary<Type, TypeActivator>();
    public static String[] StandardTypes = new String[] { "Binary", "Boolean", "Currency", "DateTime", "Double", "Integer", "Int64", "String", "Utf8String", "Variant", "WideString" };
    public static Type FindAnyType(string aTypeName) {
      if (String.IsNullOrEmpty(aTypeName))
        return null;

      // Case is ignored only here. "INTEGER" gives Int32, but a non-standard name goes on to
      // FindType, which compares names exactly.
      switch (aTypeName.ToLower()) {
        case "binary": return typeof(RemObjects.SDK.Types.Binary);
        case "boolean": return typeof(Boolean);
        case "currency": return typeof(Decimal);
        case "datetime": return typeof(DateTime);
        case "double": return typeof(Double);
        case "integer": return typeof(Int32);
        case "int64": return typeof(Int64);
        case "variant": return typeof(Object);
        case "string":
        case "ansistring":
        case "utf8string":
        case "widestring": return typeof(String);
      }
      return FindType(aTypeName);
    }

    public static TypeActivator FindTypeActivator(Type aType) {
      lock (fTypes) {
        if (fTypeActivators.ContainsKey(aType))
          return fTypeActivators[aType];
      }
      return null;
    }
    [Obsolete("Mistyped method - use CreateInstanceOfType instead")]
    public static object CreateInstaneOfType(string aClassName) {
      return CreateInstanceOfType(aClassName);
    }

    public static object CreateInstanceOfType(string aClassName) {
      Type lType = FindType(aClassName);
      // An unknown name throws here, whereas FindType returns null.
      if (lType == null)
        throw new Exception("Unknown class '" + aClassName + "' found in stream.");
      TypeActivator lActivator = FindTypeActivator(lType);
      if (lActivator != null)
        return lActivator.CreateInstance();
      else
        return Activator.CreateInstance(lType);
    }

    public static Type FindType(string aTypeName) {

      lock (fTypes) {
        if (fTypes.ContainsKey(aTypeName))
          return fTypes[aTypeName];
      }

      lock (fTypes) {
        if (fTypes.ContainsKey(aTypeName))
          return fTypes[aTypeName];

        // Array names come in three forms. "IntegerArray", "Integer[]" and "array of Integer" each
        // give "Integer", which FindAnyType resolves to Int32; the Int32[] type is then cached
        // under the full name. The nested call may re-enter this lock, which Monitor allows on the
        // same thread.
        String lTypeName = GetArrayElementTypeName(aTypeName);
        // if it's an array
        if (lTypeName != null) {
          var lElementType = FindAnyType(lTypeName);
          if (lElementType == null) return null;
          // An empty array is created only to obtain its runtime type.
          Type lType = Array.CreateInstance(lElementType, 0).GetType();
          InternalAddType(aTypeName, lType, null);
          return lType;
        }

        // Reached only for non-array names that are not in the cache; with no registered assembly
        // the lookup throws.
        if (fTypeAssemblies == null || fTypeAssemblies.Count == 0)
          throw new Exception("TypeManager.TypeAssemblies are not assigned.");

        foreach (Assembly tmpAsm in TypeAssemblies) {
          foreach (Type type in tmpAsm.GetTypes()) {
            Type t = type;

            // Matches on simple Name, not full name, so the first Remotable type with that name
            // wins, in assembly list order.
            if (t.Name == aTypeName && t.IsDefined(typeof(RemotableAttribute), true)) {
              InternalAddType(aTypeName, type, InternalGetTypeActivator(t));
              return type;
            }
          }
        }
      }
      return null;
    }


    static TypeManager() {
      // Registers the executing assembly so lookups have at least one assembly to scan.
      TypeAssemblies.Add(Assembly.GetExecutingAssembly());
    }

    [Obsolete("Use TypeAssemblies collection, instead.")]
    public static Assembly TypesAssembly {
      get {
        // The getter returns the first registered assembly, and the setter appends instead of
        // replacing.
        if (TypeAssemblies.Count > 0)
          return TypeAssemblies[0];
        return null;
      }
      set {
        TypeAssemblies.Add(value);
      }
    }

    private static List<Assembly> fTypeAssemblies;
    public static List<Assembly> TypeAssemblies {
      get {
        if (fTypeAssemblies == null)
          fTypeAssemblies = new List<Assembly>();
        return fTypeAssemblies;
      }
    }

    public static void AddType(Type aType) {
      AddType(aType, InternalGetTypeActivator(aType));
    }

    public static void AddType(Type aType, TypeActivator aTypeActivator) {
      lock (fTypes) {
        InternalAddType(aType.Name, aType, aTypeActivator);
      }
    }

    public static Type GetType(string aTypeName) {
      Type result = FindType(aTypeName);
      if (result == null)
        throw new Exception(String.Format("Type {0} not found.", aTypeName));
      return result;
    }

    public static void OverrideType(string aTypeName, Type aType) {
      // Sets the mapping directly, skipping the duplicate check in InternalAddType and leaving
      // activators unchanged.
      fTypes[aTypeName] = aType;
    }

    private static void InternalAddType(string aTypeName, Type aType, TypeActivator aTypeActivator) {
      // Callers hold the fTypes lock. A duplicate name throws, and an activator is kept only for
      // the first registration of a type, so one type registered under several names shares one
      // activator.
      if (fTypes.ContainsKey(aTypeName))
        throw new ArgumentException(String.Format("Type {0} is already registered", aTypeName), "aType");
      fTypes.Add(aTypeName, aType);
      if (aTypeActivator != null) if (!fTypeActivators.ContainsKey(aType)) fTypeActivators.Add(aType, aTypeActivator);
    }

    private static TypeActivator InternalGetTypeActivator(Type aType) {
      Object[] lAttributes = aType.GetCustomAttributes(typeof(RemotableAttribute), true);
      Type lActivatorType = lAttributes.Length > 0 ? ((RemotableAttribute)lAttributes[0]).ActivatorClass : null;
      // Builds a new activator from ActivatorClass on each call; returns null when the attribute
      // is absent or names no class.
      return lActivatorType != null ? (TypeActivator)Activator.CreateInstance(lActivatorType) : null;
    }

    private static String GetArrayElementTypeName(String aTypeName) {
      // The "Array" suffix is matched case-insensitively. A name that is exactly "Array" gives an
      // empty element name; FindAnyType maps that to null, so FindType returns null.
      if (aTypeName.EndsWith("Array", StringComparison.OrdinalIgnoreCase)) return aTypeName.Substring(0, aTypeName.Length - 5);
      else if (aTypeName.EndsWith("[]")) return aTypeName.Substring(0, aTypeName.Length - 2);
      else if (aTypeName.StartsWith("array of ", StringComparison.OrdinalIgnoreCase)) return aTypeName.Substring(9);
      else return null;
    }
  }
}
