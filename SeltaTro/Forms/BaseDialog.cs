using System;
using System.Windows.Forms;

namespace SeltaTro.Forms
{
    /// <summary>
    /// Base of the library's dialogs. The device's Form had no Shown event, so the dialog raises its
    /// own OnShown each time it becomes visible; a dialog shown again (MessageDialog keeps one
    /// instance) raises it again.
    /// </summary>
    public class BaseDialog : Form
    {
        public delegate void OnShownEventHandler(object sender);
        public new event OnShownEventHandler OnShown;

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && OnShown != null)
                OnShown(this);
        }
    }
}
