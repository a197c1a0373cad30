// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms.LogFont and its enums, which the
// library fills to make a rotated font on the device (GraphicsExtension.CreateRotatedFont). Only the
// members it sets are here. Off the device Draw3DText draws its text unrotated and never makes one.
namespace Microsoft.WindowsCE.Forms
{
    public enum LogFontCharSet : byte { Default = 1 }
    public enum LogFontPrecision : byte { Default = 0 }
    public enum LogFontClipPrecision : byte { Default = 0 }
    public enum LogFontQuality : byte { ClearType = 5 }
    public enum LogFontPitchAndFamily : byte { Default = 0 }

    public class LogFont
    {
        public int Height;
        public int Escapement;
        public int Orientation;
        public LogFontCharSet CharSet;
        public LogFontPrecision OutPrecision;
        public LogFontClipPrecision ClipPrecision;
        public LogFontQuality Quality;
        public LogFontPitchAndFamily PitchAndFamily;
        public string FaceName;
    }
}
