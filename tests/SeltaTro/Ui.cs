using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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

        /// <summary>
        /// The settings file of the tests, in a temp folder of their own.
        /// </summary>
        public static readonly string SettingsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "LocalSettings.config");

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

        /// <summary>
        /// Types on the physical keyboard into the control: key down, character, key up for each
        /// character ('\r' is Enter, '\x1B' Escape).
        /// </summary>
        public static void Type(Control control, string text)
        {
            foreach (char c in text)
            {
                int key = char.IsLetter(c) ? char.ToUpper(c) : c == '.' ? (int)Keys.OemPeriod : c;
                Send(control, 0x100, key, 0); // WM_KEYDOWN
                Send(control, 0x102, c, 0);   // WM_CHAR
                Send(control, 0x101, key, 0); // WM_KEYUP
            }
        }

        /// <summary>
        /// Runs the action, from the message loop of the modal dialog that shows it, on the next
        /// form of type T that opens (one not shown yet when this is called).
        /// </summary>
        public static void WhenOpen<T>(Action<T> action) where T : Form
        {
            var shown = new List<Form>();
            foreach (Form form in Application.OpenForms)
                if (form.Visible)
                    shown.Add(form);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    if (form is T && form.Visible && !shown.Contains(form))
                    {
                        timer.Dispose();
                        form.Refresh();
                        Application.DoEvents();
                        action((T)form);
                        return;
                    }
            };
            // Mono starts a timer only on a thread that has a message queue, and DoEvents gives this thread its queue.
            Application.DoEvents();
            timer.Start();
        }

        /// <summary>
        /// The controls of type T inside the control, in the order they were added.
        /// </summary>
        public static List<T> Find<T>(Control root) where T : Control
        {
            var found = new List<T>();
            foreach (Control child in root.Controls)
            {
                if (child is T)
                    found.Add((T)child);
                found.AddRange(Find<T>(child));
            }
            return found;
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
