/*
 * Panel that skips the background erase and paints through an off-screen bitmap. The bitmap is
 * filled with BackColor, gets a border from Draw3DBorder, and is then copied to the screen in one
 * DrawImage call.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeltaTro.Controls {
  public class Panel3D : System.Windows.Forms.Panel {
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components = null;

    public Panel3D() {
      InitializeComponent();
    }

    /// <summary>
    /// Left empty because OnPaint fills the whole control with BackColor itself. Erasing first
    /// would add a second fill.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e) {
      //Prevent erasing back ground un-necessarily
    }

    protected override void OnPaint(PaintEventArgs pe) {
      // A new bitmap the size of the control is made on every paint. A zero Width or Height makes
      // the Bitmap constructor throw.
      using(Bitmap bmp = new Bitmap(Width, Height)) {
        using(Graphics gp = Graphics.FromImage(bmp)) {
          gp.Clear(BackColor);
          gp.Draw3DBorder(ClientRectangle, 2, Color.Black);
        }
        pe.Graphics.DrawImage(bmp, 0, 0);
      }
      // Called after drawing, so Paint event handlers draw on top of the bitmap.
      base.OnPaint(pe);
    }
  }
}
