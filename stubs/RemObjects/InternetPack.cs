// Stand-in for the networking library that comes with the remoting SDK (RemObjects.InternetPack): the HTTP request
// and response the server channel fills and WebServer/WebPage reads and writes, a TCP connection and client, and
// the FTP listing and LDAP client names the updater and a designer file use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace RemObjects.InternetPack
{
    public enum DnsResolveType
    {
        Once
    }

    public class Connection
    {
        private readonly Socket fSocket;

        public Connection(Socket aSocket)
        {
            fSocket = aSocket;
        }

        public void Disconnect()
        {
            fSocket.Close();
        }
    }

    public class Client
    {
        public Connection Connect(string aHost, int aPort)
        {
            Socket lSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            lSocket.Connect(aHost, aPort);
            return new Connection(lSocket);
        }
    }
}

namespace RemObjects.InternetPack.Http
{
    public class HttpHeader
    {
        public HttpHeader(string aName, string aValue)
        {
            Name = aName;
            Value = aValue;
        }

        public string Name { get; private set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The request line's method and path, and the headers, whose names are matched in any case.
    /// </summary>
    public class HttpHeaders
    {
        private readonly List<HttpHeader> fHeaders = new List<HttpHeader>();

        public string RequestType { get; set; }
        public string RequestPath { get; set; }

        public HttpHeader this[string aName]
        {
            get { return fHeaders.Find(h => String.Equals(h.Name, aName, StringComparison.OrdinalIgnoreCase)); }
        }

        public string GetHeaderValue(string aName)
        {
            HttpHeader lHeader = this[aName];
            return lHeader == null ? null : lHeader.Value;
        }

        public void SetHeaderValue(string aName, string aValue)
        {
            HttpHeader lHeader = this[aName];
            if (lHeader == null) fHeaders.Add(new HttpHeader(aName, aValue));
            else lHeader.Value = aValue;
        }

        public string ContentType
        {
            get { return GetHeaderValue("Content-Type"); }
            set { SetHeaderValue("Content-Type", value); }
        }

        public override string ToString()
        {
            StringBuilder lText = new StringBuilder();
            foreach (HttpHeader lHeader in fHeaders) lText.AppendFormat("{0}: {1}\r\n", lHeader.Name, lHeader.Value);
            return lText.ToString();
        }
    }

    public class HttpServerRequest
    {
        private readonly HttpHeaders fHeader = new HttpHeaders();
        private readonly Dictionary<string, string> fQueryString = new Dictionary<string, string>();

        public HttpHeaders Header { get { return fHeader; } }
        /// <summary>
        /// The request path without its query.
        /// </summary>
        public string Path { get; private set; }
        public Dictionary<string, string> QueryString { get { return fQueryString; } }
        public byte[] ContentBytes { get; set; }
        public string ContentString { get { return Encoding.UTF8.GetString(ContentBytes); } }

        /// <summary>
        /// Reads one request from the stream; null when the client closed it first. A client that asks to be told
        /// to go on before it sends the body (Expect: 100-continue) is told so.
        /// </summary>
        internal static HttpServerRequest Read(Stream aStream)
        {
            string lLine = ReadLine(aStream);
            if (String.IsNullOrEmpty(lLine)) return null;
            HttpServerRequest lRequest = new HttpServerRequest();
            string[] lParts = lLine.Split(' ');
            lRequest.Header.RequestType = lParts[0];
            lRequest.Header.RequestPath = lParts.Length > 1 ? lParts[1] : "/";
            for (lLine = ReadLine(aStream); !String.IsNullOrEmpty(lLine); lLine = ReadLine(aStream))
            {
                int lColon = lLine.IndexOf(':');
                if (lColon > 0) lRequest.Header.SetHeaderValue(lLine.Substring(0, lColon).Trim(), lLine.Substring(lColon + 1).Trim());
            }

            string[] lPath = lRequest.Header.RequestPath.Split(new char[] { '?' }, 2);
            lRequest.Path = lPath[0];
            if (lPath.Length > 1)
                foreach (string lPair in lPath[1].Split('&'))
                {
                    string[] lValue = lPair.Split(new char[] { '=' }, 2);
                    lRequest.QueryString[Uri.UnescapeDataString(lValue[0])] = lValue.Length > 1 ? Uri.UnescapeDataString(lValue[1]) : "";
                }

            if (String.Equals(lRequest.Header.GetHeaderValue("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] lContinue = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                aStream.Write(lContinue, 0, lContinue.Length);
            }
            lRequest.ContentBytes = new byte[Int32.Parse(lRequest.Header.GetHeaderValue("Content-Length") ?? "0")];
            for (int lRead = 0, lCount; lRead < lRequest.ContentBytes.Length; lRead += lCount)
            {
                lCount = aStream.Read(lRequest.ContentBytes, lRead, lRequest.ContentBytes.Length - lRead);
                if (lCount == 0) throw new EndOfStreamException();
            }
            return lRequest;
        }

        private static string ReadLine(Stream aStream)
        {
            StringBuilder lLine = new StringBuilder();
            for (int lByte = aStream.ReadByte(); lByte != '\n'; lByte = aStream.ReadByte())
            {
                if (lByte < 0) return lLine.Length > 0 ? lLine.ToString() : null;
                if (lByte != '\r') lLine.Append((char)lByte);
            }
            return lLine.ToString();
        }
    }

    public class HttpServerResponse
    {
        private readonly HttpHeaders fHeader = new HttpHeaders();

        public HttpServerResponse()
        {
            Code = 200;
            ResponseText = "OK";
        }

        public HttpHeaders Header { get { return fHeader; } }
        public int Code { get; set; }
        public string ResponseText { get; set; }
        public byte[] ContentBytes { get; set; }
        public string ContentString { set { ContentBytes = Encoding.UTF8.GetBytes(value); } }

        /// <summary>
        /// Writes the status line, the headers and the body, and closes the connection after it.
        /// </summary>
        internal void WriteTo(Stream aStream)
        {
            byte[] lBody = ContentBytes ?? new byte[0];
            Header.SetHeaderValue("Content-Length", lBody.Length.ToString());
            Header.SetHeaderValue("Connection", "close");
            byte[] lHead = Encoding.ASCII.GetBytes(String.Format("HTTP/1.1 {0} {1}\r\n{2}\r\n", Code, ResponseText, Header));
            aStream.Write(lHead, 0, lHead.Length);
            aStream.Write(lBody, 0, lBody.Length);
        }
    }
}

namespace RemObjects.InternetPack.Ftp
{
    public class FtpListingItem
    {
        public string FileName { get; set; }
        public bool Directory { get; set; }
        public DateTime FileDate { get; set; }
    }

    public class FtpListing : List<FtpListingItem>
    {
    }
}

namespace RemObjects.InternetPack.Ldap
{
    /// <summary>
    /// Only a designer file creates it and sets its properties; nothing calls it.
    /// </summary>
    public class LdapClient : System.ComponentModel.Component
    {
        public enum DigestType
        {
            None
        }

        public DigestType BindDigest { get; set; }
        public string BindDN { get; set; }
        public string BindPassword { get; set; }
        public object ConnectionClass { get; set; }
        public object ConnectionFactory { get; set; }
        public DnsResolveType DnsResolveType { get; set; }
        public bool EnableNagle { get; set; }
        public object HostAddress { get; set; }
        public string HostName { get; set; }
        public int LdapVersion { get; set; }
        public int Port { get; set; }
    }
}
