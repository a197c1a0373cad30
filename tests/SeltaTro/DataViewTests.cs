using System.Collections.Generic;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.DataControls;
using Xunit;

namespace Tests.SeltaTro
{
    public class Weighing
    {
        [VisibleInListView(Caption = "Gross kg", ColumnIndex = 1)]
        public int Gross { get; set; }
        [VisibleInListView(ColumnIndex = 0)]
        public string Name { get; set; }
        public string Note { get; set; }
    }

    [Collection("Forms")]
    public class DataViewTests
    {
        static List<Weighing> Weighings(int count)
        {
            var list = new List<Weighing>();
            for (int i = 0; i < count; i++)
                list.Add(new Weighing { Name = "Truck " + i, Gross = 1000 + i });
            return list;
        }

        [Fact]
        public void TheGridShowsTheMarkedColumnsAndTheNavigatorMovesUnlessHandled()
        {
            var view = new DataView { ShowAdd = false, Size = new System.Drawing.Size(600, 400) };
            var clicked = new List<string>();
            view.ButtonClick += (sender, args) =>
            {
                clicked.Add(args.ButtonType.ToString());
                args.Handled = args.ButtonType == DatabaseNavigator.NavigatorButton.First;
            };
            using (Ui.Show(view))
            {
                view.DataSource = Weighings(3);
                DataGridTableStyle style = Ui.Find<DataGrid>(view)[0].TableStyles[0];
                var columns = new List<string>();
                foreach (DataGridColumnStyle column in style.GridColumnStyles)
                    columns.Add(column.MappingName + ":" + column.HeaderText);
                ButtonBar bar = Ui.Find<ButtonBar>(view)[0];

                AdminDialogTests.TapButton(bar, ">");
                AdminDialogTests.TapButton(bar, ">>");
                AdminDialogTests.TapButton(bar, "<<");

                Assert.Equal(new[] { "Name:Name", "Gross:Gross kg" }, columns);
                Assert.DoesNotContain(bar.Items, item => item.Caption == "ADD");
                Assert.Equal(new[] { "Next", "Last", "First" }, clicked);
                Assert.Equal(2, view.CurrentRowIndex);
            }
        }

        [Fact]
        public void TheGalleryViewPagesItsListWithTheNavigator()
        {
            var view = new GalleryView { Size = new System.Drawing.Size(600, 400) };
            using (Ui.Show(view))
            {
                view.DataSource = Weighings(8);
                GalleryControl gallery = Ui.Find<GalleryControl>(view)[0];
                ButtonBar bar = Ui.Find<ButtonBar>(view)[0];
                var pages = new List<int>();
                foreach (string button in new[] { ">", ">", "<<", ">>" })
                {
                    AdminDialogTests.TapButton(bar, button);
                    pages.Add(gallery.SelectedPage);
                }
                Ui.Tap(gallery, gallery.Width / 2, gallery.Height / 4);

                Assert.Equal(new[] { 1, 1, 0, 1 }, pages);
                Assert.Equal("Truck 7", view.CurrentItem.Caption);
            }
        }
    }
}
