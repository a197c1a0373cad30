// Stand-in for the Windows CE imaging declarations (the imaging factory and image COM interfaces)
// that ZENDALIA_Controls.dll carries on the device, with the members GraphicsExtension.DrawPNGImage
// uses. The device creates its factory through COM, which this host lacks; here ImagingFactory
// decodes the image with System.Drawing.
using System;
using System.Drawing;
using System.IO;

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

    public class ImagingFactory : IImagingFactory
    {
        public uint CreateImageFromBuffer(byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image)
        {
            using (MemoryStream stream = new MemoryStream(buffer, 0, (int)size))
            using (Image decoded = System.Drawing.Image.FromStream(stream))
                image = new BitmapImage(new Bitmap(decoded));
            return 0;
        }

        private class BitmapImage : IImage
        {
            private Bitmap bitmap;

            public BitmapImage(Bitmap bitmap)
            {
                this.bitmap = bitmap;
            }

            public uint GetImageInfo(out ImageInfo info)
            {
                info = new ImageInfo { Width = (uint)bitmap.Width, Height = (uint)bitmap.Height };
                return 0;
            }

            public uint Draw(IntPtr hdc, ref Rectangle dstRect, IntPtr srcRect)
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                    g.DrawImage(bitmap, dstRect.X, dstRect.Y, dstRect.Width - dstRect.X, dstRect.Height - dstRect.Y);
                return 0;
            }
        }
    }
}
