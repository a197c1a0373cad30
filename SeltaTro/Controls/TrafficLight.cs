/*
 * Paints a traffic light: a rounded housing filled with ForeColor and outlined in BorderColor,
 * with two or three round lamps stacked from the top. The lamp that matches State is drawn in a
 * bright colour and the others in dark shades; changing State, Style or BorderColor repaints. The
 * picture is built in a bitmap and copied to the screen with Color.Transparent keyed out, so the
 * corners outside the housing show what lies behind. CreateArc, with its DrawArc and FillArc
 * callers, computes a ring-segment polygon from angles.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    public class TrafficLight : TransparentControl
    {
        private Color _BorderColor = Color.Black;
        private LightState _State = LightState.Off;
        private LightStyle _Style = LightStyle.RedGreen;

        /// <summary>
        /// Off lights no lamp. Yellow lights nothing in the RedGreen style, because the amber lamp
        /// is not drawn there.
        /// </summary>
        public enum LightState
        {
            Off = 0,
            Red = 1,
            Yellow = 2,
            Green = 3,
        }

        public enum LightStyle
        {
            RedGreen = 0,
            RedYellowGreen = 1,
        }

        public TrafficLight()
        {
            // The default size fits three lamps: at width 50 each lamp is 37 pixels across, and
            // the stack ends at 135 of the 150 pixels.
            Width = 50;
            Height = 150;

            InitializeComponent();
            // ForeColor fills the housing; it is not used for text.
            ForeColor = Color.Black;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Bitmap TrafficLightImage = new Bitmap(Width, Height);

            try
            {
                using (var g = Graphics.FromImage(TrafficLightImage))
                {
                    Color LampRed = Color.DarkRed;
                    Color LampAmber = Color.Goldenrod;
                    Color LampGreen = Color.DarkGreen;

                    // Only the matching lamp is brightened; Off, or any other value, leaves all of
                    // them dark.
                    switch (State)
                    {
                        case LightState.Green:
                            LampGreen = Color.Lime;
                            break;
                        case LightState.Red:
                            LampRed = Color.Red;
                            break;
                        case LightState.Yellow:
                            LampAmber = Color.Yellow;
                            break;
                    }

                    // Cleared to the same colour that the colour key removes when copying, so
                    // unpainted areas come out see-through.
                    g.Clear(Color.Transparent);
                    //region: Window fill
                    var BorderPen = new Pen(BorderColor);
                    try
                    {
                        g.FillRoundedRectangle(BorderPen, ForeColor, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height), new Size(16, 16));
                    }
                    finally
                    {
                        if (BorderPen != null)
                            ((IDisposable)BorderPen).Dispose();
                    }

                    //default size of light
                    int lum = (int)(ClientRectangle.Width * 0.75);
                    //default x position of the light
                    int x1Position = ClientRectangle.Width / 2 - lum / 2;
                    // Lamps are lum wide, centred, with 8-pixel gaps. At width 50, lum = 37 and x
                    // = 25 - 18 = 7, and the lamps start at y = 8, 53 and 98.
                    int y1Position = 8;

                    //LAMP RED
                    var LampRedBrush = new SolidBrush(LampRed);
                    try
                    {
                        g.FillEllipse(LampRedBrush, x1Position, y1Position, lum, lum);
                    }
                    finally
                    {
                        if (LampRedBrush != null)
                            ((IDisposable)LampRedBrush).Dispose();
                    }

                    //LAMP AMBER
                    y1Position = y1Position + lum + 8;

                    // The RedGreen style skips the amber slot entirely, so green moves up to the
                    // second position.
                    if (Style == LightStyle.RedYellowGreen)
                    {
                        var LampAmberBrush = new SolidBrush(LampAmber);
                        try
                        {
                            g.FillEllipse(LampAmberBrush, x1Position, y1Position, lum, lum);
                        }
                        finally
                        {
                            if (LampAmberBrush != null)
                                ((IDisposable)LampAmberBrush).Dispose();
                        }

                        y1Position = y1Position + lum + 8;
                    }

                    //LAMP GREEN
                    var LampGreenBrush = new SolidBrush(LampGreen);
                    try
                    {
                        g.FillEllipse(LampGreenBrush, x1Position, y1Position, lum, lum);
                    }
                    finally
                    {
                        if (LampGreenBrush != null)
                            ((IDisposable)LampGreenBrush).Dispose();
                    }
                }

                ImageAttributes ImgAttributes = new ImageAttributes();

                try
                {
                    // Pixels that are still Color.Transparent are left out of the copy, letting
                    // the parent show through the corners.
                    ImgAttributes.SetColorKey(Color.Transparent, Color.Transparent);
                    pe.Graphics.DrawImage(TrafficLightImage, ClientRectangle, 0, 0, TrafficLightImage.Width, TrafficLightImage.Height, GraphicsUnit.Pixel, ImgAttributes);
                }
                finally
                {
                    if (ImgAttributes != null)
                        ((IDisposable)ImgAttributes).Dispose();
                }
            }
            finally
            {
                TrafficLightImage.Dispose();
            }

            base.OnPaint(pe);
        }

        public Color BorderColor
        {
            get
            {
                return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                Refresh();
            }
        }

        public LightState State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
                Refresh();
            }
        }

        public LightStyle Style
        {
            get
            {
                return _Style;
            }
            set
            {
                _Style = value;
                Refresh();
            }
        }

        /// <summary>
        /// Only rect.Width is used. It becomes the radius, twice it becomes the point count (which
        /// CreateArc caps at 360), and the result is placed relative to the graphics origin.
        /// </summary>
        private void DrawArc(Graphics g, Pen pen, Rectangle rect, float StartAngle, float SweepAngle)
        {
            Point[] points = CreateArc(StartAngle, SweepAngle, 2 * rect.Width, rect.Width, 0, 0, 1);
            g.DrawPolygon(pen, points);
        }

        private void FillArc(Graphics g, Pen pen, Rectangle rect, float StartAngle, float SweepAngle)
        {
            Point[] points = CreateArc(StartAngle, SweepAngle, 2 * rect.Width, rect.Width, 0, 0, 1);
            using (SolidBrush b = new SolidBrush(pen.Color))
            {
                g.FillPolygon(b, points);
            }
        }

        /// <summary>
        /// Returns a band along a circle of the given Radius. Outer points from StartAngle onward
        /// fill the first half of the array, and the points one LineWidth further in fill the
        /// second half in reverse, so the polygon runs out along the outer edge and back along the
        /// inner one.
        /// </summary>
        private Point[] CreateArc(float StartAngle, float SweepAngle, int PointsInArc, int Radius, int xOffset, int yOffset, int LineWidth)
        {
            //check paramaters
            if (PointsInArc < 0) PointsInArc = 0;
            // PointsInArc is clamped to 0..360; at zero the loop never runs and an empty array
            // comes back.
            if (PointsInArc > 360) PointsInArc = 360;

            Point[] Points = new Point[PointsInArc * 2];
            int points_x;
            int points_y;
            int points_x2;
            int points_y2;
            float flRadians;
            double dblRadians;
            for (int i = 0; i < PointsInArc; i++)
            {
                // Angles step by SweepAngle / PointsInArc, and the last point stops one step short
                // of the end: with 4 points and a sweep of 90, the angles are 0, 22.5, 45 and
                // 67.5.
                flRadians = (StartAngle + ((SweepAngle / PointsInArc) * i));
                dblRadians = flRadians * (Math.PI / 180);//convert degrees to radians

                // Sine for x and cosine for y, with y flipped below, put 0 degrees at the top and
                // run clockwise. For Radius 10, angle 0 gives (10, 0) and angle 90 gives (20, 10)
                // after the shift.
                points_x = (int)(Radius * (Math.Sin(dblRadians)));
                points_y = (int)(Radius * (Math.Cos(dblRadians)));
                points_x2 = (int)((Radius - LineWidth) * (Math.Sin(dblRadians)));
                points_y2 = (int)((Radius - LineWidth) * (Math.Cos(dblRadians)));

                //shift
                points_x += (Radius + xOffset);
                // Moves the centre to (Radius + xOffset, Radius + yOffset) and flips y, because
                // screen y grows downward.
                points_y = (Radius - points_y) + yOffset;
                points_x2 += (Radius + xOffset);
                points_y2 = (Radius - points_y2) + yOffset;

                Points[i] = new Point(points_x, points_y);
                Points[(PointsInArc * 2) - (i + 1)] = new Point(points_x2,
points_y2);

            }
            return Points;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container created in InitializeComponent before the base
            // control is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
