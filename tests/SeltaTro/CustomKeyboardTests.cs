using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SeltaTro.Controls;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class CustomKeyboardTests
    {
        /// <summary>
        /// 3 x 2 cells of 100 x 50: "1", "A" and BACKSPACE on the top row, a "0" two cells wide and
        /// CLEAR below.
        /// </summary>
        static CustomKeyboard Keypad()
        {
            var keyboard = new CustomKeyboard { Size = new Size(300, 100), Columns = 3, Rows = 2, UseTheme = false, BackColor = Color.Black };
            keyboard.Keys.Add(new KeyboardKey { KeyStrokes = "1", Row = 0, Column = 0, ButtonColor = Color.Yellow });
            keyboard.Keys.Add(new KeyboardKey { KeyStrokes = "A", Row = 0, Column = 1 });
            keyboard.Keys.Add(new KeyboardKey { Caption = "BACKSPACE", SpecialKey = KeyboardKey.SpecialKeyCode.BACKSPACE, Row = 0, Column = 2 });
            keyboard.Keys.Add(new KeyboardKey { KeyStrokes = "0", Row = 1, Column = 0, Width = 2 });
            keyboard.Keys.Add(new KeyboardKey { Caption = "CLEAR", SpecialKey = KeyboardKey.SpecialKeyCode.CLEAR, Row = 1, Column = 2 });
            keyboard.Init();
            return keyboard;
        }

        [Fact]
        public void KeysTappedOnTheKeyboardAreTypedIntoTheFocusedEditBox()
        {
            var edit = new EditBox { Size = new Size(300, 50), UseTheme = false };
            CustomKeyboard keyboard = Keypad();
            keyboard.Top = 100;
            using (Ui.Show(edit, keyboard))
            {
                edit.Focus();
                Ui.Tap(keyboard, 50, 25);
                Ui.Tap(keyboard, 150, 75);
                Ui.Tap(keyboard, 150, 25);
                Assert.Equal("10A", edit.Text);
                Ui.Tap(keyboard, 250, 25);
                Assert.Equal("10", edit.Text);
                Ui.Tap(keyboard, 250, 75);
                Assert.Equal("", edit.Text);
                Assert.True(edit.Focused);
            }
        }

        [Fact]
        public void ATapPicksTheKeyCoveringItsCellAndAHiddenKeyIsNeitherDrawnNorPressed()
        {
            CustomKeyboard keyboard = Keypad();
            keyboard.Keys[1].Visible = false;
            keyboard.Init();
            var pressed = new List<string>();
            keyboard.OnKeyPreview += args => { pressed.Add(args.key.Caption); args.Ignore = true; };
            using (Ui.Show(keyboard))
            {
                Bitmap snapshot = Ui.Snapshot(keyboard);
                Assert.Equal(Color.Yellow.ToArgb(), snapshot.GetPixel(10, 10).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), snapshot.GetPixel(110, 10).ToArgb());

                Ui.Tap(keyboard, 50, 25);
                Ui.Tap(keyboard, 150, 25);
                Ui.Tap(keyboard, 150, 75);

                Assert.Equal(new[] { "1", "0" }, pressed);
            }
        }

        [Fact]
        public void ALayoutSavedToAFileLoadsBackWithItsKeys()
        {
            string file = Path.GetTempFileName();
            try
            {
                Keypad().SaveToFile(file);
                var loaded = new CustomKeyboard();
                loaded.LoadFromFile(file);

                Assert.Equal(3, loaded.Columns);
                Assert.Equal(2, loaded.Rows);
                Assert.Equal(5, loaded.Keys.Count);
                KeyboardKey wide = loaded.Keys[3], clear = loaded.Keys[4];
                Assert.Equal("0", wide.KeyStrokes);
                Assert.Equal(2, wide.Width);
                Assert.Equal(KeyboardKey.SpecialKeyCode.CLEAR, clear.SpecialKey);
                Assert.Equal(1, clear.Row);
                Assert.Equal(Color.Yellow.ToArgb(), loaded.Keys[0].ButtonColor.ToArgb());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AStoredPasswordWinsOverTheOneSetOnTheKeyboard()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            LocalSettings.FileName = Path.Combine(folder, "LocalSettings.config");
            try
            {
                var keyboard = new CustomKeyboard { UserPassword = "1111" };
                LocalSettings.WriteString("Passwords", "User", "4321");
                Assert.Equal("4321", keyboard.UserPassword);

                LocalSettings.WriteString("Passwords", "User", "");
                Assert.Equal("1111", keyboard.UserPassword);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
