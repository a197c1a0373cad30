using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Utility;
using ValviLor;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class DialogTests
    {
        public DialogTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
        }

        [Fact]
        public void MessageDialogReturnsTheButtonTappedAndTheDefaultOneOnTimeOut()
        {
            Ui.WhenOpen<MessageDialog>(dialog =>
            {
                ButtonBar bar = Ui.Find<ButtonBar>(dialog)[0];
                Ui.Tap(bar, bar.Width * 3 / 4, bar.Height / 2);
            });
            Assert.Equal("NO", MessageDialog.ShowMessage("Question", "Proceed?", new[] { "YES", "NO" }).Caption);

            Assert.Equal("LATER", MessageDialog.ShowMessage("Question", "Proceed?", 1, 1, new[] { "NOW", "LATER" }).Caption);
        }

        [Fact]
        public void MessageDialogKeepsTheTappedButtonsCaptionWhenACountdownRuns()
        {
            Ui.WhenOpen<MessageDialog>(dialog => AdminDialogTests.TapButton(dialog, "LATER"));
            ButtonBarItem picked = MessageDialog.ShowMessage("Question", "Proceed?", 3, 0, new[] { "NOW", "LATER" });

            // The countdown's next tick would come within the second and a half.
            var until = System.DateTime.Now.AddMilliseconds(1500);
            while (System.DateTime.Now < until)
                Application.DoEvents();
            Assert.Equal("LATER", picked.Caption);
        }

        [Fact]
        public void GalleryDialogReturnsTheTileTapped()
        {
            Ui.WhenOpen<GalleryDialog>(dialog =>
            {
                GalleryControl gallery = Ui.Find<GalleryControl>(dialog)[0];
                Ui.Tap(gallery, gallery.Width / 2, gallery.Height / 4);
            });
            Assert.Equal("Green", GalleryDialog.Choose(new List<string> { "Red", "Green", "Blue" }, "Colour"));
        }

        [Fact]
        public void PasswordDialogReturnsWhatWasTyped()
        {
            Ui.WhenOpen<PasswordDialog>(dialog => Ui.Type(Ui.Find<EditBox>(dialog)[0], "4711\r"));
            Assert.Equal("4711", PasswordDialog.GetPassword());
        }

        [Fact]
        public void KeyboardDialogWritesTheEditedValueBackOnEnterOnly()
        {
            string text = "AB";
            Ui.WhenOpen<BaseDialog>(dialog => Ui.Type(Ui.Find<TextBox>(dialog)[0], "C\r"));
            Assert.Equal(DialogResult.OK, KeyboardDialog.GetStringValue("Name", ref text));
            Assert.Equal("ABC", text);

            int number = 5;
            Ui.WhenOpen<BaseDialog>(dialog => Ui.Type(Ui.Find<TextBox>(dialog)[0], "7\r"));
            Assert.Equal(DialogResult.OK, KeyboardDialog.GetIntegerValue("Port", ref number));
            Assert.Equal(57, number);

            Ui.WhenOpen<BaseDialog>(dialog => Ui.Type(Ui.Find<TextBox>(dialog)[0], "9\x1B"));
            Assert.Equal(DialogResult.Cancel, KeyboardDialog.GetIntegerValue("Port", ref number));
            Assert.Equal(57, number);
        }

        [Fact]
        public void KeyboardDialogKeepsTheDecimalPointUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                double value = 1.5;
                Ui.WhenOpen<BaseDialog>(dialog => Ui.Type(Ui.Find<TextBox>(dialog)[0], "\r"));
                Assert.Equal(DialogResult.OK, KeyboardDialog.GetNumericValue("Weight", ref value));
                Assert.Equal(1.5, value);

                value = 0;
                Ui.WhenOpen<BaseDialog>(dialog => Ui.Type(Ui.Find<TextBox>(dialog)[0], ".5\r"));
                Assert.Equal(DialogResult.OK, KeyboardDialog.GetNumericValue("Weight", ref value));
                Assert.Equal(0.5, value);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void BackupStatusShowsProgressFromAWorkerAndReportsCanceled()
        {
            using (var status = new BackupStatus())
            {
                status.Show();
                var worker = new Thread(() => { status.SetCaption("Copying"); status.SetProgress(40); });
                worker.Start();
                while (worker.IsAlive)
                    Application.DoEvents();
                GradientProgressBar overall = Ui.Find<GradientProgressBar>(status)[1];
                Assert.Equal(40, overall.Value);
                Assert.Contains(Ui.Find<Label3D>(status), label => label.Text == "Copying");

                ImageButton cancel = Ui.Find<ImageButton>(status)[0];
                Ui.Tap(cancel, 10, 10);
                Assert.True(status.Canceled);
                Assert.True(status.Visible);
            }
        }

        [Fact]
        public void WaitingForExcelDlgShows()
        {
            using (var dialog = new WaitingForExcelDlg())
            {
                dialog.Show();
                Application.DoEvents();
                Label3D label = Ui.Find<Label3D>(dialog)[0];
                Assert.True(label.Visible);
                Assert.True(Ui.Shows(Ui.Snapshot(label), label.ShadowColor));
            }
        }
    }
}
