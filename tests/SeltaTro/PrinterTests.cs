using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using EMail.Configuration;
using SeltaTro.Controls;
using SeltaTro.Serial;
using SeltaTro.Utility;
using Xunit;
using ZENDALIA_Controls.Printers;

namespace Tests.SeltaTro
{
    // A template command of the calling program: TOTAL(unit,key) gives the variable and its unit.
    class TotalCommand : IPrintExtension
    {
        public bool ImplementsCommand(string command)
        {
            return command == "TOTAL";
        }

        public string ProcessCommand(string command, Dictionary<string, object> variables, string[] parameters)
        {
            return variables[parameters[1]] + " " + parameters[0];
        }
    }

    [Collection("Forms")]
    public class PrinterTests
    {
        const string Esc = "\x1B", Gs = "\x1D", EpsonStatus = TicketPrinter.EpsonStatus, StarStatus = TicketPrinter.StarStatus;

        public PrinterTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
        }

        [Fact]
        public void ATemplateReachesThePrinterAsTheDriversBytes()
        {
            var printer = new Printer();
            var total = new TotalCommand();
            BaseTransmit.RegisterExtension(total);
            printer.OnVarNeeded += args => { if (args.Name == "Operator") args.Value = "Ann"; };
            var variables = new Dictionary<string, object> { { "Number", 42 }, { "Weight", 12.5 } };
            try
            {
                using (var device = new TicketPrinter())
                {
                    device.Connect(printer);
                    printer.SelectPrinter("EpsonTM295");
                    var ticket = device.Next();
                    printer.Print(1, "No {{1} {VAR(Number,D5)}\r\n{NOW(yyyy)} {VAR(Operator)}\r\n{VAR(Weight,N1,8)}|{VAR(Weight,,-6)}|\r\n{TOTAL(kg,Weight)}{EMIT(\\x1B!)}", variables);
                    Assert.Equal(EpsonStatus + "No {1} 00042\n" + DateTime.Now.Year + " Ann\n    12.5|12.5  |\n12.5 kg" + Esc + "!\n" + Esc + "q", ticket.Result);

                    printer.SelectPrinter("StarTUP542");
                    ticket = device.Next();
                    printer.Print(2, "{VAR(Number)}", variables);
                    Assert.Equal(StarStatus + "42\n42\n" + Esc + "d1", ticket.Result);
                }
            }
            finally
            {
                BaseTransmit.UnregisterExtension(total);
            }
        }

