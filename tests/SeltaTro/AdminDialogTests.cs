using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SeltaTro;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Restarter;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    // A setting panel of the calling program.
    public class ScannerSettings : AdminPanel
    {
        public ScannerSettings()
        {
            Caption = "Scanner";
            GroupName = "Hardware";
            Mode = AdminGroup.User;
        }
    }

    // A base the calling program's panels share; the menu cannot create it.
    public abstract class HardwareSettings : AdminPanel
    {
    }

    [Collection("Forms")]
    public class AdminDialogTests
    {
        public AdminDialogTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
        }

        [Fact]
        public void TheMenuListsThePanelsOfItsGroupAndRebootSettingsSavesWhatWasEntered()
        {
            var technician = new List<string>();
            Ui.WhenOpen<AdminDialog>(menu =>
            {
                GalleryControl gallery = Ui.Find<GalleryControl>(menu)[0];
                technician.AddRange(Captions(gallery));
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    RebootSettings panel = Ui.Find<RebootSettings>(popup)[0];
                    CheckBox enable = Ui.Find<CheckBox>(panel)[0];
                    Ui.Tap(enable, 5, 5);
                    Ui.WhenOpen<BaseDialog>(keypad => Ui.Type(Ui.Find<TextBox>(keypad)[0], "5\r"));
                    Ui.Tap(Ui.Find<Button>(panel).Find(button => button.Name == "button2"), 5, 5);
                    TapButton(popup, "OK");
                });
                TapTile(gallery, "Auto Restart");
                Close(menu);
            });
            AdminDialog.ShowUserSettings(typeof(AdminDialogTests).Assembly, AdminGroup.Technician);

            var user = new List<string>();
            Ui.WhenOpen<AdminDialog>(menu =>
            {
                user.AddRange(Captions(Ui.Find<GalleryControl>(menu)[0]));
                Close(menu);
            });
            AdminDialog.ShowUserSettings(typeof(AdminDialogTests).Assembly, AdminGroup.User);

            Assert.Subset(new HashSet<string>(technician), new HashSet<string> { "Auto Restart", "Dialogs", "Date / Time", "Network", "Reboot", "Web Server" });
            Assert.DoesNotContain("Scanner", technician);
            Assert.Subset(new HashSet<string>(user), new HashSet<string> { "Scanner", "Dialogs", "Reboot" });
            Assert.DoesNotContain("Auto Restart", user);
            Assert.True(LocalSettings.ReadBool("Restart", "Enabled", false));
            Assert.Equal("21", LocalSettings.ReadString("Restart", "Hour", ""));
            Assert.Equal("5", LocalSettings.ReadString("Restart", "Minute", ""));
        }

        [Fact]
        public void RebootSettingsOpensItsKeypadOverTextThatIsNoNumber()
        {
            using (var panel = new RebootSettings())
            using (Ui.Show(panel))
            {
                TextBox minute = Ui.Find<TextBox>(panel).Find(box => box.Name == "textBox2");
                minute.Text = "ab";
                Ui.WhenOpen<BaseDialog>(keypad => Ui.Type(Ui.Find<TextBox>(keypad)[0], "7\r"));
                Ui.Tap(Ui.Find<Button>(panel).Find(button => button.Name == "button2"), 5, 5);
                Assert.Equal("7", minute.Text);
            }
        }

        [Fact]
        public void DialogSettingsSavesTheKeyboardTimeOutEnteredOnItsKeypad()
        {
            LocalSettings.WriteInt("Keyboard", "TimeOut", 30);
            Ui.WhenOpen<AdminDialog>(menu =>
            {
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    EditBox box = Ui.Find<EditBox>(popup)[0];
                    Ui.WhenOpen<BaseDialog>(keypad => Ui.Type(Ui.Find<TextBox>(keypad)[0], "0\r"));
                    Ui.Tap(box, box.Width - 10, box.Height / 2);
                    TapButton(popup, "OK");
                });
                TapTile(Ui.Find<GalleryControl>(menu)[0], "Dialogs");
                Close(menu);
            });
            AdminDialog.ShowUserSettings(typeof(AdminDialogTests).Assembly, AdminGroup.User);

            Assert.Equal(300, LocalSettings.ReadInt("Keyboard", "TimeOut", 0));
        }

        [Fact]
        public void APanelsHelpShowsItsTextAndCancelDropsTheEntry()
        {
            var calls = new List<string>();
            using (var panel = new ScannerSettings())
            {
                panel.OnShown += () => calls.Add("load");
                panel.OnSave += () => calls.Add("save");
                panel.OnCancel += () => calls.Add("cancel");
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    Ui.WhenOpen<MessageDialog>(help =>
                    {
                        calls.Add(Ui.Find<Label3D>(help)[0].Text);
                        TapButton(help, "OK");
                    });
                    TapButton(popup, "HELP");
                    TapButton(popup, "CANCEL");
                });
                PopupDlg.ShowPanel(panel);
                Assert.False(panel.IsDisposed);
            }

            Assert.Equal(new[] { "load", new ScannerSettings().GetHelp(), "cancel" }, calls);
        }

        [Fact]
        public void TheSystemTilesStartTheDevicesProgramsAndTheMenuStaysOpen()
        {
            ManagedFramework.Program.CreateDevice();
            File.Delete(@"\Windows\SetPowerState.log");
            File.Delete(@"\Windows\ctlpnl.log");
            File.Delete(@"\Windows\connmc.log");
            bool open = false;
            Ui.WhenOpen<AdminDialog>(menu =>
            {
                GalleryControl gallery = Ui.Find<GalleryControl>(menu)[0];
                TapTile(gallery, "Reboot");
                TapTile(gallery, "Date / Time");
                TapTile(gallery, "Network");
                open = menu.Visible;
                Close(menu);
            });
            AdminDialog.ShowUserSettings(typeof(AdminDialogTests).Assembly, AdminGroup.User);

            Assert.True(open);
            for (int i = 0; i < 50 && !File.Exists(@"\Windows\SetPowerState.log"); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal("reboot", File.ReadAllText(@"\Windows\SetPowerState.log").Trim());
            Assert.Equal("cplmain.cpl,13", File.ReadAllText(@"\Windows\ctlpnl.log").Trim());
            Assert.True(File.Exists(@"\Windows\connmc.log"));
        }

        [Fact]
        public void TheLogoHeldAsksForThePasswordAndTheUserPasswordOpensTheMenuWhereANewOneIsStored()
        {
            var logo = new LogoButton { Size = new System.Drawing.Size(200, 62), TimerDuration = 1, UserPassword = "1234" };
            var events = new List<string>();
            logo.BeforePassword += () => events.Add("before");
            logo.AfterPassword += () => events.Add("after");
            logo.OnPassword += password => events.Add("password " + password);
            using (Ui.Show(logo))
            {
                Ui.WhenOpen<PasswordDialog>(dialog => Ui.Type(Ui.Find<EditBox>(dialog)[0], "1234\r"));
                Ui.WhenOpen<AdminDialog>(menu =>
                {
                    events.Add("menu");
                    Ui.WhenOpen<PasswordDialog>(dialog => Ui.Type(Ui.Find<EditBox>(dialog)[0], "2468\r"));
                    TapTile(Ui.Find<GalleryControl>(menu)[0], "User Password");
                    Close(menu);
                });
                Hold(logo, events, 1);

                Ui.WhenOpen<PasswordDialog>(dialog => Ui.Type(Ui.Find<EditBox>(dialog)[0], "99\r"));
                Hold(logo, events, 2);
            }

            Assert.Equal(new[] { "before", "menu", "after", "before", "password 99", "after" }, events);
            Assert.Equal("2468", LocalSettings.ReadString("Passwords", "User", ""));
        }

        // Presses the logo until its TimerDuration has marked the key down, lets go and waits until the password step
        // has ended.
        static void Hold(LogoButton logo, List<string> events, int times)
        {
            Ui.Send(logo, 0x201, 1, (10 << 16) | 10);
            Assert.True(BackupRepositoryTests.Pump(() => logo.Keys[0].Down));
            Ui.Send(logo, 0x202, 0, (10 << 16) | 10);
            Assert.True(BackupRepositoryTests.Pump(() => events.FindAll(e => e == "after").Count == times));
        }

        static List<string> Captions(GalleryControl gallery)
        {
            return gallery.Items.FindAll(item => !item.IsSpacer).ConvertAll(item => item.Caption);
        }

        // Turns the gallery's pages with the right arrow to the tile's page and taps the tile.
        internal static void TapTile(GalleryControl gallery, string caption)
        {
            int index = gallery.Items.FindIndex(item => item.Caption == caption);
            int perPage = gallery.Rows * gallery.Columns;
            while (gallery.SelectedPage < index / perPage)
                Ui.Tap(gallery, gallery.Width - 10, gallery.Height / 2);
            while (gallery.SelectedPage > index / perPage)
                Ui.Tap(gallery, 10, gallery.Height / 2);
            int slot = index % perPage;
            int width = gallery.Width - 128, height = gallery.Height - 40;
            Ui.Tap(gallery, 64 + width * (2 * (slot % gallery.Columns) + 1) / (2 * gallery.Columns),
                height * (2 * (slot / gallery.Columns) + 1) / (2 * gallery.Rows));
        }

        internal static void TapButton(Control parent, string caption)
        {
            ButtonBar bar = parent as ButtonBar ?? Ui.Find<ButtonBar>(parent)[0];
            int index = bar.Items.FindIndex(item => item.Caption == caption);
            Ui.Tap(bar, bar.Width * (2 * index + 1) / (2 * bar.Items.Count), bar.Height / 2);
        }

        // The close button at the right of the menu's header.
        internal static void Close(Form menu)
        {
            HeaderControl header = Ui.Find<HeaderControl>(menu)[0];
            Ui.Tap(header, header.Width - 20, header.Height / 2);
        }
    }
}
