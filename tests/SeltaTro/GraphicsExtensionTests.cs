using System.Drawing;
using SeltaTro.Controls;
using Xunit;

namespace Tests.SeltaTro
{
    public class GraphicsExtensionTests
    {
        [Fact]
        public void DrawArcDrawsOnTheCircleOfTheBoxGiven()
        {
            using (var bitmap = new Bitmap(120, 120))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                GraphicsExtension.DrawArc(g, Pens.Red, 10, 10, 100, 100, 0, 90);

                // Angle 0 is the top of the circle, in the middle of the box's top edge.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(60, 10).ToArgb());
            }
        }
    }
}
