// Stand-in for the Windows CE imaging declarations (the imaging factory and image COM interfaces)
// that ZENDALIA_Controls.dll carries on the device, with the members GraphicsExtension.DrawPNGImage
// and EditBox use.
using System;
using System.Drawing;

namespace SeltaTro.Controls
{
    public enum BufferDisposalFlag { BufferDisposalFlagNone }
    public enum SourceAlphaTransparency : byte { Default = 255 }
    public enum ImageAlphaFormat : byte { SourceAlphaIndependant = 0 }

    public struct ImageInfo
    {
        public uint Width;
        public uint Height;
    }

    public interface IImage
    {
        uint GetImageInfo(out ImageInfo info);
        /// <summary>dstRect holds the left, top, right and bottom edges, not a size.</summary>
        uint Draw(IntPtr hdc, ref Rectangle dstRect, IntPtr srcRect);
    }

    public interface IImagingFactory
    {
        uint CreateImageFromBuffer(byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image);
    }
}
