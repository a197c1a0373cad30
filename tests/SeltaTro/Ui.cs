using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.SeltaTro
{
    /// <summary>
    /// Puts controls on a shown form and taps them the way the touch screen does, through the
    /// control's own mouse message handling.
    /// </summary>
    static class Ui
    {
        /// <summary>A form of this assembly, where the controls look up their named images.</summary>
        class HostForm : Form
        {
        }

        public static Form Show(params Control[] controls)
        {
            var form = new HostForm { ClientSize = new Size(640, 480), BackColor = Color.White };
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static void Tap(Control control, int x, int y)
        {
            Send(control, 0x201, 1, (y << 16) | x); // WM_LBUTTONDOWN
            Send(control, 0x202, 0, (y << 16) | x); // WM_LBUTTONUP
        }

        public static void Send(Control control, int msg, int wParam, int lParam)
        {
            Message m = Message.Create(control.Handle, msg, (IntPtr)wParam, (IntPtr)lParam);
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { m });
        }

        public static Bitmap Snapshot(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        public static bool Shows(Bitmap bitmap, Color color)
        {
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }
    }
}
