/*
 * Base driver for a receipt printer reached through a Printer object. Subclasses override the
 * empty virtual hooks for printing, status and incoming characters, and this class supplies image
 * and PDF417 printing. A status check is a handshake: a subclass's CheckStatus calls
 * RequestStatus, which sends the request and blocks until ProcessCharacter has parsed the answer,
 * set the flags and called StatusAnswered, or until StatusTimeout passes. Images go from a file or
 * an Image, scaled to the requested size, through GetBitmapData's dots into RenderLogo's bands.
 * GetEpsonBitmap and SaveEpsonImage wrap those bands in reset and cut commands, either for sending
 * now or for storing as an .eps file that PrintEpsonImage sends later.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Drawing.Printing;
using System.Text;
using System.Threading;

namespace SeltaTro.Serial
{
    public class PrinterDriver : IDisposable
    {
        private Printer _Printer;
        private bool _IsOnline;
        private bool _IsPaperJammed;
        private bool _IsPaperLow;
        private bool _IsPaperOut;
        private bool _IsTicketPresent;
        /// <summary>
        /// Starts unsignalled. StatusAnswered sets it, and it resets by itself when RequestStatus's
        /// wait takes the signal.
        /// </summary>
        private AutoResetEvent _StatusAnswered = new AutoResetEvent(false);

        /// <summary>
        /// How long CheckStatus waits for the printer's answer, in milliseconds.
        /// </summary>
        protected const int StatusTimeout = 500;

        public PrinterDriver(Printer printer)
        {
            _Printer = printer;
            IsOnline = false;
            IsPaperJammed = false;
            IsPaperLow = false;
            IsPaperOut = false;
            IsTicketPresent = false;
        }

        /// <summary>
        /// Empty here; it is virtual so that a subclass holding resources can release them.
        /// </summary>
        public virtual void Dispose()
        {
        }

        #region Properties

        public bool IsOnline { get { return _IsOnline; } protected set { _IsOnline = value; } }
        public bool IsPaperJammed { get { return _IsPaperJammed; } protected set { _IsPaperJammed = value; } }
        public bool IsPaperLow { get { return _IsPaperLow; } protected set { _IsPaperLow = value; } }
        public bool IsPaperOut { get { return _IsPaperOut; } protected set { _IsPaperOut = value; } }
        public bool IsTicketPresent { get { return _IsTicketPresent; } protected set { _IsTicketPresent = value; } }

        public Printer Printer { get { return _Printer; } }
        #endregion

        #region Class Function Overrides

        public virtual void BeginPrint()
        {
        }

        public virtual void EndOfPage()
        {
        }

        public virtual void EndPrint()
        {
        }

        public virtual void ProcessCharacter(char c)
        {
        }

        public virtual void CheckStatus()
        {
        }

        /// <summary>
        /// Sends the model's status request and waits until ProcessCharacter calls StatusAnswered.
        /// A printer that gives no answer within StatusTimeout is taken as reporting no paper
        /// trouble, so printing goes on.
        /// </summary>
        protected void RequestStatus(string request)
        {
            // Clearing the event before sending stops a late answer from an earlier timed-out wait
            // from ending this wait at once with stale flags.
            _StatusAnswered.Reset();
            Printer.Send(request);
            if (!_StatusAnswered.WaitOne(StatusTimeout, false))
            {
                // Only these three flags change on timeout; IsPaperJammed and IsTicketPresent keep
                // their last values.
                IsOnline = false;
                IsPaperLow = false;
                IsPaperOut = false;
            }
        }

        protected void StatusAnswered()
        {
            _StatusAnswered.Set();
        }

        /// <summary>
        /// Stretches the whole source image into a new Width by Height bitmap, so the aspect ratio
        /// follows the arguments, not the image. A null image or a size that is not positive prints
        /// nothing.
        /// </summary>
        public virtual void PrintImage(Image Image, int Width, int Height)
        {
            if (Image == null || Width <= 0 || Height <= 0)
                return;

            using (var bmp = new Bitmap(Width, Height))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.DrawImage(Image, new Rectangle(0, 0, Width, Height),
                        new Rectangle(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel);

                    PrintImage(bmp);
                }
            }
        }

        /// <summary>
        /// Prints the bitmap at its own size; GetEpsonBitmap adds the reset and the cut.
        /// </summary>
        public virtual void PrintImage(Bitmap Image)
        {
            byte[] bb = GetEpsonBitmap(Image);
            Printer.Send(bb);
        }

        public virtual void PrintImage(string FileName, int Width, int Height)
        {
            string Path = FileName;
            // A bare file name is looked up in the device's image folder, and a name with any
            // directory part is used as given. A missing file prints nothing.
            if (String.IsNullOrEmpty(System.IO.Path.GetDirectoryName(Path)))
                Path = String.Format(@"\NAND_Flash\Extern\Images\{0}", Path);

            if (File.Exists(Path))
            {
                // A pre-rendered .eps file next to the image, such as SaveEpsonImage writes, is
                // sent as it is and takes precedence, so Width and Height do not apply to it.
                string epsonPath = System.IO.Path.ChangeExtension(Path, ".eps");
                if (File.Exists(epsonPath))
                    PrintEpsonImage(epsonPath);
                else
                {
                    using (var bmp = new Bitmap(Path))
                    {
                        PrintImage(bmp, Width, Height);
                    }
                }
            }
        }

        public virtual void PrintImage(string FileName)
        {
            string Path = FileName;
            if (String.IsNullOrEmpty(System.IO.Path.GetDirectoryName(Path)))
                Path = String.Format(@"\NAND_Flash\Extern\Images\{0}", Path);

            if (File.Exists(Path))
            {
                string epsonPath = System.IO.Path.ChangeExtension(Path, ".eps");
                if (File.Exists(epsonPath))
                    PrintEpsonImage(epsonPath);
                else
                {
                    using (var bmp = new Bitmap(Path))
                    {
                        PrintImage(bmp);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each pixel into one dot, row by row from the top left, so pixel (x, y) sits at
        /// index y * Width + x. Brightness is weighted 0.3 red, 0.59 green and 0.11 blue, and a dot
        /// prints below 127: grey (100, 100, 100) gives 100 and prints, while (128, 128, 128) gives
        /// 128 and stays blank.
        /// </summary>
        protected virtual BitmapData GetBitmapData(Bitmap bitmap)
        {
            const int threshold = 127;
            int index = 0;
            int dimensions = bitmap.Width * bitmap.Height;
            BitArray dots = new BitArray(dimensions);

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color color = bitmap.GetPixel(x, y);
                    int luminance = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
                    dots[index] = (luminance < threshold);
                    index++;
                }
            }

            return new BitmapData()
            {
                Dots = dots,
                Height = bitmap.Height,
                Width = bitmap.Width
            };
        }

        /// <summary>
        /// Prints the dots in bands 24 rows high, and sets the line spacing to 24 dots first so the
        /// bands meet without gaps. Each band is one ESC * command carrying the width in two bytes,
        /// then three bytes per column, each byte holding eight rows with the top row in the high
        /// bit.
        /// </summary>
        protected virtual void RenderLogo(Bitmap bitmap, BinaryWriter bw)
        {
            BitmapData data = GetBitmapData(bitmap);
            BitArray dots = data.Dots;
            // BitConverter gives the machine's byte order. Only the first two bytes are sent, low
            // byte then high byte on a little-endian device.
            byte[] width = BitConverter.GetBytes(data.Width);

            // BinaryWriter writes these chars with its default UTF-8 encoding, one byte each,
            // since all of them are below 128.
            bw.Write((char)ImageConstants.ESC);
            bw.Write('3');
            bw.Write((byte)24);

            int offset = 0;
            while (offset < data.Height)
            {
                bw.Write((char)ImageConstants.ESC);
                bw.Write('*');
                bw.Write((byte)ImageConstants.RasterModeDoubleDensity);
                bw.Write(width[0]);
                bw.Write(width[1]);
                for (int x = 0; x < data.Width; x++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        byte slice = 0;
                        for (int b = 0; b < 8; b++)
                        {
                            // offset is a multiple of 24, so offset / 8 is the band's first group
                            // of eight rows. At offset 24, k = 1 and b = 2, the row is (3 + 1) * 8
                            // + 2 = 34.
                            int y = (((offset / 8) + k) * 8) + b;
                            int i = (y * data.Width) + x;
                            bool v = false;
                            // Rows below the image fall outside the dot array and print blank,
                            // which pads the last band. A 30-row image takes two bands, and rows
                            // 30 to 47 of the second band are empty.
                            if (i < dots.Length)
                            {
                                v = dots.Get(i);
                            }
                            slice |= (byte)((v ? 1 : 0) << (7 - b));
                        }
                        bw.Write(slice);
                    }
                }
                offset += 24;
                bw.Write((char)ImageConstants.LineFeedCharacter);
            }
            // Restore the line spacing to 30 dots.
            bw.Write((char)ImageConstants.ESC);
            bw.Write('3');
            bw.Write((byte)30);
        }

        /// <summary>
        /// Builds the whole byte sequence in memory: reset, the rendered bands, then the cut.
        /// SaveEpsonImage writes the same sequence to a file.
        /// </summary>
        public virtual byte[] GetEpsonBitmap(Bitmap bitmap)
        {
            using (var ms = new MemoryStream())
            {
                using (BinaryWriter sw = new BinaryWriter(ms))
                {
                    // Initialize Printer
                    sw.Write((char)ImageConstants.ESC);
                    sw.Write('@');

                    RenderLogo(bitmap, sw);

                    // Feed and Cut
                    sw.Write((char)ImageConstants.GS);
                    sw.Write('V');
                    sw.Write((byte)ImageConstants.FullCutWithoutFeed);
                    sw.Write((byte)3);

                    sw.Flush();
                    return ms.ToArray();
                }
            }
        }

        public virtual void SaveEpsonImage(string FileName, Bitmap bitmap)
        {
            // CreateNew throws IOException when the file already exists, so an existing .eps file
            // is never overwritten.
            using (var fs = new FileStream(FileName, FileMode.CreateNew))
            {
                using (BinaryWriter sw = new BinaryWriter(fs))
                {
                    // Initialize Printer
                    sw.Write((char)ImageConstants.ESC);
                    sw.Write('@');

                    RenderLogo(bitmap, sw);

                    // Feed and Cut
                    sw.Write((char)ImageConstants.GS);
                    sw.Write('V');
                    sw.Write((byte)ImageConstants.FullCutWithoutFeed);
                    sw.Write((byte)3);

                    sw.Flush();
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Sends a reset and the 24-dot line spacing before the stored file and the 30-dot spacing
        /// after it, with the file's own bytes passed through unchanged in between. A missing file
        /// sends nothing.
        /// </summary>
        public virtual void PrintEpsonImage(string FileName)
        {
            if (File.Exists(FileName))
            {
                Printer.Send((char)ImageConstants.ESC);
                Printer.Send('@');
                Printer.Send((char)ImageConstants.ESC);
                Printer.Send('3');
                Printer.Send((char)24);

                using (var fs = new FileStream(FileName, FileMode.Open))
                {
                    byte[] buffer = new byte[fs.Length];
                    using (BinaryReader sr = new BinaryReader(fs))
                    {
                        fs.Seek(0, SeekOrigin.Begin);
                        fs.Read(buffer, 0, (int)fs.Length);

                        Printer.Send(buffer);
                    }
                    fs.Close();
                }
                Printer.Send((char)ImageConstants.ESC);
                Printer.Send('3');
                Printer.Send((char)30);
            }
        }

        #endregion

        #region PDF417 code

        /// <summary>
        /// Prints code as a PDF417 symbol with the GS ( k commands: mode 0 standard or 1
        /// truncated, h the row height and w the module width in dots, cols and rows the
        /// symbol's data columns and rows (0 lets the printer choose), error the error
        /// correction level 0 to 8.
        /// </summary>
        public virtual void PrintPDF417(string code, int mode, int h, int w, int cols, int rows, int error)
        {
            // The code is sent as ASCII, and the storing command needs a 0x30 byte before the
            // data, so "ABC" becomes four bytes.
            byte[] data = Encoding.ASCII.GetBytes(code);
            byte[] store = new byte[data.Length + 1];
            store[0] = 0x30;
            data.CopyTo(store, 1);

            // Each setting is its own GS ( k command. Printing (0x51) comes last, after 0x50 has
            // stored the data. Casting to byte keeps only the low byte of each int argument.
            SendPDF417(0x41, (byte)cols);
            SendPDF417(0x42, (byte)rows);
            SendPDF417(0x43, (byte)w);
            SendPDF417(0x44, (byte)h);
            // The level is sent as its digit character, so error 2 goes out as 0x32.
            SendPDF417(0x45, 0x30, (byte)(0x30 + error));
            SendPDF417(0x46, (byte)mode);
            SendPDF417(0x50, store);
            SendPDF417(0x51, 0x30);
        }

        /// <summary>GS ( k pL pH 48 fn parameters: one function of the PDF417 symbol.</summary>
        private void SendPDF417(byte function, params byte[] parameters)
        {
            // The two length bytes count everything after them: the 0x30 byte, the function byte
            // and the parameters. One parameter gives length 3, sent as 3 and 0, in an eight-byte
            // command; storing "ABC" gives length 6.
            int length = parameters.Length + 2;
            byte[] command = new byte[length + 5];
            command[0] = (byte)ImageConstants.GS;
            command[1] = (byte)'(';
            command[2] = (byte)'k';
            command[3] = (byte)(length % 256);
            command[4] = (byte)(length / 256);
            command[5] = 0x30;
            command[6] = function;
            parameters.CopyTo(command, 7);
            Printer.Send(command);
        }
        #endregion


        private static class ImageConstants
        {
            public const char GS = (char)29;
            public const char ESC = (char)27;
            public const char LineFeedCharacter = '\u000A';
            public const char CarriageReturnCharacter = '\u000D';

            public const char RasterModeDoubleDensity = (char)33;
            public const char RasterModeTripleDensity = (char)39;

            public const char PartialCutWithoutFeed = 'A';
            public const char FullCutWithoutFeed = 'B';
            public const char PartialCutWithFeed = 'C';
            public const char FullCutWithFeed = 'D';

            public const char PartialCutWithoutFeedInMotionUnits = 'h';
            public const char FullCutWithoutFeedInMotionUnits = 'i';
            public const char PartialCutWithFeedInMotionUnits = 'm';
            public const char FullCutWithFeedInMotionUnits = 'n';
        }
    }
}
