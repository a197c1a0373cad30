/*
 * Supplies Graphics and Color extension methods for rounded and gradient fills, band-shaped arcs,
 * bevelled text, lines and borders, color-keyed and PNG images and alpha blending, plus a
 * key-sending helper. On any platform other than Win32NT, several of them call LoadAssembly and
 * then forward their arguments by method name through InvokeMethod to static methods of the type
 * held in the shared static fields. On Win32NT they draw a plain solid or outlined substitute
 * instead. InvokeMethod only works after LoadAssembly has filled interop_type. The composite
 * helpers, such as the gradient rounded rectangle and the 3D border, build on the simpler ones in
 * a fixed order of passes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

namespace SeltaTro.Controls
{
    public static class GraphicsExtension
    {
        /// <summary>
        /// Backing values of FillDirection; GradientFill hands them on as plain ints, 0 for
        /// horizontal and 1 for vertical.
        /// </summary>
        public const int GRADIENT_FILL_RECT_H = 0x00000000;
        public const int GRADIENT_FILL_RECT_V = 0x00000001;
        const int curDPI = 96;

        /// <summary>
        /// Set once LoadAssembly has loaded the assembly, and while it is non-null LoadAssembly
        /// does nothing, so the load runs at most once. It stays null on Win32NT.
        /// </summary>
        static Assembly controls_assembly = null;
        /// <summary>
        /// Type whose public static methods InvokeMethod calls; it is null until LoadAssembly finds
        /// it and stays null on Win32NT.
        /// </summary>
        static Type interop_type = null;

        /// <summary>
        /// Loads the interop assembly, from the folder of this library, off the Windows desktop (the
        /// designer). There the type stays null, so InvokeMethod traces and returns null.
        /// </summary>
        public static void LoadAssembly()
        {
            if (controls_assembly == null)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    // Looks for the assembly next to this library's own file, taking the directory
                    // from this assembly's Location.
                    controls_assembly = Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(GraphicsExtension).Assembly.Location), "ZENDALIA_Controls.dll"));
                    if (controls_assembly == null)
                        System.Diagnostics.Trace.Write("Assembly not found");
                    else
                    {
                        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                            interop_type = controls_assembly.GetType("SeltaTro.Controls.GraphicsCE");
                        else
                            interop_type = controls_assembly.GetType("SeltaTro.Controls.GraphicsDesigner");

                        if (interop_type == null)
                            System.Diagnostics.Trace.WriteLine("Type not found");
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a public method by name on interop_type and calls it with no instance, so the
        /// target must be static. The params array is passed through unchanged as the argument
        /// list. Returns the method's return value, or null after tracing when the type is not
        /// loaded or no public method has that name.
        /// </summary>
        public static object InvokeMethod(string MethodName, params object[] parameters)
        {
            if (interop_type == null)
            {
                System.Diagnostics.Trace.WriteLine("Cannot invoke " + MethodName);
                return null;
            }

            // GetMethod(string) sees public methods only and throws AmbiguousMatchException if the
            // type has more than one overload with this name.
            MethodInfo info = interop_type.GetMethod(MethodName);
            if (info == null)
            {
                System.Diagnostics.Trace.WriteLine("Method not found");
                return null;
            }

            // Argument count and types must match the target's signature or Invoke throws; an
            // exception raised inside the target arrives wrapped in TargetInvocationException.
            return info.Invoke(null, parameters);
        }

        /// <summary>
        /// Forwards to the loaded type without calling LoadAssembly, so it yields null unless an
        /// earlier call, such as one of the fill methods off the desktop, has already loaded it.
        /// </summary>
        public static Bitmap CaptureScreen()
        {
            object result = InvokeMethod("CaptureScreen");
            // A null result stays null; a result that is not a Bitmap throws InvalidCastException.
            return (Bitmap)result;
        }
        /// <summary>
        /// Returns a polygon for a ring segment. The first PointsInArc entries run along the outer
        /// circle of radius Radius, and the rest run back along the inner circle of radius Radius -
        /// LineWidth in reverse order. Angles are in degrees, measured clockwise from the top,
        /// since x uses sin and y is flipped with Radius - cos. (xOffset, yOffset) is the top-left
        /// of the circle's bounding square.
        /// </summary>
        private static Point[] CreateArc(float StartAngle, float SweepAngle, int PointsInArc, int Radius, int xOffset, int yOffset, int LineWidth)
        {
            // Computes the arc, and returns the points required to draw it..
            if (PointsInArc < 0) PointsInArc = 0;
            // Clamping caps the result at 720 points; zero points yields an empty array because
            // the loop, which holds the division, never runs.
            if (PointsInArc > 360) PointsInArc = 360;
            Point[] points = new Point[PointsInArc * 2];
            int x, y, x2, y2;
            float fTheta;
            double dTheta;
            for (int i = 0; i < PointsInArc; i++)
            {
                // Steps by SweepAngle / PointsInArc, so the last point falls one step short of the
                // full sweep: 10 points over 90 degrees gives angles 0, 9, ..., 81 past
                // StartAngle.
                fTheta = StartAngle + (SweepAngle / PointsInArc) * i;
                dTheta = fTheta * (Math.PI / 180);
                // Casts truncate toward zero. Trace with StartAngle 0, Radius 10 and offsets 0: x
                // = 0 + 10 = 10 and y = 10 - 10 = 0, the top centre; at 90 degrees x = 20 and y =
                // 10, the right middle.
                x = (int)(Radius * Math.Sin(dTheta));
                y = (int)(Radius * Math.Cos(dTheta));
                x2 = (int)((Radius - LineWidth) * Math.Sin(dTheta));
                y2 = (int)((Radius - LineWidth) * Math.Cos(dTheta));
                x += Radius + xOffset;
                y = Radius - y + yOffset;
                x2 += Radius + xOffset;
                y2 = Radius - y2 + yOffset;
                points[i] = new Point(x, y);
                // The mirrored index puts inner point i at 2n - 1 - i, so i = 0 lands last and the
                // array walks out along the outer arc and back along the inner one.
                points[PointsInArc * 2 - (i + 1)] = new Point(x2, y2);
            }

            return points;
        }

        public static void DrawArc(this Graphics graphics, Pen pen, int x, int y, int width, int height, int startAngle, int sweepAngle)
        {
            // Uses 10 points and a one-pixel band on the circle that fits the width and height,
            // with the arc's bounding square placed at (x, y).
            Point[] points = CreateArc(startAngle, sweepAngle, 10, Math.Min(width, height) / 2, x, y, 1);
            // DrawLines joins consecutive points without closing the shape. The outline runs along
            // the outer arc, crosses to the inner arc's far end and returns, leaving the start
            // edge open.
            graphics.DrawLines(pen, points);
        }

        /// <summary>
        /// Off the desktop the whole call is forwarded to the loaded type. On Win32NT, texture and
        /// ellipseSize are ignored and a white rectangle with a square border is drawn.
        /// </summary>
        public static void FillRoundedTexturedRectangle(this Graphics graphics, Pen border, Bitmap texture, Rectangle rectangle, Size ellipseSize)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                LoadAssembly();
                InvokeMethod("FillRoundedTexturedRectangle", graphics, border, texture, rectangle, ellipseSize);
            }
            else
            {
                graphics.FillRectangle(new SolidBrush(Color.White), rectangle);
                // DrawRectangle covers Width + 1 by Height + 1 pixels, so shrinking by one keeps
                // the outline inside: a 0,0,100,50 rectangle gets its border from (0,0) to
                // (99,49).
                graphics.DrawRectangle(border, new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1));
            }
        }
        /// <summary>
        /// Same split as the textured version: forwarded off the desktop, otherwise a solid fill in
        /// color with a square border and ellipseSize unused.
        /// </summary>
        public static void FillRoundedRectangle(this Graphics graphics, Pen border, Color color, Rectangle rectangle, Size ellipseSize)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                LoadAssembly();
                InvokeMethod("FillRoundedRectangle", graphics, border, color, rectangle, ellipseSize);
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    graphics.FillRectangle(brush, rectangle);
                }
                graphics.DrawRectangle(border, new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1));
            }
        }

        /// <summary>
        /// Two-color overload that fixes the gradient to run top to bottom.
        /// </summary>
        public static void FillRoundedRectangle(this Graphics graphics, Pen border, Color GradientStart, Color GradientEnd, Rectangle rectangle, int Radius)
        {
            FillRoundedRectangle(graphics, border, GradientStart, GradientEnd, FillDirection.TopToBottom, rectangle, Radius);
        }
        /// <summary>
        /// Off the desktop, builds a gradient rounded rectangle by color keying. The rounded shape
        /// is drawn in a key color onto a cleared bitmap, and a gradient is filled into a second
        /// bitmap. The first bitmap is laid over the second with the key color dropped, so the
        /// gradient shows inside the shape, and the result is copied to the target with
        /// Color.Transparent dropped. On Win32NT it falls back to a flat fill in GradientEnd.
        /// </summary>
        public static void FillRoundedRectangle(this Graphics graphics, Pen border, Color GradientStart, Color GradientEnd, FillDirection FillDirection, Rectangle rectangle, int Radius)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // Both work bitmaps match the rectangle's size and are drawn at the origin, so the
                // final copy maps them pixel for pixel onto rectangle; a zero width or height
                // makes the Bitmap constructor throw ArgumentException.
                Bitmap bmpTemp = new Bitmap(rectangle.Width, rectangle.Height);
                Bitmap bmpTemp2 = new Bitmap(rectangle.Width, rectangle.Height);
                Rectangle rcTemp = new Rectangle(0, 0, rectangle.Width, rectangle.Height);
                ImageAttributes imga = new ImageAttributes();
                try
                {
                    // The key color must differ from the border color, otherwise keying would also
                    // erase the border, so a Tomato border switches the key to Blue.
                    Color color = Color.Tomato;
                    if (border.Color == Color.Tomato)
                        color = Color.Blue;
                    using (Graphics gTemp = Graphics.FromImage(bmpTemp))
                    {
                        // Clearing to Color.Transparent leaves the area outside the rounded shape
                        // in that color, which the final draw keys out.
                        gTemp.Clear(Color.Transparent);
                        Size size = new Size(Radius, Radius);
                        // Radius becomes both ellipse dimensions; this call itself loads the
                        // assembly and forwards to the loaded type.
                        FillRoundedRectangle(gTemp, border, color, rcTemp, size);
                    }
                    // Low and high key are the same, so only the exact key color is dropped.
                    imga.SetColorKey(color, color);
                    using (Graphics gTemp = Graphics.FromImage(bmpTemp2))
                    {
                        GradientFill(gTemp, rcTemp, GradientStart, GradientEnd, FillDirection);
                        // Overlaying the mask keeps the gradient wherever the mask holds the key
                        // color and paints the mask's other pixels, the border and the cleared
                        // area, on top.
                        gTemp.DrawImage(bmpTemp, rcTemp, 0, 0, bmpTemp.Width, bmpTemp.Height, GraphicsUnit.Pixel, imga);
                    }
                    // Reusing the attributes with a new key makes the copy to the target skip
                    // Color.Transparent pixels of bmpTemp2.
                    imga.SetColorKey(Color.Transparent, Color.Transparent);
                    graphics.DrawImage(bmpTemp2, rectangle, 0, 0, bmpTemp2.Width, bmpTemp2.Height, GraphicsUnit.Pixel, imga);
                }
                finally
                {
                    // Released in finally so the temporary bitmaps and attributes are freed even
                    // if a draw throws.
                    imga.Dispose();
                    bmpTemp2.Dispose();
                    bmpTemp.Dispose();
                }
            }
            else
                FillRoundedRectangle(graphics, border, GradientEnd, rectangle, new Size(Radius, Radius));
        }
        /// <summary>
        /// Values are the two gradient modes above and are sent to the loaded GradientFill as int.
        /// </summary>
        public enum FillDirection : int
        {
            LeftToRight = GRADIENT_FILL_RECT_H,
            TopToBottom = GRADIENT_FILL_RECT_V
        }

        public static void GradientFill(this Graphics gr, Rectangle rc, Color GradientStart, Color GradientEnd, FillDirection fillDir)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                LoadAssembly();
                // The direction is cast to int, passing 0 or 1.
                InvokeMethod("GradientFill", gr, rc, GradientStart, GradientEnd, (int)fillDir);
            }
            else
            {
                // On Desktop just draw a solid box
                using (SolidBrush brush = new SolidBrush(GradientEnd))
                {
                    gr.FillRectangle(brush, rc);
                }
            }
        }

        /// <summary>
        /// Builds a rotated font through a LogFont. Escapement is in tenths of a degree, so 90
        /// becomes 900, and Orientation matches it so the glyphs turn with the baseline. Height is
        /// the negated font size, which a LOGFONT reads as a character height rather than a cell
        /// height. The caller owns the result and must dispose it.
        /// </summary>
        private static Font CreateRotatedFont(Font font, int angleInDegrees)
        {
            Microsoft.WindowsCE.Forms.LogFont logfont = new Microsoft.WindowsCE.Forms.LogFont();
            logfont.Height = (int)(-1.0f*font.Size);
            logfont.Escapement = angleInDegrees * 10;
            logfont.Orientation = logfont.Escapement;
            logfont.FaceName = font.Name;
            logfont.CharSet = Microsoft.WindowsCE.Forms.LogFontCharSet.Default;
            logfont.OutPrecision = Microsoft.WindowsCE.Forms.LogFontPrecision.Default;
            logfont.ClipPrecision = Microsoft.WindowsCE.Forms.LogFontClipPrecision.Default;
            logfont.Quality = Microsoft.WindowsCE.Forms.LogFontQuality.ClearType;
            logfont.PitchAndFamily = Microsoft.WindowsCE.Forms.LogFontPitchAndFamily.Default;
            return Font.FromLogFont(logfont);
        }
        /// <summary>
        /// Draws s once or several times at offsets of depth pixels to give it relief. Raised and
        /// Recessed add a light and a dark copy on opposite diagonals, Shadow adds one dark copy
        /// down and right, and the plain text is drawn last so it lies on top. Placement comes from
        /// align inside layoutRectangle; Rotation only takes effect on Windows CE.
        /// </summary>
        public static void Draw3DText(this Graphics gr, string s, Font font, Brush brush, Rectangle layoutRectangle, TextAlignment align, TextStyle style, int depth, Color highlight, Color shadow, int Rotation)
        {
            if (string.IsNullOrEmpty(s) || font == null)
                return;

            // Always a new Font, even when unrotated, so the finally block can dispose it without
            // touching the caller's font.
            Font rotatedFont;
            if (Environment.OSVersion.Platform == PlatformID.WinCE && Rotation > 0)
                rotatedFont = CreateRotatedFont(font, Rotation);
            else
                rotatedFont = new Font(font.Name, font.Size, font.Style);

            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
            Brush shadowBrush = new SolidBrush(shadow);
            try
            {
                SizeF textSize = gr.MeasureString(s, rotatedFont);
                // Centred by default. Width / 2 is integer division before the float subtraction,
                // so a 101-pixel-wide box with 40-pixel text gives 50 - 20 = 30.
                float startx = layoutRectangle.Width / 2 - textSize.Width / 2.0f;
                float starty = layoutRectangle.Height / 2 - textSize.Height / 2.0f;
                float x = startx + layoutRectangle.X;
                float y = starty + layoutRectangle.Y;
                // Edge alignments inset by depth so the offset copies stay inside the box:
                // BottomRight with width 100, text width 40 and depth 2 gives x = 100 - 40 - 2 =
                // 58 plus layoutRectangle.X. Values not listed keep the centred position.
                switch (align)
                {
                    case TextAlignment.BottomCenter:
                        y = layoutRectangle.Height - textSize.Height - depth + layoutRectangle.Y;
                        break;
                    case TextAlignment.BottomLeft:
                        y = layoutRectangle.Height - textSize.Height - depth + layoutRectangle.Y;
                        x = depth + layoutRectangle.X;
                        break;
                    case TextAlignment.BottomRight:
                        y = layoutRectangle.Height - textSize.Height - depth + layoutRectangle.Y;
                        x = layoutRectangle.Width - textSize.Width - depth + layoutRectangle.X;
                        break;
                    case TextAlignment.CenterLeft:
                        x = depth + layoutRectangle.X;
                        break;
                    case TextAlignment.CenterRight:
                        x = layoutRectangle.Width - textSize.Width - depth + layoutRectangle.X;
                        break;
                    case TextAlignment.TopCenter:
                        y = depth + layoutRectangle.Y;
                        break;
                    case TextAlignment.TopLeft:
                        y = depth + layoutRectangle.Y;
                        x = depth + layoutRectangle.X;
                        break;
                    case TextAlignment.TopRight:
                        y = depth + layoutRectangle.Y;
                        x = layoutRectangle.Width - textSize.Width - depth + layoutRectangle.X;
                        break;
                }
                // Raised puts the highlight color up-left and the shadow color down-right;
                // Recessed swaps them, which the swapped local names carry out.
                if (style == TextStyle.Raised || style == TextStyle.Recessed)
                {
                    Color clrShadowBrush = highlight;
                    Color clrHighlightBrush = shadow;
                    if (style == TextStyle.Recessed)
                    {
                        clrShadowBrush = shadow;
                        clrHighlightBrush = highlight;
                    }

                    using (Brush highlightBrush = new SolidBrush(clrHighlightBrush))
                    {
                        gr.DrawString(s, rotatedFont, highlightBrush, x + depth, y + depth, stringFormat);
                    }
                    using (Brush highlightBrush = new SolidBrush(clrShadowBrush))
                    {
                        gr.DrawString(s, rotatedFont, highlightBrush, x - depth, y - depth, stringFormat);
                    }
                    gr.DrawString(s, rotatedFont, brush, x, y);
                }
                // Shadow style draws one extra copy only, in the shadow color, down and right by
                // depth.
                if (style == TextStyle.Shadow)
                {
                    gr.DrawString(s, rotatedFont, shadowBrush, x + depth, y + depth, stringFormat);
                }
                gr.DrawString(s, rotatedFont, brush, x, y, stringFormat);
            }
            finally
            {
                stringFormat.Dispose();
                shadowBrush.Dispose();
                rotatedFont.Dispose();
            }
        }

        /// <summary>
        /// Draws three parallel strokes. A one-pixel highlight lies on the given line, the main
        /// line of Width sits one pixel further along, and a one-pixel shadow sits Width + 1 pixels
        /// along. The offset is downward for horizontal lines, rightward for vertical ones and
        /// diagonal otherwise. A zero-length line throws.
        /// </summary>
        public static void Draw3DLine(this Graphics g, int x1, int y1, int x2, int y2, int Width, Color Color, Color HighlightColor, Color ShadowColor)
        {
            if (x1 == x2 && y1 == y2)
                throw new Exception("Cannot draw 3D line");

            using (Pen highlight = new Pen(HighlightColor))
            using (Pen pen = new Pen(Color, Width))
            using (Pen shadow = new Pen(ShadowColor))
            {
                // Example: a horizontal line at y = 10 with Width 3 gives the highlight at 10, the
                // main line at 11 and the shadow at 14.
                if (y1 == y2)
                {
                    g.DrawLine(highlight, x1, y1, x2, y2);
                    g.DrawLine(pen, x1, y1 + 1, x2, y2 + 1);
                    g.DrawLine(shadow, x1, y1 + Width + 1, x2, y2 + Width + 1);
                }
                else if (x1 == x2)
                {
                    g.DrawLine(highlight, x1, y1, x2, y2);
                    g.DrawLine(pen, x1 + 1, y1, x2 + 1, y2);
                    g.DrawLine(shadow, x1 + Width + 1, y1, x2 + Width + 1, y2);
                }
                else
                {
                    g.DrawLine(highlight, x1, y1, x2, y2);
                    g.DrawLine(pen, x1 + 1, y1 + 1, x2 + 1, y2 + 1);
                    g.DrawLine(shadow, x1 + Width + 1, y1 + Width + 1, x2 + Width + 1, y2 + Width + 1);
                }
            }
        }

        /// <summary>
        /// Draws an outer one-pixel raised edge, BorderWidth bands of BorderColor and an inner
        /// one-pixel sunken edge, each pass shrinking rect through ref, and returns the remaining
        /// client area. With (0,0,100,50) and BorderWidth 2, the four passes leave (4,4,92,46) and
        /// the result is (4,4,90,43). A zero width or a Transparent color draws nothing and returns
        /// rect unchanged.
        /// </summary>
        public static Rectangle Draw3DBorder(this Graphics g, Rectangle rect, int BorderWidth, Color BorderColor)
        {
            if (BorderWidth > 0 && BorderColor != Color.Transparent)
            {
                DrawBevel(g, ref rect, Color.White, Color.DimGray, 1);
                DrawBevel(g, ref rect, BorderColor, BorderColor, BorderWidth);
                DrawBevel(g, ref rect, Color.DimGray, Color.White, 1);

                return new Rectangle(rect.X, rect.Y, rect.Width - BorderWidth, rect.Height - BorderWidth - 1);
            }
            else
                return rect;
        }

        /// <summary>
        /// Left and top edges take ULColor, right and bottom LRColor. The bottom row is rect.Height
        /// - 1 in absolute coordinates, not offset by rect.Y, which DrawBevel matches by shrinking
        /// Height by only one per pass.
        /// </summary>
        private static void DrawSides(Graphics g, Rectangle rect, Color ULColor, Color LRColor)
        {
            using (Pen pen = new Pen(ULColor))
            {
                g.DrawLine(pen, rect.X, rect.Y, rect.X, rect.Height - 1);
                g.DrawLine(pen, rect.X, rect.Y, rect.X + rect.Width - 1, rect.Y);
                pen.Color = LRColor;
                g.DrawLine(pen, rect.X + rect.Width - 1, rect.Y, rect.X + rect.Width - 1, rect.Height - 1);
                g.DrawLine(pen, rect.X, rect.Height - 1, rect.X + rect.Width - 1, rect.Height - 1);
            }
        }

        /// <summary>
        /// Each pass insets every side by one pixel. X and Y grow by one, Width drops by two so the
        /// right edge moves left one, and Height drops by one so the absolute bottom row rises one.
        /// For (0,0,100,50) the first pass draws at x 0 and 99, y 0 and 49, and the second at x 1
        /// and 98, y 1 and 48.
        /// </summary>
        private static void DrawBevel(Graphics g, ref Rectangle rect, Color ULColor, Color LRColor, int Width)
        {
            for (int c = 0; c < Width; c++)
            {
                DrawSides(g, rect, ULColor, LRColor);
                rect.X += 1;
                rect.Y += 1;
                rect.Width -= 2;
                rect.Height -= 1;
            }
        }

        /// <summary>
        /// Negative factors scale each channel toward black by 1 + factor; positive ones move it
        /// toward 255 by that fraction of the gap. For R = 200 and -0.25 the result is 150; for R =
        /// 100 and 0.5 it is 155 * 0.5 + 100 = 177.5, truncated to 177. The result is opaque, and a
        /// factor outside -1 to 1 pushes channels outside 0 to 255, where FromArgb throws
        /// ArgumentException.
        /// </summary>
        public static Color Lighten(this Color inColor, double correctionFactor)
        {
            double red = (double)inColor.R;
            double green = (double)inColor.G;
            double blue = (double)inColor.B;

            if (correctionFactor < 0d)
            {
                correctionFactor = 1d + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255d - red) * correctionFactor + red;
                green = (255d - green) * correctionFactor + green;
                blue = (255d - blue) * correctionFactor + blue;
            }

            return Color.FromArgb((int)red, (int)green, (int)blue);
        }

        /// <summary>
        /// Uses the top-left pixel's color as the transparent key. A null image draws nothing, and
        /// any exception from reading the pixel or drawing is swallowed.
        /// </summary>
        public static void DrawImageWithTransparency(this Graphics g, Bitmap image, Rectangle rect)
        {
            if (image != null)
            {
                try
                {
                    Color color = image.GetPixel(0, 0);
                    DrawImageWithTransparency(g, image, rect, color);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Equal low and high keys drop only pixels of exactly TransparentColor; the whole image is
        /// scaled into rect.
        /// </summary>
        public static void DrawImageWithTransparency(this Graphics g, Image image, Rectangle rect, Color TransparentColor)
        {
            ImageAttributes imga = new ImageAttributes();
            try
            {
                imga.SetColorKey(TransparentColor, TransparentColor);
                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imga);
            }
            finally
            {
                imga.Dispose();
            }

        }

        /// <summary>
        /// Re-encodes the image as PNG in memory and draws those bytes through the buffer overload,
        /// so the image keeps its natural size and rect only positions it.
        /// </summary>
        public static void DrawPNGImage(this Graphics g, Image image, Rectangle rect, ImageAlignmant align)
        {
            byte[] imgBuf;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                imgBuf = ms.ToArray();
                DrawPNGImage(g, imgBuf, rect, align);
            }
        }
        /// <summary>
        /// Decodes the PNG bytes, reads the image's natural size and draws it unscaled at a
        /// position chosen by align within rect. The inset is 4 pixels at the top, bottom and left
        /// and 2 pixels at the right. The device context is taken from g for the draw and given
        /// back in finally, so g is usable again even if drawing throws.
        /// </summary>
        public static void DrawPNGImage(this Graphics g, byte[] pbBuf, Rectangle rect, ImageAlignmant align)
        {
            IImage imgPNG;
            ImageInfo iinfo;

            // On the device the CLSID is created through COM and cast to IImagingFactory, which
            // decodes the buffer. Mono has no COM, so elsewhere the imaging stand-in decodes it.
            Guid clsid = new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E");
            IImagingFactory factory = Environment.OSVersion.Platform == PlatformID.WinCE
                ? (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(clsid)) : new ImagingFactory();

            uint pBufSize = (uint)pbBuf.Length;
            factory.CreateImageFromBuffer(pbBuf, pBufSize, BufferDisposalFlag.BufferDisposalFlagNone, out imgPNG);

            IntPtr hdc = g.GetHdc();
            try
            {
                imgPNG.GetImageInfo(out iinfo);
                Rectangle pDstRect = new Rectangle();
                // Centre offsets: rect (0,0,100,60) and a 32 by 32 image give xAlign 34 and yAlign
                // 14. Bottom would give Y = 56 - 32 = 24, and Right gives X = 100 - 2 - 32 = 66.
                int xAlign = (rect.X + rect.Width / 2 - (int)(iinfo.Width / 2));
                int yAlign = (rect.Y + rect.Height / 2 - (int)(iinfo.Height / 2));

                switch (align)
                {
                    case ImageAlignmant.Top:
                        pDstRect.X = xAlign;
                        pDstRect.Y = rect.Y + 4; //4 is minimum padding for top
                        break;
                    case ImageAlignmant.Bottom:
                        pDstRect.X = xAlign;
                        pDstRect.Y = rect.Y + (rect.Height - 4) - (int)iinfo.Height;
                        break;
                    case ImageAlignmant.Left:
                        pDstRect.X = rect.X + 4;
                        pDstRect.Y = yAlign;
                        break;
                    case ImageAlignmant.Right:
                        pDstRect.X = rect.X + rect.Width - 2 - (int)iinfo.Width; //2 is minimum padding for right
                        pDstRect.Y = yAlign;
                        break;
                    default:
                        pDstRect.X = xAlign;
                        pDstRect.Y = yAlign;
                        break;

                }
                // Width and Height are filled with the right and bottom edges rather than sizes;
                // this is the form the Draw call receives here.
                pDstRect.Width = pDstRect.X + (int)iinfo.Width;
                pDstRect.Height = pDstRect.Y + (int)iinfo.Height;
                // The minimum of 4 is applied after right and bottom are fixed, so only the left
                // or top edge moves.
                if (pDstRect.X < 4) pDstRect.X = 4;
                if (pDstRect.Y < 4) pDstRect.Y = 4;
                imgPNG.Draw(hdc, ref pDstRect, IntPtr.Zero);
            }
            finally
            {
                g.ReleaseHdc(hdc);
            }
        }

        /// <summary>
        /// Off the desktop, forwards to the loaded type with default alpha settings and returns its
        /// int result; a null result there throws when unboxed. On Win32NT it scales srcRect of the
        /// image into dstRect, outlines dstRect in black and returns 0.
        /// </summary>
        public static int AlphaBlend(this Graphics gxBuffer, Image image, Rectangle srcRect, Rectangle dstRect)
        {
            int hr = 0;
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                LoadAssembly();
                hr = (int)InvokeMethod("AlphaBlend", gxBuffer, image, srcRect, dstRect, (byte)SourceAlphaTransparency.Default, (byte)ImageAlphaFormat.SourceAlphaIndependant);
            }
            else
            {
                gxBuffer.DrawImage(image, dstRect, srcRect, GraphicsUnit.Pixel);
                Pen p = new Pen(Color.Black);
                try
                {
                    gxBuffer.DrawRectangle(p, dstRect);
                }
                finally
                {
                    p.Dispose();
                }

            }

            return hr;
        }

        public static void DrawLine(this Graphics g, Pen pen, Point pt1, Point pt2)
        {
            g.DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
        }


        public static void SendKeys(string Keys)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // Escapes the SendKeys special characters so they are sent literally: "a+b"
                // becomes "a{+}b". Nothing is sent on the Windows desktop.
                string translatedKeys = Keys.Replace("+", "{+}");
                // None of the later replacements touch braces, so braces added by an earlier step
                // are not escaped again.
                translatedKeys = translatedKeys.Replace("~", "{~}");
                translatedKeys = translatedKeys.Replace("^", "{^}");
                translatedKeys = translatedKeys.Replace("%", "{%}");
                translatedKeys = translatedKeys.Replace("(", "{(}");
                translatedKeys = translatedKeys.Replace(")", "{)}");
                LoadAssembly();
                // Forwards the escaped text to the loaded type's SendKeys.
                InvokeMethod("SendKeys", translatedKeys);
            }
        }
    }
}
