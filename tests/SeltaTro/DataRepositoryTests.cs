using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SeltaTro;
using SeltaTro.Controls;
using SeltaTro.Data;
using SeltaTro.DataControls;
using SeltaTro.Forms;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    // The repository of a program that uses the library, naming its business objects before the first access; each
    // one plays a new start of the program, since the schema is made once a process.
    public class ProgramRepository : DataRepository
    {
        public ProgramRepository(params Type[] businessObjects)
        {
            DbCreated = false;
            BusinessObjects.AddRange(businessObjects);
        }
    }

    [Collection("Forms")]
    public class DataRepositoryTests
    {
        public DataRepositoryTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
        }

        // Points the settings at a new database of the provider.
        internal static void UseDatabase(Session.Providers provider)
        {
            LocalSettings.WriteInt("Database", "Provider", (int)provider);
            LocalSettings.WriteString("Database", "Catalog", SessionTests.NewSession(provider).Catalog);
        }

        [Theory]
        [InlineData(Session.Providers.SQLite)]
        [InlineData(Session.Providers.SQLCe)]
        public void BusinessObjectIsSavedFoundListedAndItsSchemaCreatedAndUpdated(Session.Providers provider)
        {
            UseDatabase(provider);
            Truck kept;
            using (var repository = new ProgramRepository(typeof(Truck)))
            {
                kept = repository.CreateObject<Truck>();
                kept.Plate = "AB-1";
                kept.Axles = 5;
                kept.Save();
                Truck deleted = repository.CreateObject<Truck>();
                deleted.Plate = "CD-2";
                deleted.Save();
                deleted.OnDelete();

                Truck found = repository.FindObject<Truck>("Oid", kept.Oid);
                Assert.Equal(new object[] { "AB-1", 5, true }, new object[] { found.Plate, found.Axles, found.Active });
                found.Axles = 6;
                found.Save();
                Assert.Equal(6, repository.FindObject<Truck>("Plate", "AB-1").Axles);
                Assert.False(repository.FindObject<Truck>("Plate", "CD-2").Active);
                Assert.Equal(new[] { "AB-1" }, repository.GetObjects<Truck>().ConvertAll(t => t.Plate));
                Assert.Equal(new[] { "AB-1" }, repository.GetObjects<Truck>("SELECT * FROM [Truck] WHERE [Plate] LIKE @Param1", "%-%").ConvertAll(t => t.Plate));
                Assert.Equal(2, repository.GetObjects<Truck>(true).Count);
                Assert.Equal(new[] { "AB-1" }, new BOCollection(repository.session, typeof(Truck), "Plate").Items.ConvertAll(t => ((Truck)t).Plate));
            }
            using (var later = new ProgramRepository(typeof(TruckV2)))
            {

                TruckV2 upgraded = later.FindObject<TruckV2>("Plate", "AB-1");
                upgraded.Tare = 14.5;
                upgraded.Save();
                Assert.True(later.session.GetSchema().Tables["Truck"].Columns.Contains("Tare"));
                Assert.Equal(14.5, later.FindObject<TruckV2>("Oid", kept.Oid).Tare);
            }
        }

        [Fact]
        public void TheServerPanelStartsTheDataServerARemoteSessionReachesAndStopsIt()
        {
            Session device = SessionTests.NewSession(Session.Providers.SQLCe);
            device.CreateUpdateSchema(new Version("1.0.0.0"), typeof(Scale));
            Session remote = new Session { Provider = Session.Providers.Remote, DataSource = "127.0.0.1", Port = 18351, Catalog = device.Catalog };
            new DataRepository().Dispose();

            SetServer(true, "18351");
            Scale scale = remote.CreateObject<Scale>();
            scale.Name = "North";
            scale.Save();
            SetServer(false, "18351");

            Assert.Equal("North", device.FindObject<Scale>("Oid", scale.Oid).Name);
            Assert.Equal(18351, LocalSettings.ReadInt("Database", "Server_Port", 0));
            Assert.ThrowsAny<Exception>(() => remote.GetObjects<Scale>());
        }

        [Fact]
        public void TheSettingsPanelSavesTheConnectionAndItsTestReportsSuccessAndFailure()
        {
            string good = SessionTests.NewSession(Session.Providers.SQLite).Catalog;
            string bad = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Data.db");
            new DataRepository().Dispose();
            var reports = new List<string>();
            Ui.WhenOpen<AdminDialog>(menu =>
            {
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    DbSettings panel = Ui.Find<DbSettings>(popup)[0];
                    List<EditBox> boxes = Ui.Find<EditBox>(panel);
                    EditBox catalog = boxes.Find(box => box.Name == "editBoxDatabase");
                    Ui.Find<ComboBox>(panel)[0].SelectedIndex = 3;
                    boxes.Find(box => box.Name == "editBoxPort").Text = "0";
                    foreach (string name in new[] { bad, good })
                    {
                        catalog.Text = name;
                        Ui.WhenOpen<MessageDialog>(message =>
                        {
                            reports.Add(Ui.Find<Label3D>(message)[0].Text);
                            AdminDialogTests.TapButton(message, "OK");
                        });
                        Ui.Tap(Ui.Find<ImageButton>(panel)[0], 10, 10);
                    }
                    AdminDialogTests.TapButton(popup, "OK");
                });
                AdminDialogTests.TapTile(Ui.Find<GalleryControl>(menu)[0], "Settings");
                AdminDialogTests.Close(menu);
            });
            AdminDialog.ShowUserSettings(typeof(DataRepositoryTests).Assembly, AdminGroup.User);

            Assert.Equal(2, reports.Count);
            Assert.NotEqual("Success!", reports[0]);
            Assert.Equal("Success!", reports[1]);
            Assert.Equal(good, LocalSettings.ReadString("Database", "Catalog", ""));
            Assert.Equal((int)Session.Providers.SQLite, LocalSettings.ReadInt("Database", "Provider", 0));
        }

        // Opens Database/Server from the admin menu, sets the switch and types the port.
        static void SetServer(bool on, string port)
        {
            Ui.WhenOpen<AdminDialog>(menu =>
            {
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    SlideSwitch toggle = Ui.Find<SlideSwitch>(popup)[0];
                    if ((toggle.State == SlideSwitch.SwitchState.ON) != on)
                        Ui.Tap(toggle, 10, 10);
                    EditBox box = Ui.Find<EditBox>(popup)[0];
                    Ui.WhenOpen<BaseDialog>(keypad => Ui.Type(Ui.Find<TextBox>(keypad)[0], "\b\b\b\b\b\b" + port + "\r"));
                    Ui.Tap(box, box.Width - 10, box.Height / 2);
                    AdminDialogTests.TapButton(popup, "OK");
                });
                AdminDialogTests.TapTile(Ui.Find<GalleryControl>(menu)[0], "Server");
                AdminDialogTests.Close(menu);
            });
            AdminDialog.ShowUserSettings(typeof(DataRepositoryTests).Assembly, AdminGroup.User);
        }
    }
}
