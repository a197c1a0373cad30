using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CbScale;
using RemObjects.SDK.Types;
using SeltaTro.Scales;
using SeltaTro.Controls;
using ServerLibrary;
using SolleNia;
using DrawingPanel = SolleNia.DrawingPanel;
using ucGallery = SolleNia.ucGallery;
using Tests.SeltaTro;
using Xunit;

namespace Tests.SolleNia
{
    /// <summary>
    /// The kiosk's screens as a driver uses them: the scale server's stand-in sends the calls through the kiosk's own
    /// proxy, a test taps the screens, and the scale server receives what the kiosk reports.
    /// </summary>
    [Collection("Forms")]
    public class KioskScreensTests : IDisposable
    {
        private readonly ScaleServer server = new ScaleServer(18811);
        private readonly Kiosk kiosk = new Kiosk(18810);

        public KioskScreensTests()
        {
            Assert.True(Kiosk.WaitFor(() => kiosk.Service.GetMode() == (int)UnattendedForm.OperatingMode.MainMenu));
            kiosk.Service.ConfigureClient("127.0.0.1", 18811, "Station1");
            lock (ScaleService.Received)
                ScaleService.Received.Clear();
        }

        public void Dispose()
        {
            kiosk.Dispose();
            server.Dispose();
        }

        /// <summary>The calls the scale server received, but the pings before each.</summary>
        private string[] Received()
        {
            lock (ScaleService.Received)
                return ScaleService.Received.Where(call => call != "Ping").ToArray();
        }

        private T Screen<T>() where T : Control
        {
            return kiosk.Call(() => kiosk.Form.Controls.OfType<T>().Single());
        }

        private T Part<T>(Control screen, int index = 0) where T : Control
        {
            return kiosk.Call(() => Ui.Find<T>(screen)[index]);
        }

        private void Tap(Control control, int x, int y)
        {
            kiosk.Call(() => { Ui.Tap(control, x, y); return true; });
        }

        private void Press(CustomKeyboard keyboard, string caption)
        {
            kiosk.Call(() => { ScreensTests.Press(keyboard, caption); return true; });
        }

