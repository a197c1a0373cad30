using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PayToWeigh;
using SeltaTro.Controls;
using SolleNia;
using Tests.SeltaTro;
using Xunit;

namespace Tests.SolleNia
{
    /// <summary>
    /// The kiosk's screens on a form of their own: the rules of their entries, and the image view that the kiosk leaves
    /// to a caller.
    /// </summary>
    [Collection("Forms")]
    public class ScreensTests
    {
        /// <summary>Taps the middle of the key with the caption.</summary>
        public static void Press(CustomKeyboard keyboard, string caption)
        {
            KeyboardKey key = keyboard.Keys.First(k => k.Caption == caption);
            int width = keyboard.Width / keyboard.Columns, height = keyboard.Height / keyboard.Rows;
            Ui.Tap(keyboard, key.Column * width + key.Width * width / 2, key.Row * height + height / 2);
        }

        [Fact]
        public void AKeyboardMaskTakesOnlyItsKindOfCharacterAndFillsInItsLiterals()
        {
            var screen = new ucKeyboard { Size = new Size(640, 480) };
            using (Ui.Show(screen))
            {
                var keys = Ui.Find<CustomKeyboard>(screen)[0];
                screen.Mask = "(@@) ##";
                Assert.Equal("(", screen.Entry);
                foreach (string key in new[] { "1", "A", "B", "C", "4", "2", "7" })
                    Press(keys, key);
                Assert.Equal("(AB) 42", screen.Entry);

                Press(keys, "CLEAR");
                Assert.Equal("(", screen.Entry);
            }
        }

        [Fact]
        public void BackspaceOnAMaskedKeyboardRemovesTheLastCharacterWithTheLiteralsBeforeIt()
        {
            var screen = new ucKeyboard { Size = new Size(640, 480) };
            using (Ui.Show(screen))
            {
                var keys = Ui.Find<CustomKeyboard>(screen)[0];
                screen.Mask = "(@@) ##";
                foreach (string key in new[] { "A", "B", "4" })
                    Press(keys, key);
                screen.ProcessSpecialKey(new KeyEventArgs(Keys.Back));
                Assert.Equal("(AB) ", screen.Entry);
                screen.ProcessKey(new KeyPressEventArgs('\b'));
                Assert.Equal("(A", screen.Entry);
                screen.ProcessSpecialKey(new KeyEventArgs(Keys.ShiftKey));
                Assert.Equal("(A", screen.Entry);
            }
        }

        [Fact]
        public void PickListSearchesForQuotesAndWildcardsAsTheyAre()
        {
            var screen = new ucList { Size = new Size(640, 480) };
            using (Ui.Show(screen))
            using (var table = new DataTable("Item"))
            {
                table.Columns.Add("Name");
                table.Columns.Add("Code");
                table.Rows.Add("O'Brien", "1");
                table.Rows.Add("50% Mix", "2");
                table.Rows.Add("Sand [wet]", "3");
                table.Rows.Add("Sand", "4");
                screen.AddItems("Name", "Code", table);
                var search = Ui.Find<TextBox>(screen)[0];
                var list = Ui.Find<ListBox>(screen)[0];
                foreach (string text in new[] { "'", "%", "[" })
                {
                    search.Text = text;
                    Assert.Contains(text, ((DataRowView)list.Items.Cast<object>().Single())["Name"].ToString());
                }
            }
        }

        [Fact]
        public void ImageViewPagesAFoldersImagesOrShowsOneImageWithItsCaption()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                foreach (Color color in new[] { Color.Red, Color.Blue })
                    using (var image = new Bitmap(64, 64))
                    {
                        using (Graphics g = Graphics.FromImage(image))
                            g.Clear(color);
                        image.Save(Path.Combine(folder, color.Name + ".png"));
                    }
                var view = new ucImageView();
                using (Ui.Show(view))
                {
                    var picture = Ui.Find<PictureBox>(view)[0];
                    var buttons = Ui.Find<ImageButton>(view);
                    ImageButton next = buttons.Single(b => b.Text == "Next >>"), back = buttons.Single(b => b.Text == "<< Back");
                    view.ShowImages(folder);
                    Color first = ((Bitmap)picture.Image).GetPixel(32, 32);
                    Ui.Tap(next, 10, 10);
                    Color second = ((Bitmap)picture.Image).GetPixel(32, 32);
                    Ui.Tap(next, 10, 10);
                    Assert.Equal(second, ((Bitmap)picture.Image).GetPixel(32, 32));
                    Ui.Tap(back, 10, 10);
                    Assert.Equal(first, ((Bitmap)picture.Image).GetPixel(32, 32));
                    Assert.Equal(new[] { Color.Blue.ToArgb(), Color.Red.ToArgb() }, new[] { first.ToArgb(), second.ToArgb() }.OrderBy(c => c));

                    var ticket = new Bitmap(32, 32);
                    view.ShowImage(ticket, "TICKET 42");
                    Assert.Same(ticket, picture.Image);
                    Assert.Equal("TICKET 42", view.Caption);
                    Assert.True(Ui.Find<Label3D>(view)[0].Visible);
                    Assert.False(next.Visible);

                    // Back to the folder: its Back and Next come back with it.
                    view.ShowImages(folder);
                    Assert.True(next.Visible);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ImageViewShowsNothingForAFileInTheFolderThatIsNoImage()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "not an image");
                var view = new ucImageView();
                using (Ui.Show(view))
                {
                    view.ShowImages(folder);
                    Assert.Null(Ui.Find<PictureBox>(view)[0].Image);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ASignatureThatAResizeWipesCountsAsUnsigned()
        {
            var panel = new global::SolleNia.DrawingPanel { Size = new Size(200, 100) };
            using (Ui.Show(panel))
            {
                Ui.Tap(panel, 20, 20);
                Assert.True(panel.IsSigned);
                panel.Size = new Size(300, 150);
                Assert.False(panel.IsSigned);
            }
        }
    }
}
