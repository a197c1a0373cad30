using System;
using RemObjects.SDK.Server;
using RemObjects.SDK.Server.ClassFactories;
using SeltaTro.Utility;

namespace SeltaTro
{
    /// <summary>
    /// Serves the device's settings (LocalSettings) to other terminals: one key at a time, or the
    /// whole document, which WriteSettings puts in place of the device's.
    /// </summary>
    [StandardClassFactory]
    [Service(Name = "SettingsService", InvokerClass = typeof(SettingsService_Invoker), ActivatorClass = typeof(SettingsService_Activator))]
    public class SettingsService : Service, ISettingsService
    {
        public bool ReadBool(string Node, string Key, bool DefaultValue)
        {
            return LocalSettings.ReadBool(Node, Key, DefaultValue);
        }

        public DateTime ReadDateTime(string Node, string Key, DateTime DefaultValue)
        {
            return LocalSettings.ReadDateTime(Node, Key, DefaultValue);
        }

        public double ReadDouble(string Node, string Key, double DefaultValue)
        {
            return LocalSettings.ReadDouble(Node, Key, DefaultValue);
        }

        public int ReadInt(string Node, string Key, int DefaultValue)
        {
            return LocalSettings.ReadInt(Node, Key, DefaultValue);
        }

        public string ReadString(string Node, string Key, string DefaultValue)
        {
            return LocalSettings.ReadString(Node, Key, DefaultValue);
        }

        public string[] ReadStrings(string Node, string Key, string[] DefaultValues)
        {
            return LocalSettings.ReadStrings(Node, Key, DefaultValues);
        }

        public void WriteBool(string Node, string Key, bool Value)
        {
            LocalSettings.WriteBool(Node, Key, Value);
        }

        public void WriteDateTime(string Node, string Key, DateTime Value)
        {
            LocalSettings.WriteDateTime(Node, Key, Value);
        }

        public void WriteDouble(string Node, string Key, double Value)
        {
            LocalSettings.WriteDouble(Node, Key, Value);
        }

        public void WriteInt(string Node, string Key, int Value)
        {
            LocalSettings.WriteInt(Node, Key, Value);
        }

        public string ReadSettings()
        {
            return LocalSettings.ReadSettings();
        }

        public void WriteSettings(string Settings)
        {
            LocalSettings.ApplySettings(Settings);
        }

        public void WriteString(string Node, string Key, string Value)
        {
            LocalSettings.WriteString(Node, Key, Value);
        }

        public void WriteStrings(string Node, string Key, string[] Values)
        {
            LocalSettings.WriteStrings(Node, Key, Values);
        }
    }
}