        [Fact]
        public void AnImageAScriptAndAPdf417SymbolPrint()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, "total.cs"), broken = Path.Combine(folder, "broken.cs");
            File.WriteAllText(script, "return \"Total \" + GetValue(\"Weight\") + \" \" + printer.Driver.GetType().Name;");
            File.WriteAllText(broken, "return nothing;");
            var logo = new Bitmap(8, 2);
            using (Graphics g = Graphics.FromImage(logo))
                g.Clear(Color.Black);
            var variables = new Dictionary<string, object> { { "logo", logo }, { "Weight", 12.5 }, { "Code", "ABC" } };
            var printer = new Printer();
            using (var device = new TicketPrinter())
            {
                device.Connect(printer);
                printer.SelectPrinter("EpsonTM295");
                var ticket = device.Next();
                printer.Print(1, "{IMAGE(logo)}\r{SCRIPT(" + script + ")}\r[{SCRIPT(" + broken + ")}]\r{PDF417(Code,2,3,4,5)}", variables);

                string image = Esc + "@" + Esc + "3\x18" + Esc + "*\x21\x08\x00" + string.Concat(System.Linq.Enumerable.Repeat("\xC0\x00\x00", 8)) + "\n" + Esc + "3\x1E" + Gs + "VB\x03";
                string pdf417 = Gs + "(k\x03\x00\x30\x41\x05" + Gs + "(k\x03\x00\x30\x42\x00" + Gs + "(k\x03\x00\x30\x43\x03" + Gs + "(k\x03\x00\x30\x44\x04"
                    + Gs + "(k\x04\x00\x30\x45\x30\x32" + Gs + "(k\x03\x00\x30\x46\x00" + Gs + "(k\x06\x00\x30\x50\x30" + "ABC" + Gs + "(k\x03\x00\x30\x51\x30";
                Assert.Equal(EpsonStatus + image + "\nTotal 12.5 EpsonTM295\n[]\n" + pdf417 + "\n" + Esc + "q", ticket.Result);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ThePreviewShowsTheTicketAsABitmapAndPrintsIt()
        {
            var printer = new Printer();
            var variables = new Dictionary<string, object> { { "Number", 7 } };
            const string template = "TICKET {VAR(Number)}\r\nWEIGHT {{KG}\r\nTHANK YOU";
            using (var device = new TicketPrinter())
            {
                device.Connect(printer);
                printer.SelectPrinter("EpsonTM295");
                Bitmap shown = null;
                Ui.WhenOpen<PreviewDialog>(dialog =>
                {
                    shown = (Bitmap)Ui.Find<TicketPreview>(dialog)[0].Image;
                    AdminDialogTests.TapButton(dialog, "PRINT");
                });
                var ticket = device.Next();
                Assert.Equal(DialogResult.OK, printer.ShowPreview(1, template, variables));

                Assert.Equal(EpsonStatus + "TICKET 7\nWEIGHT {KG}\nTHANK YOU\n" + Esc + "q", ticket.Result);
                Assert.Equal(3, TextRows(shown));
                Assert.True(shown.Width > TextWidth(printer.GetPreviewImage("TICKET 7", variables)));
            }
        }

        [Fact]
        public void ALogoImportedByTheImageLoaderIsStoredAndPrinted()
        {
            string name = "logo" + Path.GetRandomFileName().Replace(".", "");
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string source = Path.Combine(folder, name + ".bmp");
            using (var bitmap = new Bitmap(10, 24))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.Black);
                bitmap.Save(source, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            string stored = @"\NAND_Flash\Extern\Images\" + name;
            // The loader's file dialog opens on the USB drive.
            bool drive = !Directory.Exists(@"\Hard disk");
            Directory.CreateDirectory(@"\Hard disk");
            try
            {
                using (var loader = new ImageLoader())
                using (Ui.Show(loader))
                {
                    Ui.WhenOpen<Form>(dialog =>
                    {
                        Ui.Find<ComboBox>(dialog).Find(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = source;
                        Ui.Find<Button>(dialog).Find(button => button.Text == "Open").PerformClick();
                    });
                    Ui.Tap(Ui.Find<ImageButton>(loader)[0], 20, 20);
                }
                Assert.True(File.Exists(stored + ".jpg"));

                var printer = new Printer();
                using (var device = new TicketPrinter())
                {
                    device.Connect(printer);
                    printer.SelectPrinter("EpsonTM295");
                    var ticket = device.Next();
                    printer.Print(1, "{IMAGE(" + name + ".jpg)}", new Dictionary<string, object>());
                    string logo = Esc + "3\x18" + Esc + "*\x21\x0A\x00" + string.Concat(System.Linq.Enumerable.Repeat("\xFF\xFF\xFF", 10)) + "\n" + Esc + "3\x1E";
                    Assert.Equal(EpsonStatus + Esc + "@" + Esc + "3\x18" + logo + Esc + "3\x1E\n" + Esc + "q", ticket.Result);
                }
            }
            finally
            {
                File.Delete(stored + ".jpg");
                File.Delete(stored + ".eps");
                Directory.Delete(folder, true);
                if (drive)
                    Directory.Delete(@"\Hard disk");
            }
        }

        [Fact]
        public void APrinterShortOfPaperShowsItMailsItWhenSwitchedOnAndPrintsOnceThePaperIsBack()
        {
            LocalSettings.WriteString("PrinterStatusEmail", "SendTo", "ops@localhost");
            var printer = new Printer();
            try
            {
                using (var smtp = new SmtpServer())
                using (var device = new TicketPrinter())
                {
                    new EmailSettings { Server = "127.0.0.1", Port = smtp.Port }.Save();
                    device.Connect(printer);
                    // The Epson's paper sensor status: out, out, present, then near its end. The
                    // server takes the first mail, whole before Print returns: none with the
                    // switch off.
                    printer.SelectPrinter("EpsonTM295");
                    LocalSettings.WriteBool("PrinterStatusEmail", "EmailPaperLow", true);
                    LocalSettings.WriteBool("PrinterStatusEmail", "EmailPaperOut", false);
                    Task mail = smtp.Receive();
                    Assert.Equal(EpsonStatus + EpsonStatus + EpsonStatus + "A\n" + Esc + "q", Print(printer, device, "\x72", "\x72", "\x12"));
                    Assert.Equal("Paper out", StatusShown());
                    Assert.Null(smtp.Data);
                    Assert.Equal(EpsonStatus + "A\n" + Esc + "q", Print(printer, device, "\x1E"));
                    Assert.Equal("Paper low", StatusShown());
                    Assert.True(mail.Wait(10000));
                    Assert.Contains("Subject: Paper Low", smtp.Data);
                    // An address the paper-low mail can't be sent to: the ticket still prints.
                    LocalSettings.WriteString("PrinterStatusEmail", "SendTo", "ops");
                    Assert.Equal(EpsonStatus + "A\n" + Esc + "q", Print(printer, device, "\x1E"));
                    LocalSettings.WriteString("PrinterStatusEmail", "SendTo", "ops@localhost");

                    // The Star's real-time status, its sixth byte: near its end, then out, present.
                    printer.SelectPrinter("StarTUP542");
                    LocalSettings.WriteBool("PrinterStatusEmail", "EmailPaperLow", false);
                    LocalSettings.WriteBool("PrinterStatusEmail", "EmailPaperOut", true);
                    smtp.Data = null;
                    mail = smtp.Receive();
                    Assert.Equal(StarStatus + "A\n" + Esc + "d1", Print(printer, device, "\x0F\0\0\0\0\x04\0"));
                    Assert.Equal("Paper low", StatusShown());
                    Assert.Null(smtp.Data);
                    Assert.Equal(StarStatus + StarStatus + "A\n" + Esc + "d1", Print(printer, device, "\x0F\0\0\0\0\x08\0", "\x0F\0\0\0\0\0\0"));
                    Assert.Equal("Paper out", StatusShown());
                    Assert.True(mail.Wait(10000));
                    Assert.Contains("Subject: Paper Out", smtp.Data);
                }
            }
            finally
            {
                LocalSettings.WriteBool("PrinterStatusEmail", "EmailPaperLow", true);
                LocalSettings.WriteBool("PrinterStatusEmail", "EmailPaperOut", true);
                Directory.Delete(Path.GetDirectoryName(EmailSettings.FileName), true);
            }
        }

        // Prints a one-line ticket while the device gives the answers to the status requests.
        static string Print(Printer printer, TicketPrinter device, params string[] answers)
        {
            foreach (string answer in answers)
                device.Answers.Enqueue(answer);
            var ticket = device.Next();
            printer.Print(1, "A", new Dictionary<string, object>());
            string printed = ticket.Result;
            device.Answers.Clear();
            return printed;
        }

        // The caption of the printer's status window.
        static string StatusShown()
        {
            foreach (Form form in Application.OpenForms)
                if (form is PrinterStatus)
                    return ((PrinterStatus)form).Caption;
            return null;
        }

        // The bands of rows with dark pixels: one for each line of text.
        static int TextRows(Bitmap bitmap)
        {
            int bands = 0;
            bool inText = false;
            for (int y = 0; y < bitmap.Height; y++)
            {
                bool dark = false;
                for (int x = 0; x < bitmap.Width && !dark; x++)
                    dark = bitmap.GetPixel(x, y).GetBrightness() < 0.5;
                if (dark && !inText)
                    bands++;
                inText = dark;
            }
            return bands;
        }

        // The width of the text: up to the rightmost dark pixel.
        static int TextWidth(Image image)
        {
            var bitmap = (Bitmap)image;
            for (int x = bitmap.Width - 1; x >= 0; x--)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5)
                        return x;
            return 0;
        }
    }
}
