using System.Drawing;
using SeltaTro.Controls;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class Label3DTests
    {
        [Fact]
        public void PaintsItsTextInItsColourOverItsParentsBackground()
        {
            var label = new Label3D { Size = new Size(300, 60), Text = "WWW", ForeColor = Color.Red, UseTheme = false, Font = new Font("Arial", 24F, FontStyle.Bold) };
            using (Ui.Show(label))
            {
                Bitmap snapshot = Ui.Snapshot(label);

                Assert.True(Ui.Shows(snapshot, Color.Red));
                Assert.Equal(Color.White.ToArgb(), snapshot.GetPixel(1, 1).ToArgb());
            }
        }
    }
}
