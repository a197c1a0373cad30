using System;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;

namespace SeltaTro.Forms
{
    /// <summary>
    /// Full-screen entry of one value on the on-screen keyboards: the text keyboard for strings,
    /// the numeric keypad for numbers. The box starts with the current value; ENTER gives OK and
    /// writes the entry back, CANCEL leaves the value as it was.
    /// </summary>
    public static class KeyboardDialog
    {
        public static DialogResult GetStringValue(string caption, ref string value)
        {
            string entry = value;
            ucKeyboardCustom keyboard = new ucKeyboardCustom();
            keyboard.OnEnterPressed += delegate(string text) { entry = text; Close(keyboard, DialogResult.OK); };
            keyboard.OnCancelPressed += delegate { Close(keyboard, DialogResult.Cancel); };
            keyboard.SetupKeyboard(caption, keyboard.Mode, value);

            DialogResult result = Show(keyboard);
            if (result == DialogResult.OK)
                value = entry;
            return result;
        }

        public static DialogResult GetNumericValue(string caption, ref double value)
        {
            return GetNumber(caption, ucNumericKeypad.Mode.Numeric, ref value);
        }

        public static DialogResult GetIntegerValue(string caption, ref int value)
        {
            double number = value;
            DialogResult result = GetNumber(caption, ucNumericKeypad.Mode.Integer, ref number);
            if (result == DialogResult.OK)
                value = Convert.ToInt32(number);
            return result;
        }

        private static DialogResult GetNumber(string caption, ucNumericKeypad.Mode mode, ref double value)
        {
            double entry = value;
            ucNumericKeypad keypad = new ucNumericKeypad();
            keypad.OnEnterPressed += delegate(double number) { entry = number; Close(keypad, DialogResult.OK); };
            keypad.OnCancelPressed += delegate { Close(keypad, DialogResult.Cancel); };
            keypad.SetupKeyboard(caption, mode, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

            DialogResult result = Show(keypad);
            if (result == DialogResult.OK)
                value = entry;
            return result;
        }

        private static DialogResult Show(Control keyboard)
        {
            using (BaseDialog dlg = new BaseDialog())
            {
                keyboard.Dock = DockStyle.Fill;
                dlg.Controls.Add(keyboard);
                dlg.ClientSize = new Size(640, 480);
                dlg.ControlBox = false;
                dlg.FormBorderStyle = FormBorderStyle.None;
                dlg.WindowState = FormWindowState.Maximized;
                return dlg.ShowDialog();
            }
        }

        private static void Close(Control keyboard, DialogResult result)
        {
            keyboard.FindForm().DialogResult = result;
        }
    }
}
