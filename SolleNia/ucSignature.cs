/*
 * Collects a signature on a drawing panel and hands it to Controller.MainForm.SaveSignature when
 * the completion button is pressed.
 */
using System;
using System.Windows.Forms;
using SeltaTro.Controls;
using System.Diagnostics;

namespace SolleNia
{
    public partial class ucSignature : UserControl
    {
        delegate void MethodInvoker();

        public ucSignature()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            try
            {
                drawingPanel1.Clear();
            }
            catch (Exception exc)
            {
                Trace.WriteLine( exc.ToString() );
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (Controller.MainForm != null)
            {
                Controller.MainForm.SaveSignature( drawingPanel1.Signature );
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // The designer's timer runs this every 250 ms, so the button is enabled only while
                // the panel reports IsSigned.
                button1.Enabled = drawingPanel1.IsSigned;
            }
            catch { }
        }
    }
}
