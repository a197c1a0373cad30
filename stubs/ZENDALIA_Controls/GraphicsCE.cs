// Stand-in for SeltaTro.Controls.GraphicsCE, the device's native drawing and keyboard wrappers in
// ZENDALIA_Controls.dll. GraphicsExtension loads it by name and invokes its methods; IsKeyLocked is
// called directly. The drawing is done with System.Drawing, and the keys are typed into the focused
// control of the application's open forms.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    public static class GraphicsCE
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int WM_CHAR = 0x102;
        // Characters typed on the keys below the digits and the punctuation keys, unshifted and
        // shifted, and the key codes of those keys.
        private const string Plain = "0123456789;=,-./`[\\]'";
        private const string Shifted = ")!@#$%^&*(:+<_>?~{|}\"";
        private static readonly int[] KeyCodes = { 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 186, 187, 188, 189, 190, 191, 192, 219, 220, 221, 222 };

        public static bool IsKeyLocked(Keys keyVal)
        {
            return Control.IsKeyLocked(keyVal);
        }

        public static Bitmap CaptureScreen()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            return bitmap;
        }

        public static void FillRoundedTexturedRectangle(Graphics graphics, Pen border, Bitmap texture, Rectangle rectangle, Size ellipseSize)
        {
            using (TextureBrush brush = new TextureBrush(texture))
                FillRounded(graphics, border, brush, rectangle, ellipseSize);
        }

        public static void FillRoundedRectangle(Graphics graphics, Pen border, Color color, Rectangle rectangle, Size ellipseSize)
        {
            using (SolidBrush brush = new SolidBrush(color))
                FillRounded(graphics, border, brush, rectangle, ellipseSize);
        }

        /// <summary>
        /// Fills the rectangle from GradientStart to GradientEnd: left to right for fillDir 0, top to
        /// bottom for 1.
        /// </summary>
        public static void GradientFill(Graphics graphics, Rectangle rc, Color GradientStart, Color GradientEnd, int fillDir)
        {
            if (rc.Width <= 0 || rc.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(rc, GradientStart, GradientEnd, fillDir == 1 ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal))
            {
                brush.WrapMode = WrapMode.TileFlipXY;
                graphics.FillRectangle(brush, rc);
            }
        }

        /// <summary>
        /// Draws the image with the constant alpha given (255 is opaque) over what is there.
        /// </summary>
        public static int AlphaBlend(Graphics graphics, Image image, Rectangle srcRect, Rectangle dstRect, byte sourceConstantAlpha, byte alphaFormat)
        {
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = sourceConstantAlpha / 255f });
                graphics.DrawImage(image, dstRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, attributes);
            }
            return 0;
        }

        /// <summary>
        /// Types the keys into the focused control, each as its key going down, the character it
        /// types, and the key going up, through the control's own key handling. Braces name a key,
        /// {ENTER}, {BACKSPACE}, {CLEAR}, {DELETE}, {ESC}, {UP} and the other Keys names, or hold one
        /// character that stands for itself, such as {{} or {+}.
        /// </summary>
        public static void SendKeys(string keys)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                int end = keys[i] == '{' ? keys.IndexOf('}', i + 2) : -1;
                if (end < 0)
                    TypeCharacter(keys[i]);
                else
                {
                    string name = keys.Substring(i + 1, end - i - 1);
                    i = end;
                    if (name.Length == 1)
                        TypeCharacter(name[0]);
                    else
                        Press(NamedKey(name), '\0', false);
                }
            }
        }

        private static Keys NamedKey(string name)
        {
            switch (name.ToUpper())
            {
                case "BACKSPACE":
                case "BS":
                case "BKSP":
                    return Keys.Back;
                case "ESC":
                    return Keys.Escape;
                case "DEL":
                    return Keys.Delete;
                default:
                    return (Keys)Enum.Parse(typeof(Keys), name, true);
            }
        }

        private static void TypeCharacter(char c)
        {
            // Letters, digits, space, Enter, Backspace, Escape and Tab have the key code of their
            // upper-case character.
            int plain = Plain.IndexOf(c), shifted = Shifted.IndexOf(c);
            if (plain >= 0)
                Press((Keys)KeyCodes[plain], c, false);
            else if (shifted >= 0)
                Press((Keys)KeyCodes[shifted], c, true);
            else
                Press((Keys)char.ToUpper(c), c, char.IsUpper(c));
        }

        private static void Press(Keys key, char c, bool shift)
        {
            // The named keys that type a character send it as the keyboard does.
            if (c == '\0' && (key == Keys.Enter || key == Keys.Back || key == Keys.Escape || key == Keys.Tab))
                c = (char)key;
            if (shift)
                HoldShift(true);
            try
            {
                Post(WM_KEYDOWN, (int)key);
                if (c != '\0')
                    Post(WM_CHAR, c);
                Post(WM_KEYUP, (int)key);
            }
            finally
            {
                if (shift)
                    HoldShift(false);
            }
        }

        /// <summary>
        /// Holds Shift down, or lets it go, in the keyboard state that Control.ModifierKeys reports,
        /// as the device's keyboard driver does around a shifted character. Mono keeps that state
        /// in its X11 driver.
        /// </summary>
        private static void HoldShift(bool down)
        {
            Type driver = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object keyboard = driver == null ? null : driver.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            if (keyboard != null)
                ((byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard))[(int)Keys.ShiftKey] = (byte)(down ? 0x80 : 0);
        }

        /// <summary>
        /// Hands the message to the focused control as the message loop does: the form and the
        /// control may take it as a dialog key first.
        /// </summary>
        private static void Post(int msg, int wParam)
        {
            Control target = null;
            // A hidden form keeps its focused control, but has not the keyboard.
            foreach (Form form in Application.OpenForms)
                if (form.Visible)
                    target = target ?? FindFocused(form);
            if (target == null)
                return;
            Message m = Message.Create(target.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            if (!target.PreProcessMessage(ref m))
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { m });
        }

        private static Control FindFocused(Control control)
        {
            if (control.Focused)
                return control;
            foreach (Control child in control.Controls)
            {
                Control focused = FindFocused(child);
                if (focused != null)
                    return focused;
            }
            return null;
        }

        /// <summary>
        /// As the device's RoundRect: the outline lies inside the rectangle and the corners are
        /// quarters of an ellipse of the size given.
        /// </summary>
        private static void FillRounded(Graphics graphics, Pen border, Brush brush, Rectangle rectangle, Size ellipseSize)
        {
            Rectangle r = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);
            int w = Math.Min(ellipseSize.Width, r.Width), h = Math.Min(ellipseSize.Height, r.Height);
            using (GraphicsPath path = new GraphicsPath())
            {
                if (w > 0 && h > 0)
                {
                    path.AddArc(r.X, r.Y, w, h, 180, 90);
                    path.AddArc(r.Right - w, r.Y, w, h, 270, 90);
                    path.AddArc(r.Right - w, r.Bottom - h, w, h, 0, 90);
                    path.AddArc(r.X, r.Bottom - h, w, h, 90, 90);
                    path.CloseFigure();
                }
                else
                    path.AddRectangle(r);
                graphics.FillPath(brush, path);
                graphics.DrawPath(border, path);
            }
        }
    }
}
