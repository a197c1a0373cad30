// Stand-in for the maker's FTP wrapper FTP.FTPFacade (a component over its FTP client library) that SeltaTro's
// updater uses: the members UpdateControl and UpdateSettings call, over FluentFTP's FtpClient. Folder names may use
// the device's '\'; they go to the server with '/'. The listing comes back as InternetPack's FtpListing, with each
// item's date in this machine's local time.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FluentFTP;
using RemObjects.InternetPack.Ftp;

namespace FTP
{
    public class FTPFacade : Component
    {
        private FtpClient client;

        public FTPFacade(IContainer container)
        {
            container.Add(this);
        }

        public string HostName { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool Passive { get; set; }
        public int ConnectionAttempts { get; set; }
        /// <summary>Milliseconds between two connection attempts.</summary>
        public int ReconnectWaitTime { get; set; }

        /// <summary>
        /// Logs in, trying up to ConnectionAttempts times; false when no attempt succeeded.
        /// </summary>
        public bool Connect()
        {
            Disconnect();
            for (int attempt = 1; ; attempt++)
            {
                client = new FtpClient(HostName, UserName, Password, Port);
                client.Config.DataConnectionType = Passive ? FtpDataConnectionType.AutoPassive : FtpDataConnectionType.AutoActive;
                client.Config.TimeConversion = FtpDate.LocalTime;
                try
                {
                    client.Connect();
                    return true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    Disconnect();
                    if (attempt >= ConnectionAttempts) return false;
                    Thread.Sleep(ReconnectWaitTime);
                }
            }
        }

        public bool Connected
        {
            get { return client != null && client.IsConnected; }
        }

        public void Disconnect()
        {
            if (client == null) return;
            client.Dispose();
            client = null;
        }

        public bool ChangeDirectory(string path)
        {
            try
            {
                client.SetWorkingDirectory(path.Replace('\\', '/'));
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }
        }

        public FtpListing CurrentDirectoryContents
        {
            get
            {
                FtpListing listing = new FtpListing();
                foreach (FtpListItem item in client.GetListing())
                    listing.Add(new FtpListingItem { FileName = item.Name, Directory = item.Type == FtpObjectType.Directory, FileDate = item.Modified });
                return listing;
            }
        }

        /// <summary>
        /// Downloads the item of the current folder into the stream.
        /// </summary>
        public bool Retreve(FtpListingItem item, Stream target)
        {
            return client.DownloadStream(target, item.FileName);
        }
    }
}
