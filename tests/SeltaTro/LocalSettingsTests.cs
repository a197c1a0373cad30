using System;
using System.IO;
using System.Threading.Tasks;
using SeltaTro;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class LocalSettingsTests
    {
        public LocalSettingsTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
        }

        [Fact]
        public void ValuesOfEachTypeGoToTheFileAndTheWholeDocumentReadsBackFromIt()
        {
            var date = new DateTime(2024, 5, 6, 7, 8, 9);
            LocalSettings.WriteBool("Test", "Bool", true);
            LocalSettings.WriteInt("Test", "Int", 42);
            LocalSettings.WriteDouble("Test", "Double", 2.5);
            LocalSettings.WriteString("Test", "String", "scale");
            LocalSettings.WriteDateTime("Test", "Date", date);
            LocalSettings.WriteStrings("Test", "Strings", new[] { "a", "b" });
            string file = File.ReadAllText(LocalSettings.FileName);
            Assert.Contains("<add key=\"Int\" value=\"42\" />", file);
            Assert.Contains("<add key=\"Strings\" value=\"a&#xA;b\" />", file);
            Assert.Contains("<add key=\"Int\" value=\"42\" />", LocalSettings.ReadSettings());

            LocalSettings.WriteInt("Test", "Int", 0);
            LocalSettings.ApplySettings(file);

            Assert.Contains("<add key=\"Int\" value=\"42\" />", File.ReadAllText(LocalSettings.FileName));
            Assert.True(LocalSettings.ReadBool("Test", "Bool", false));
            Assert.Equal(42, LocalSettings.ReadInt("Test", "Int", 0));
            Assert.Equal(2.5, LocalSettings.ReadDouble("Test", "Double", 0));
            Assert.Equal("scale", LocalSettings.ReadString("Test", "String", ""));
            Assert.Equal(date, LocalSettings.ReadDateTime("Test", "Date", DateTime.MinValue));
            Assert.Equal(new[] { "a", "b" }, LocalSettings.ReadStrings("Test", "Strings", new string[0]));
        }

        [Fact]
        public void TheSettingsBackUpToTheUsbDriveAndRestoreFromItAndStayOpenToOtherThreads()
        {
            bool created = !Directory.Exists(@"\Hard disk");
            Directory.CreateDirectory(@"\Hard disk");
            try
            {
                LocalSettings.WriteInt("Test", "Backup", 1);
                AdminDialog.LocateCallback("Settings", "Backup", AdminGroup.User).DoCallback();
                Assert.Contains("key=\"Backup\" value=\"1\"", File.ReadAllText(@"\Hard disk\LocalSettings.config"));
                Assert.True(Task.Run(() => LocalSettings.WriteInt("Test", "Backup", 2)).Wait(5000));

                Ui.WhenOpen<MessageDialog>(dialog =>
                {
                    ButtonBar bar = Ui.Find<ButtonBar>(dialog)[0];
                    Ui.Tap(bar, bar.Width / 4, bar.Height / 2);
                });
                AdminDialog.LocateCallback("Settings", "Restore", AdminGroup.User).DoCallback();

                Assert.True(Task.Run(() => LocalSettings.ReadInt("Test", "Backup", 0)).Wait(5000));
                Assert.Equal(1, LocalSettings.ReadInt("Test", "Backup", 0));
                Assert.Contains("key=\"Backup\" value=\"1\"", File.ReadAllText(LocalSettings.FileName));
            }
            finally
            {
                if (created)
                    Directory.Delete(@"\Hard disk", true);
                else
                    File.Delete(@"\Hard disk\LocalSettings.config");
            }
        }
    }
}
