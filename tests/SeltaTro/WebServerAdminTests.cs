using System.Drawing;
using SeltaTro;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class WebServerAdminTests
    {
        [Fact]
        public void TheTechnicianSwitchesTheWebServerOnAndTheSwitchIsSaved()
        {
            LocalSettings.FileName = Ui.SettingsFile;
            LocalSettings.WriteBool("WebServer", "Enabled", false);
            bool shown = false;
            Ui.WhenOpen<AdminDialog>(menu =>
            {
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    Ui.Tap(Ui.Find<SlideSwitch>(popup)[0], 5, 5);
                    // The switched button shows in the designer's color.
                    shown = Ui.Shows(Ui.Snapshot(Ui.Find<SlideSwitch>(popup)[0]), Color.Maroon);
                    AdminDialogTests.TapButton(popup, "OK");
                });
                AdminDialogTests.TapTile(Ui.Find<GalleryControl>(menu)[0], "Web Server");
                AdminDialogTests.Close(menu);
            });
            AdminDialog.ShowUserSettings(typeof(WebServerAdminTests).Assembly, AdminGroup.Technician);

            Assert.True(LocalSettings.ReadBool("WebServer", "Enabled", false));
            Assert.True(shown);
        }
    }
}
