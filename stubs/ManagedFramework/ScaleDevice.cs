// Stand-in for the device host's scale driver (CbScale.ScaleDevice) and its value types (ScaleDefinition), which can't
// be had off the device. It serves the scales "A", "B", "C" and "S": each one's weight and status are what a test or
// the host stand-in last set on ScaleDevice.Scales[name]; an unset scale reads 0, stable.
using System.Collections.Generic;

namespace ScaleDefinition
{
    public interface IScaleStatus
    {
        bool InvalidWeight { get; }
        bool UnderWeight { get; }
        bool OverWeight { get; }
        bool StableWeight { get; }
    }

    public class WeightValue
    {
        public float fValue;

        public WeightValue(float value)
        {
            fValue = value;
        }
    }
}

namespace CbScale
{
    using ScaleDefinition;

    public static class ScaleDevice
    {
        /// <summary>One scale of the device: its gross weight, tare and status.</summary>
        public class Scale : IScaleStatus
        {
            public float Gross { get; set; }
            public float Tare { get; set; }
            public bool InvalidWeight { get; set; }
            public bool UnderWeight { get; set; }
            public bool OverWeight { get; set; }
            public bool StableWeight { get; set; }

            public Scale()
            {
                StableWeight = true;
            }
        }

        public static readonly Dictionary<string, Scale> Scales = new Dictionary<string, Scale>
        {
            { "A", new Scale() }, { "B", new Scale() }, { "C", new Scale() }, { "S", new Scale() },
        };

        public static IEnumerable<string> ScaleList()
        {
            return new List<string>(Scales.Keys);
        }

        public static bool ValidName(string name)
        {
            return name != null && Scales.ContainsKey(name);
        }

        public static IScaleStatus GetStatus(string name)
        {
            return Scales[name];
        }

        public static WeightValue GetGross(string name)
        {
            return new WeightValue(Scales[name].Gross);
        }

        public static WeightValue GetNet(string name)
        {
            Scale scale = Scales[name];
            return new WeightValue(scale.Gross - scale.Tare);
        }
    }
}
