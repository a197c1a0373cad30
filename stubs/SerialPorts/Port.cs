// Stand-in for the OpenNETCF-style serial port that SeltaTro's UniPort was written against (on the device it calls
// Windows CE's serial API). It runs over System.IO.Ports.SerialPort. Port "COMn:" opens the device path held by the
// environment variable COMn (such as a socat pseudo-terminal), else /dev/ttyS(n-1).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace SeltaTro.Serial
{
    public enum BaudRates
    {
        CBR_300 = 300, CBR_600 = 600, CBR_1200 = 1200, CBR_2400 = 2400, CBR_4800 = 4800, CBR_9600 = 9600,
        CBR_19200 = 19200, CBR_38400 = 38400, CBR_57600 = 57600, CBR_115200 = 115200
    }

    /// <summary>Parity, with the names and values of System.IO.Ports.Parity.</summary>
    public enum Parity { None, Odd, Even, Mark, Space }

    public class BasicPortSettings
    {
        public BaudRates BaudRate = BaudRates.CBR_9600;
        public byte ByteSize = 8;
        public Parity Parity = Parity.None;
    }

    /// <summary>Port settings without hardware or software flow control.</summary>
    public class HandshakeNone
    {
        public BasicPortSettings BasicSettings = new BasicPortSettings();
    }

    public class Port : IDisposable
    {
        public delegate void CommEvent();

        /// <summary>Raised on the port's reading thread while at least RThreshold bytes wait in the input buffer.</summary>
        public event CommEvent DataReceived;

        private readonly string portName;
        private readonly HandshakeNone settings;
        private readonly Queue<byte> input = new Queue<byte>();
        private SerialPort serial;
        private Stream reader, writer;
        private Thread thread;

        public Port(string portName, HandshakeNone settings)
        {
            this.portName = portName;
            this.settings = settings;
        }

        /// <summary>How many bytes one read of Input takes from the input buffer; 0 takes them all.</summary>
        public int InputLen { get; set; }

        /// <summary>How many waiting bytes raise DataReceived; 0 raises none.</summary>
        public int RThreshold { get; set; }

        /// <summary>Output is written at once, whatever this holds.</summary>
        public int SThreshold { get; set; }

        public bool IsOpen
        {
            get { return writer != null; }
        }

        /// <summary>Bytes waiting in the input buffer; reading this takes none of them.</summary>
        public int InBufferCount
        {
            get { lock (input) return input.Count; }
        }

        /// <summary>Takes up to InputLen bytes from the input buffer.</summary>
        public byte[] Input
        {
            get
            {
                lock (input)
                {
                    byte[] data = new byte[InputLen > 0 ? Math.Min(InputLen, input.Count) : input.Count];
                    for (int i = 0; i < data.Length; i++)
                        data[i] = input.Dequeue();
                    return data;
                }
            }
        }

        public byte[] Output
        {
            set
            {
                writer.Write(value, 0, value.Length);
                writer.Flush();
            }
        }

        /// <summary>The device path that a port name such as "COM3:" stands for here.</summary>
        private static string DevicePath(string portName)
        {
            string name = portName.TrimEnd(':');
            return Environment.GetEnvironmentVariable(name) ?? "/dev/ttyS" + (int.Parse(name.Substring(3)) - 1);
        }

        public void Open()
        {
            string path = DevicePath(portName);
            try
            {
                serial = new SerialPort(path, (int)settings.BasicSettings.BaudRate,
                    (System.IO.Ports.Parity)settings.BasicSettings.Parity, settings.BasicSettings.ByteSize, StopBits.One);
                serial.Handshake = Handshake.None;
                serial.Open();
                reader = writer = serial.BaseStream;
            }
            catch (IOException)
            {
                // A pseudo-terminal has no modem lines, which SerialPort sets as it opens: it is read and written as a file.
                serial = null;
                reader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                writer = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
            }
            thread = new Thread(Read);
            thread.IsBackground = true;
            thread.Start(reader);
        }

        private void Read(object stream)
        {
            byte[] buffer = new byte[256];
            try
            {
                int count;
                while ((count = ((Stream)stream).Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (input)
                        for (int i = 0; i < count; i++)
                            input.Enqueue(buffer[i]);
                    while (DataReceived != null && RThreshold > 0 && InBufferCount >= RThreshold)
                    {
                        int waiting = InBufferCount;
                        DataReceived();
                        if (InBufferCount == waiting)
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // The port was closed.
            }
        }

        public void Close()
        {
            if (serial != null)
                serial.Close();
            else if (writer != null)
            {
                reader.Close();
                writer.Close();
            }
            serial = null;
            reader = writer = null;
            // Closing the stream leaves the reading thread blocked in its read, where it would take the next bytes.
            if (thread != null && thread != Thread.CurrentThread)
                thread.Abort();
            thread = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
