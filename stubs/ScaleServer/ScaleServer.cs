// Stand-in for the remote scale server that drives the kiosk, which the repo does not hold: a console program that
// serves ScaleService at http://<this machine>:<port>/soap (where the kiosk calls once told by "configure") and sends
// the kiosk the UnattendedService call typed on each line of its standard input, through the kiosk's own proxy
// (CoUnattendedService), printing each answer. Arguments: <port> [<kiosk url>, default http://127.0.0.1:8095/soap].
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;
using SolleNia;

namespace ServerLibrary
{
    public class ScaleServer : IDisposable
    {
        private readonly IpHttpServerChannel fServerChannel = new IpHttpServerChannel();

        public ScaleServer(int aPort)
        {
            if (!TypeManager.TypeAssemblies.Contains(typeof(ScaleServer).Assembly))
                TypeManager.TypeAssemblies.Add(typeof(ScaleServer).Assembly);
            fServerChannel.Port = aPort;
            fServerChannel.Dispatchers.Add("soap", new SoapMessage());
            fServerChannel.Activate();
        }

        public void Dispose()
        {
            fServerChannel.Deactivate();
            fServerChannel.Dispose();
        }

        public static int Main(string[] args)
        {
            using (new ScaleServer(int.Parse(args[0])))
            using (IpHttpClientChannel lChannel = new IpHttpClientChannel())
            {
                lChannel.TargetUrl = args.Length > 1 ? args[1] : "http://127.0.0.1:8095/soap";
                IUnattendedService lKiosk = CoUnattendedService.Create(new SoapMessage(), lChannel);
                string lLine;
                while ((lLine = Console.ReadLine()) != null)
                    if (lLine.Trim().Length > 0)
                        Console.WriteLine(Send(lKiosk, lLine));
            }
            return 0;
        }

        /// <summary>
        /// Sends one command line to the kiosk and gives its answer ("ok" for a call without one). Words are
        /// separated by spaces; a value with spaces goes in double quotes.
        /// </summary>
        public static string Send(IUnattendedService aKiosk, string aLine)
        {
            MatchCollection lWords = Regex.Matches(aLine, "\"([^\"]*)\"|(\\S+)");
            string[] a = new string[lWords.Count];
            for (int i = 0; i < a.Length; i++)
                a[i] = lWords[i].Groups[1].Success ? lWords[i].Groups[1].Value : lWords[i].Groups[2].Value;
            try
            {
                switch (a[0].ToLower())
                {
                    case "configure": aKiosk.ConfigureClient(a[1], int.Parse(a[2]), a[3]); break;
                    case "ping": return aKiosk.Ping().ToString();
                    case "mode": aKiosk.SetMode(int.Parse(a[1])); break;
                    case "caption": aKiosk.SetCaption(a[1]); break;
                    case "entry": aKiosk.SetEntry(a[1]); break;
                    case "additem": aKiosk.AddItem(a[1], a[2], a.Length > 3 ? new Binary(File.ReadAllBytes(a[3])) : null); break;
                    case "additems": aKiosk.AddItems(a[1], a[2], ReadTable(a[3])); break;
                    case "clear": aKiosk.ClearItems(); break;
                    case "message": aKiosk.ShowMessage(a[1], a[2]); break;
                    case "confirm": aKiosk.ConfirmEntries(ReadTable(a[1])); break;
                    case "keyboard": aKiosk.SelectKeyboard(int.Parse(a[1])); break;
                    case "loadkeyboard": aKiosk.LoadCustomKeyboard(a[1]); break;
                    case "getmode": return aKiosk.GetMode().ToString();
                    case "getentry": return aKiosk.GetEntry();
                    default: return "unknown command: " + a[0];
                }
                return "ok";
            }
            catch (Exception e)
            {
                return "error: " + e.Message;
            }
        }

        /// <summary>
        /// The rows of an XML file (one element per row, one child element per column) as the server sends a table:
        /// the table's XML with its schema.
        /// </summary>
        private static Binary ReadTable(string aFile)
        {
            DataSet lData = new DataSet();
            lData.ReadXml(aFile);
            Binary lTable = new Binary();
            lData.Tables[0].WriteXml(lTable, XmlWriteMode.WriteSchema);
            lTable.Position = 0;
            return lTable;
        }
    }
}
