using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;

namespace SeltaTro.DataControls
{
    /// <summary>
    /// The bar of record buttons above a data control. A tap raises ButtonClick; unless a handler
    /// sets Handled, the button then moves through or edits the NavigatableControl. CLEAR, EXPORT
    /// and PRINT are left to the handler.
    /// </summary>
    public class DatabaseNavigator : UserControl
    {
        public enum NavigatorButton
        {
            First,
            Prior,
            Next,
            Last,
            Add,
            Edit,
            Delete,
            Clear,
            Export,
            Print
        }

        public delegate void NavigatorButtonClicked(object sender, NavigatorButtonClickedArgs args);
        public event NavigatorButtonClicked ButtonClick;

        private ButtonBar buttonBar1;
        private bool _ShowAdd = true;
        private bool _ShowClear;
        private bool _ShowDelete = true;
        private bool _ShowEdit = true;
        private bool _ShowExport;
        private bool _ShowPrint;

        public DatabaseNavigator()
        {
            buttonBar1 = new ButtonBar();
            buttonBar1.Dock = DockStyle.Fill;
            buttonBar1.ButtonClick += new ButtonBar.ButtonClickEventHandler(buttonBar1_ButtonClick);
            Controls.Add(buttonBar1);
            Size = new Size(378, 78);
            UpdateButtons();
        }

        public NavigatableControl NavigatableControl { get; set; }

        public bool ShowAdd { get { return _ShowAdd; } set { _ShowAdd = value; UpdateButtons(); } }
        public bool ShowClear { get { return _ShowClear; } set { _ShowClear = value; UpdateButtons(); } }
        public bool ShowDelete { get { return _ShowDelete; } set { _ShowDelete = value; UpdateButtons(); } }
        public bool ShowEdit { get { return _ShowEdit; } set { _ShowEdit = value; UpdateButtons(); } }
        public bool ShowExport { get { return _ShowExport; } set { _ShowExport = value; UpdateButtons(); } }
        public bool ShowPrint { get { return _ShowPrint; } set { _ShowPrint = value; UpdateButtons(); } }

        private void UpdateButtons()
        {
            buttonBar1.Clear();
            buttonBar1.AddItem("<<", -1, NavigatorButton.First);
            buttonBar1.AddItem("<", -1, NavigatorButton.Prior);
            buttonBar1.AddItem(">", -1, NavigatorButton.Next);
            buttonBar1.AddItem(">>", -1, NavigatorButton.Last);
            if (ShowAdd) buttonBar1.AddItem("ADD", -1, NavigatorButton.Add);
            if (ShowEdit) buttonBar1.AddItem("EDIT", -1, NavigatorButton.Edit);
            if (ShowDelete) buttonBar1.AddItem("DELETE", -1, NavigatorButton.Delete);
            if (ShowClear) buttonBar1.AddItem("CLEAR", -1, NavigatorButton.Clear);
            if (ShowExport) buttonBar1.AddItem("EXPORT", -1, NavigatorButton.Export);
            if (ShowPrint) buttonBar1.AddItem("PRINT", -1, NavigatorButton.Print);
            buttonBar1.ButtonsPerPage = buttonBar1.Items.Count;
            buttonBar1.Refresh();
        }

        private void buttonBar1_ButtonClick(ButtonBarItem item)
        {
            NavigatorButtonClickedArgs args = new NavigatorButtonClickedArgs();
            args.ButtonType = (NavigatorButton)item.Value;
            if (ButtonClick != null)
                ButtonClick(this, args);
            if (args.Handled || NavigatableControl == null)
                return;

            switch (args.ButtonType)
            {
                case NavigatorButton.First: NavigatableControl.First(); break;
                case NavigatorButton.Prior: NavigatableControl.Prior(); break;
                case NavigatorButton.Next: NavigatableControl.Next(); break;
                case NavigatorButton.Last: NavigatableControl.Last(); break;
                case NavigatorButton.Add: NavigatableControl.Append(); break;
                case NavigatorButton.Edit: NavigatableControl.Edit(); break;
                case NavigatorButton.Delete: NavigatableControl.Delete(); break;
            }
        }
    }
}
