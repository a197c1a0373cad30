using System.Collections.Generic;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.DataControls;
using SeltaTro.Forms;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class EventLogTests
    {
        public EventLogTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
        }

        [Fact]
        public void EventsOfTheAllowedLevelsAreStoredAndTheViewerShowsAndClearsThem()
        {
            EventLog.ClearEvents();
            EventLog.Level = EventLog.EventLevel.lgWarning;
            try
            {
                EventLog.LogError("Scale offline");
                EventLog.LogWarning("Paper low");
                EventLog.LogInformation("Ticket printed");
                EventLog.DebugMessage("Frame 02");
            }
            finally
            {
                EventLog.Level = EventLog.EventLevel.lgError;
            }

            var shown = new List<string>();
            Ui.WhenOpen<BaseDialog>(popup =>
            {
                LogViewer viewer = Ui.Find<LogViewer>(popup)[0];
                DataView view = Ui.Find<DataView>(viewer)[0];
                ImageButton apply = Ui.Find<ImageButton>(viewer)[0];
                Ui.Tap(apply, 10, 10);
                shown.Add(string.Join(", ", ((List<SystemEvent>)view.DataSource).ConvertAll(e => e.Level + " " + e.Message)));
                Ui.Find<ComboBox>(viewer)[0].SelectedIndex = 2;
                Ui.Tap(apply, 10, 10);
                shown.Add(string.Join(", ", ((List<SystemEvent>)view.DataSource).ConvertAll(e => e.Message)));
                AdminDialogTests.TapButton(view, "CLEAR");
                shown.Add(((List<SystemEvent>)view.DataSource).Count.ToString());
                AdminDialogTests.TapButton(Ui.Find<ButtonBar>(popup).Find(bar => bar.Parent == popup), "OK");
            });
            PopupDlg.ShowPanel(typeof(LogViewer));

            Assert.Equal(new[] { "lgError Scale offline, lgWarning Paper low", "Paper low", "0" }, shown);
            Assert.Empty(EventLog.GetEvents(System.DateTime.MinValue, System.DateTime.MaxValue));
        }
    }
}
