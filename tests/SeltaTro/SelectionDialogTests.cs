using System.Collections.Generic;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Data;
using SeltaTro.Forms;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class SelectionDialogTests
    {
        [Fact]
        public void ChoosingFromARepositoryQueriesAsYouTypeAndReturnsTheSelection()
        {
            LocalSettings.FileName = Ui.SettingsFile;
            DataRepositoryTests.UseDatabase(Session.Providers.SQLCe);
            using (var repository = new ProgramRepository(typeof(Truck)))
            {
                for (int i = 0; i < 12; i++)
                {
                    Truck truck = repository.CreateObject<Truck>();
                    truck.Plate = string.Format("T-{0:00}", i);
                    truck.Save();
                }
                var listed = new List<string>();
                Ui.WhenOpen<SelectionDialog>(dialog =>
                {
                    ListBox list = Ui.Find<ListBox>(dialog)[0];
                    listed.Add(list.Items.Count.ToString());
                    Ui.Type(Ui.Find<TextBox>(dialog)[0], "1");
                    foreach (object item in list.Items)
                        listed.Add(list.GetItemText(item));
                    list.SelectedIndex = 2;
                    AdminDialogTests.TapButton(dialog, "OK");
                });

                Truck chosen = (Truck)SelectionDialog.Choose(repository, typeof(Truck), "Plate", "Truck", false);

                Assert.Equal(new[] { "10", "T-01", "T-10", "T-11" }, listed);
                Assert.Equal("T-11", chosen.Plate);
            }
        }

        [Fact]
        public void TheSelectorTakesASearchBeforeAnyDataIsLoaded()
        {
            var selector = new ucSelector();
            using (Ui.Show(selector))
            {
                TextBox search = Ui.Find<TextBox>(selector)[0];
                search.Text = "a";
                Assert.Equal("a", search.Text);
            }
        }
    }
}
