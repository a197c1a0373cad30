using System.Collections.Generic;
using System.Drawing;
using SeltaTro.Controls;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class GalleryControlTests
    {
        [Fact]
        public void TheArrowTurnsThePageAndATapRaisesItemClickedWithTheTile()
        {
            var gallery = new GalleryControl { Size = new Size(640, 400), Rows = 2, Columns = 3, UseTheme = false };
            for (int i = 0; i < 7; i++)
                gallery.AddItem("Tile " + i, null, i);
            var clicked = new List<object>();
            int pages = 0;
            gallery.ItemClicked += (sender, item) => clicked.Add(item.Value);
            gallery.PageChanged += sender => pages++;
            using (Ui.Show(gallery))
            {
                gallery.Refresh();
                Ui.Tap(gallery, 100, 50);
                Ui.Tap(gallery, 620, 150);
                Ui.Tap(gallery, 100, 50);

                Assert.Equal(1, gallery.SelectedPage);
                Assert.Equal(1, pages);
                Assert.Equal(new object[] { 0, 6 }, clicked);
            }
        }
    }
}
