using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class HeaderControlTests
    {
        [Fact]
        public void TheArrowsSelectTheNextAndPreviousCaption()
        {
            var header = new HeaderControl { Size = new Size(400, 50), UseTheme = false, ForeColor = Color.Yellow, Font = new Font("Arial", 20F, FontStyle.Bold) };
            header.AddItem("One");
            header.AddItem("Two");
            header.SelectedItemIndex = 0;
            var selected = new List<int>();
            header.OnSelectedItemIndexChanged += index => selected.Add(index);
            using (Ui.Show(header))
            {
                Assert.True(Ui.Shows(Ui.Snapshot(header), Color.Yellow));

                Ui.Tap(header, 390, 25);
                Assert.Equal("Two", header.Text);
                Ui.Tap(header, 390, 25);
                Ui.Tap(header, 10, 25);

                Assert.Equal("One", header.Text);
                Assert.Equal(new[] { 1, 0 }, selected);
            }
        }

        [Fact]
        public void TheCloseButtonClosesItsFormUnlessOnClosePressedIsHandled()
        {
            var header = new HeaderControl { Size = new Size(400, 50), ShowCloseButton = true };
            Form form = Ui.Show(header);
            int pressed = 0;
            HeaderControl.HeaderControlClose handler = () => pressed++;
            header.OnClosePressed += handler;
            Ui.Tap(header, 390, 25);
            Assert.Equal(1, pressed);
            Assert.False(form.IsDisposed);

            header.OnClosePressed -= handler;
            Ui.Tap(header, 390, 25);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void TheRightArrowPagesAndDoesNotCloseWhileItemsShow()
        {
            var header = new HeaderControl { Size = new Size(400, 50), ShowCloseButton = true };
            header.AddItem("One");
            header.AddItem("Two");
            header.SelectedItemIndex = 0;
            using (Form form = Ui.Show(header))
            {
                Ui.Tap(header, 390, 25);
                Assert.Equal("Two", header.Text);
                Assert.False(form.IsDisposed);
            }
        }
    }
}
