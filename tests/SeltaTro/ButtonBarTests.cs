using System.Collections.Generic;
using System.Drawing;
using SeltaTro.Controls;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class ButtonBarTests
    {
        [Fact]
        public void TheArrowPagesByOneItemAndATapRaisesButtonClickWithTheButtonShown()
        {
            var bar = new ButtonBar { Size = new Size(400, 60), ButtonsPerPage = 2, UseTheme = false, ForeColor = Color.Yellow, Font = new Font("Arial", 20F, FontStyle.Bold) };
            bar.AddItem("A");
            bar.AddItem("B");
            bar.AddItem("C");
            var clicked = new List<string>();
            bar.ButtonClick += item => clicked.Add(item.Caption);
            using (Ui.Show(bar))
            {
                Assert.True(Ui.Shows(Ui.Snapshot(bar), Color.Yellow));

                Ui.Tap(bar, 390, 30);
                Ui.Tap(bar, 100, 30);
                Ui.Tap(bar, 10, 30);
                Ui.Tap(bar, 300, 30);
                // Removing an item from a later page so that all fit shows the first again.
                Ui.Tap(bar, 390, 30);
                bar.RemoveItem("C");
                Ui.Tap(bar, 100, 30);

                Assert.Equal(new[] { "B", "B", "A" }, clicked);
            }
        }

        [Fact]
        public void AVerticalBarDrawsItsButtonsWhenTheyFitAndBetweenItsArrowsWhenNot()
        {
            var bar = new ButtonBar { Size = new Size(100, 400), ButtonsPerPage = 2, Orientation = ButtonBar.ButtonBarOrientation.Vertical, UseTheme = false, ForeColor = Color.Yellow, Font = new Font("Arial", 20F, FontStyle.Bold) };
            bar.AddItem("A");
            using (Ui.Show(bar))
            {
                Assert.True(Ui.Shows(Ui.Snapshot(bar), Color.Yellow));

                bar.AddItem("B");
                bar.AddItem("C");
                Assert.True(Ui.Shows(Ui.Snapshot(bar), Color.Yellow));
            }
        }

        [Fact]
        public void AButtonsNamedImageIsDrawnFromTheFormsAssembly()
        {
            var bar = new ButtonBar { Size = new Size(300, 80), ButtonsPerPage = 1, UseTheme = false };
            bar.AddItem("Red", "", "red_16.png");
            using (Ui.Show(bar))
                Assert.True(Ui.Shows(Ui.Snapshot(bar), Color.Red));
        }

        [Fact]
        public void AButtonsOwnImageIsStillTheCallersAfterItIsDrawn()
        {
            var image = new Bitmap(32, 32);
            var bar = new ButtonBar { Size = new Size(400, 60), UseTheme = false };
            bar.AddItem("Scan", image);
            using (Ui.Show(bar))
            {
                bar.Refresh();
                bar.Refresh();
                Assert.Equal(32, image.Width);
            }
        }
    }
}