        private static Binary Png(Color color)
        {
            using (var image = new Bitmap(64, 64))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    // The corner's colour is the transparent one.
                    g.Clear(Color.White);
                    g.FillRectangle(new SolidBrush(color), 8, 8, 48, 48);
                }
                var data = new Binary();
                image.Save(data, System.Drawing.Imaging.ImageFormat.Png);
                data.Position = 0;
                return data;
            }
        }

        /// <summary>A table as the scale server sends it: its XML with its schema.</summary>
        private static Binary Table(params string[] rows)
        {
            using (var table = new DataTable("Item"))
            {
                table.Columns.Add("Name");
                table.Columns.Add("Code");
                foreach (string row in rows)
                    table.Rows.Add(row.Split('='));
                var data = new Binary();
                table.WriteXml(data, XmlWriteMode.WriteSchema);
                data.Position = 0;
                return data;
            }
        }

        [Fact]
        public void MainMenuShowsTheItemsSentAndATapCompletesTheStepWithTheTilesValue()
        {
            var main = Screen<ucMain>();
            var menu = Part<GalleryControl>(main);
            kiosk.Service.AddItems("Name", "Code", Table("Sand=S1", "Gravel=G1", "Stone=T1", "Clay=C1"));
            kiosk.Service.AddItems("Name", "Code", Table("Sand=S1", "Gravel=G1"));
            kiosk.Service.AddItem("Weigh", "W", Png(Color.Red));
            Assert.Equal(new[] { "Sand", "Gravel", "Weigh" }, kiosk.Call(() => menu.Items.Select(i => i.Caption).ToArray()));
            Assert.True(Ui.Shows(kiosk.Call(() => Ui.Snapshot(menu)), Color.Red));

            Size size = kiosk.Call(() => menu.Size);
            Tap(menu, size.Width / 2, size.Height * 3 / 4);
            Assert.Equal(new[] { "CompleteStep Station1 G1" }, Received());

            kiosk.Service.ClearItems();
            Tap(menu, size.Width / 2, size.Height * 3 / 4);
            Assert.Empty(kiosk.Call(() => menu.Items));
            Assert.Single(Received());
        }

        [Fact]
        public void KeyboardsTypeTheKeysTappedEnterCompletesTheStepAndCancelResetsTheStation()
        {
            var screen = Screen<ucKeyboard>();
            var keys = Part<CustomKeyboard>(screen);
            kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.AlphaKeyboard);
            kiosk.Service.SetCaption("TRUCK NUMBER");
            kiosk.Service.SetEntry("AB");
            Press(keys, "1");
            Press(keys, "Q");
            Press(keys, "ENTER");
            Assert.Equal("TRUCK NUMBER", kiosk.Call(() => Part<HeaderControl>(screen).Text));
            Assert.Equal(new[] { "CompleteStep Station1 AB1Q" }, Received());

            kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.NumberKeyboard);
            Press(keys, ".");
            Press(keys, "5");
            Press(keys, ".");
            Assert.Equal("0.5", kiosk.Call(() => screen.Entry));
            kiosk.Service.SelectKeyboard((int)ucKeyboard.KeyboardMode.Qwerty);
            Press(keys, "Q");
            string file = Path.GetTempFileName();
            try
            {
                var custom = new CustomKeyboard { Columns = 2, Rows = 1 };
                custom.Keys.Add(new KeyboardKey { KeyStrokes = "7", Row = 0, Column = 0 });
                custom.Keys.Add(new KeyboardKey { Caption = "BACK", SpecialKey = KeyboardKey.SpecialKeyCode.ESCAPE, Row = 0, Column = 1 });
                custom.SaveToFile(file);
                kiosk.Service.LoadCustomKeyboard(file);
                Press(keys, "7");
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Equal("0.5Q7", kiosk.Call(() => screen.Entry));
            Press(keys, "BACK");
            Assert.Equal(new[] { "CompleteStep Station1 AB1Q", "ResetStation Station1" }, Received());
            Assert.Equal((int)UnattendedForm.OperatingMode.MainMenu, kiosk.Service.GetMode());
        }

        [Fact]
        public void GalleryShowsTheItemsSentATapCompletesTheStepAndTheHeaderIconResetsTheStation()
        {
            var screen = Screen<ucGallery>();
            var gallery = Part<GalleryControl>(screen);
            kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.Gallery);
            kiosk.Service.SetCaption("PRODUCT");
            kiosk.Service.AddItems("Name", "Code", Table("Sand=S1", "Gravel=G1", "Stone=T1"));
            Size size = kiosk.Call(() => gallery.Size);
            Tap(gallery, size.Width * 3 / 8, size.Height / 4);
            Tap(Part<HeaderControl>(screen), 10, 10);

            Assert.Equal("PRODUCT", kiosk.Call(() => screen.Caption));
            Assert.Equal(new[] { "CompleteStep Station1 G1", "ResetStation Station1" }, Received());
            Assert.Equal((int)UnattendedForm.OperatingMode.MainMenu, kiosk.Service.GetMode());
        }

        [Fact]
        public void PickListFiltersOnTheKeysTypedOkCompletesTheStepWithTheChoiceAndTheHeaderIconResetsTheStation()
        {
            var screen = Screen<ucList>();
            var keys = Part<CustomKeyboard>(screen);
            var list = Part<ListBox>(screen);
            kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.List);
            kiosk.Service.AddItems("Name", "Code", Table("Sand=S1", "Gravel=G1", "Grit=G2", "Stone=T1"));
            Press(keys, "G");
            Press(keys, "R");
            Press(keys, "I");
            Assert.Equal(new[] { "Grit" }, kiosk.Call(() => list.Items.Cast<DataRowView>().Select(r => r["Name"]).ToArray()));
            var buttons = Part<ButtonBar>(screen);
            Size size = kiosk.Call(() => buttons.Size);
            Tap(list, 20, 10);
            Tap(buttons, size.Width / 4, size.Height / 2);
            Tap(Part<HeaderControl>(screen), 10, 10);

            Assert.Equal(new[] { "CompleteStep Station1 G2", "ResetStation Station1" }, Received());
            Assert.Equal((int)UnattendedForm.OperatingMode.MainMenu, kiosk.Service.GetMode());
        }

        [Fact]
        public void MessageBoxShowsTheMessageWithAButtonPerItemAndAButtonCompletesTheStepWithItsValue()
        {
            var screen = Screen<ucMessageBox>();
            kiosk.Service.ShowMessage("WEIGHT", "Drive on the scale");
            kiosk.Service.AddItems("Name", "Code", Table("Yes=Y", "No=N"));
            var buttons = Part<ButtonBar>(screen);
            Size size = kiosk.Call(() => buttons.Size);
            Tap(buttons, size.Width * 3 / 4, size.Height / 2);

            Assert.Equal((int)UnattendedForm.OperatingMode.Dialog, kiosk.Service.GetMode());
            Assert.Equal("Drive on the scale", kiosk.Call(() => Part<Label3D>(screen).Text));
            Assert.Equal("WEIGHT", kiosk.Call(() => screen.Caption));
            Assert.Equal(new[] { "CompleteStep Station1 N" }, Received());
        }

        [Fact]
        public void ConfirmationShowsTheEntriesOkConfirmsAndCancelResetsTheStation()
        {
            var screen = Screen<ucConfirmation>();
            kiosk.Service.ConfirmEntries(Table("Truck=T42", "Product=Sand"));
            var grid = Part<DataGrid>(screen);
            var buttons = Part<ButtonBar>(screen);
            Size size = kiosk.Call(() => buttons.Size);
            Assert.Equal((int)UnattendedForm.OperatingMode.Confirmation, kiosk.Service.GetMode());
            Assert.Equal("T42", kiosk.Call(() => grid[0, 1]));
            Assert.Equal("Sand", kiosk.Call(() => grid[1, 1]));
            Tap(buttons, size.Width / 4, size.Height / 2);
            Tap(buttons, size.Width * 3 / 4, size.Height / 2);

            Assert.Equal(new[] { "ConfirmSuccess Station1", "ResetStation Station1" }, Received());
        }

        [Fact]
        public void IdleShowsTheCaptionOrSystemOfflineWhenTheServerIsGoneAndHoldingTheLabelLeavesIt()
        {
            var screen = Screen<ucIdle>();
            var label = Part<Label3D>(screen);
            kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.Idle);
            kiosk.Service.SetCaption("CLOSED");
            Assert.Equal("CLOSED", kiosk.Call(() => label.Text));
            Tap(label, 10, 10);
            // A tap is no hold: the hold's five seconds pass and the screen stays.
            Assert.False(Kiosk.WaitFor(() => kiosk.Service.GetMode() != (int)UnattendedForm.OperatingMode.Idle, 6500));

            kiosk.Call(() => { Ui.Send(label, 0x201, 1, 0); return true; });
            Assert.True(Kiosk.WaitFor(() => kiosk.Service.GetMode() == (int)UnattendedForm.OperatingMode.MainMenu));
            kiosk.Call(() => { Ui.Send(label, 0x202, 0, 0); return true; });

            kiosk.Service.ConfigureClient("127.0.0.1", 18812, "Station1");
            kiosk.Service.AddItems("Name", "Code", Table("Sand=S1"));
            var menu = Part<GalleryControl>(Screen<ucMain>());
            Tap(menu, 50, 50);
            Assert.Equal((int)UnattendedForm.OperatingMode.Idle, kiosk.Service.GetMode());
            Assert.Equal("SYSTEM OFFLINE", kiosk.Call(() => label.Text));
        }

        [Fact]
        public void DrawingASignatureEnablesSignatureCompleteWhichSendsItAsAJpeg()
        {
            var screen = Screen<ucSignature>();
            var panel = Part<DrawingPanel>(screen);
            var button = Part<Button>(screen);
            kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.Signature);
            Thread.Sleep(500);
            Assert.False(kiosk.Call(() => button.Enabled));
            kiosk.Call(() =>
            {
                Ui.Send(panel, 0x201, 1, (20 << 16) | 20);
                Ui.Send(panel, 0x200, 1, (60 << 16) | 200);
                Ui.Send(panel, 0x202, 0, (60 << 16) | 200);
                return true;
            });
            Assert.True(Kiosk.WaitFor(() => kiosk.Call(() => button.Enabled)));
            Tap(button, 10, 10);

            Assert.Equal("SaveSignature Station1", Received().Single().Substring(0, 22));
            using (var jpeg = new Bitmap(new MemoryStream(ScaleService.Signatures.Last())))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, jpeg.RawFormat.Guid);
                Assert.True(jpeg.GetPixel(110, 40).GetBrightness() < 0.5);
            }
        }

        [Fact]
        public void AxleScalesShowTheHostScalesWeightAndStartCompletesTheStep()
        {
            var screen = Screen<ucScales>();
            ScaleDevice.Scales["A"].Gross = 12340;
            try
            {
                kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.Scales);
                kiosk.Service.SetCaption("WEIGH");
                var scales = kiosk.Call(() => Ui.Find<ScaleControl>(screen));
                Assert.Equal(4, scales.Count);
                foreach (ScaleControl scale in scales)
                    Assert.True(Kiosk.WaitFor(() => kiosk.Call(() => Ui.Find<Label>(scale).Any(l => l.Text == "12340"))));
                var start = kiosk.Call(() => Ui.Find<Button>(screen).Single(b => b.Text == "WEIGH"));
                Tap(start, 10, 10);

                Assert.Equal(new[] { "CompleteStep Station1 " }, Received());
            }
            finally
            {
                ScaleDevice.Scales["A"].Gross = 0;
            }
        }
    }
}
