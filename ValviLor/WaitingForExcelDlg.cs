/*
 * Shows a borderless dialog without a control box whose only content is the centered, shadowed
 * text "Initializing Excel Export".
 */
using System.Windows.Forms;

namespace ValviLor
{
    public partial class WaitingForExcelDlg : SeltaTro.Forms.BaseDialog
    {
        public WaitingForExcelDlg()
        {
            InitializeComponent();
        }

        #region Resource Cleanup

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only when disposing is true, that is, on explicit
            // disposal rather than from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Resource Cleanup
    }
}
