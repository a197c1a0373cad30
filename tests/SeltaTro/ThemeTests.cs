using System.Drawing;
using System.IO;
using SeltaTro.Controls;
using SeltaTro.Themes;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class ThemeTests
    {
        [Fact]
        public void AThemeSavedToAFileLoadsBackAndBecomesCurrent()
        {
            Theme before = ThemeManager.CurrentTheme;
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            ThemeManager.ThemesLocation = folder;
            try
            {
                new Theme { ArrowColor = Color.FromArgb(10, 20, 30) }.SaveToFile("Blue.txt");
                Assert.True(File.Exists(Path.Combine(folder, "Blue.Theme")));

                var loaded = new Theme();
                loaded.LoadFromFile("Blue");
                Theme changedTo = null;
                ThemeManager.ThemeChangedEventHandler changed = theme => changedTo = theme;
                ThemeManager.OnThemeChange += changed;
                loaded.DefaultTheme = true;
                ThemeManager.OnThemeChange -= changed;

                Assert.Same(loaded, changedTo);
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), new HeaderControl().ArrowColor.ToArgb());
            }
            finally
            {
                ThemeManager.CurrentTheme = before;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SavingAThemeKeepsTheFileOfTheNameAsPassed()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "Blue.txt"), "notes");
                new Theme { ArrowColor = Color.FromArgb(10, 20, 30) }.SaveToFile(Path.Combine(folder, "Blue.txt"));
                Assert.Equal("notes", File.ReadAllText(Path.Combine(folder, "Blue.txt")));
                Assert.True(File.Exists(Path.Combine(folder, "Blue.Theme")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AThemedLabelPaintsInTheCurrentThemesTextColour()
        {
            Theme before = ThemeManager.CurrentTheme;
            ThemeManager.CurrentTheme = new Theme { Text_Color = Color.Lime };
            try
            {
                var label = new Label3D { Size = new Size(300, 60), Text = "WWW", Font = new Font("Arial", 24F, FontStyle.Bold) };
                using (Ui.Show(label))
                    Assert.True(Ui.Shows(Ui.Snapshot(label), Color.Lime));
            }
            finally
            {
                ThemeManager.CurrentTheme = before;
            }
        }
    }
}
