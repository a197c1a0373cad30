using System;
using System.Drawing;
using System.Windows.Forms;
using CbScale;
using SeltaTro.Controls;

namespace SeltaTro.Scales
{
    /// <summary>
    /// Live weight display of the host's scale ScaleName ("A" unless set): while started, the scale is read every
    /// Interval ms and its gross weight less Tare is shown in pounds, with a traffic light at the
    /// left. With AutoChangeLight the light turns green once the weight has been stable for
    /// StableTime seconds (at once unless RequireStability) and red otherwise.
    /// </summary>
    public class ScaleControl : UserControl
    {
        private TrafficLight light;
        private Label weight;
        private Label units;
        private Timer timer;
        private DateTime stableSince = DateTime.MaxValue;

        public ScaleControl()
        {
            ScaleName = "A";
            light = new TrafficLight();
            light.Dock = DockStyle.Left;
            light.Width = 60;
            weight = new Label();
            weight.TextAlign = ContentAlignment.MiddleRight;
            weight.Location = new Point(72, 20);
            weight.Size = new Size(341, 61);
            weight.Font = new Font("Tahoma", 38F, FontStyle.Bold);
            units = new Label();
            units.Text = "lb";
            units.Location = new Point(414, 30);
            units.Size = new Size(80, 51);
            units.Font = new Font("Tahoma", 30F, FontStyle.Bold);
            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
            BackColor = Color.White;
            Controls.Add(weight);
            Controls.Add(units);
            Controls.Add(light);
        }

        public bool AutoChangeLight { get; set; }
        public bool AutoResizeWeight { get; set; }
        public double AveragePieceWeight { get; set; }
        public bool CanPressLight { get; set; }
        public bool RequireStability { get; set; }
        public string ScaleName { get; set; }
        public bool ShowNTEP { get; set; }
        public bool ShowScaleSelect { get; set; }
        public bool ShowTareButton { get; set; }
        public bool ShowUnitsSelect { get; set; }
        public bool ShowZeroButton { get; set; }
        /// <summary>Seconds the weight must stay stable before the light turns green.</summary>
        public int StableTime { get; set; }
        /// <summary>Subtracted from the gross weight shown.</summary>
        public double Tare { get; set; }
        public string TarePassword { get; set; }
        public string ZeroPassword { get; set; }

        /// <summary>Milliseconds between two readings of the scale.</summary>
        public int Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }
        public TrafficLight.LightState LightState
        {
            get { return light.State; }
            set { light.State = value; }
        }
        public bool ShowTrafficLight
        {
            get { return light.Visible; }
            set { light.Visible = value; }
        }
        public Font UnitsFont
        {
            get { return units.Font; }
            set { units.Font = value; }
        }
        public Point UnitsLocation
        {
            get { return units.Location; }
            set { units.Location = value; }
        }
        public Size UnitsSize
        {
            get { return units.Size; }
            set { units.Size = value; }
        }
        public Color WeightColor
        {
            get { return weight.ForeColor; }
            set { weight.ForeColor = value; }
        }
        public Font WeightFont
        {
            get { return weight.Font; }
            set { weight.Font = value; }
        }
        public Point WeightLocation
        {
            get { return weight.Location; }
            set { weight.Location = value; }
        }
        public Size WeightSize
        {
            get { return weight.Size; }
            set { weight.Size = value; }
        }

        public void Start()
        {
            stableSince = DateTime.MaxValue;
            timer.Enabled = true;
        }

        public void Stop()
        {
            timer.Enabled = false;
        }

        /// <summary>
        /// An unknown scale, or an invalid, over or under weight, shows dashes and counts as not
        /// stable.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            bool stable = false;
            if (ScaleDevice.ValidName(ScaleName))
            {
                ScaleDefinition.IScaleStatus status = ScaleDevice.GetStatus(ScaleName);
                if (status.InvalidWeight || status.OverWeight || status.UnderWeight)
                    weight.Text = "------";
                else
                {
                    weight.Text = string.Format("{0:0}", ScaleDevice.GetGross(ScaleName).fValue - Tare);
                    stable = status.StableWeight;
                }
            }
            else
                weight.Text = "------";

            if (!stable)
                stableSince = DateTime.MaxValue;
            else if (stableSince == DateTime.MaxValue)
                stableSince = DateTime.Now;

            if (AutoChangeLight)
            {
                bool green = stable && (!RequireStability || DateTime.Now - stableSince >= TimeSpan.FromSeconds(StableTime));
                TrafficLight.LightState state = green ? TrafficLight.LightState.Green : TrafficLight.LightState.Red;
                if (light.State != state)
                    light.State = state;
            }
        }
    }
}
