namespace SeltaTro.Controls
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// Self-drawn two-state toggle. Each click flips State and then raises Click.
    /// </summary>
    public class SlideSwitch : Control
    {
        #region Private Fields (5) 

        private Color _ButtonColor;
        private SwitchState _State;
        private string _OffText;
        private string _OnText;
        private System.ComponentModel.IContainer components = null;

        #endregion Private Fields

        #region Public Properties (5) 

        /// <summary>
        /// The color of the toggle button.
        /// </summary>
        public System.Drawing.Color ButtonColor
        {
            get { return _ButtonColor; }
            set
            {
                _ButtonColor = value;
                Refresh();
            }
        }

        /// <summary>
        /// The state of the switch. The possible values are ON and OFF.
        /// </summary>
        public SwitchState State
        {
            get
            {
                return _State;
            }

            set
            {
                // An assigned OnColor or OffColor replaces ButtonColor; an unassigned one keeps the
                // color set earlier, such as the designer's.
                _State = value;
                if (_State == SwitchState.OFF)
                {
                    if (!OffColor.IsEmpty) ButtonColor = OffColor;
                }
                else
                {
                    if (!OnColor.IsEmpty) ButtonColor = OnColor;
                }
                Refresh();
            }
        }

        /// <summary>
        /// The text displayed when the switch is turned OFF.
        /// </summary>
        public string OffText
        {
            get
            {
                return _OffText;
            }

            set
            {
                _OffText = value;
                Refresh();
            }
        }

        /// <summary>
        /// The text displayed when the switch is turned ON.
        /// </summary>
        public string OnText
        {
            get
            {
                return _OnText;
            }

            set
            {
                _OnText = value;
                Refresh();
            }
        }

        private Color onColor;
        private Color offColor;
        #endregion Public Properties

        #region Private Methods (5) 
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion Private Methods


        /// <summary>
        /// OFF is the first member, so a new switch starts in OFF.
        /// </summary>
        public enum SwitchState
        {
            OFF,
            ON
        }

        public SlideSwitch()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Protected Methods (5) 

        // Click on the control; Button has been clicked
        protected override void OnClick(EventArgs e)
        {

            // Toggle the switch
            if (State == SwitchState.OFF)
                State = SwitchState.ON;
            else
                State = SwitchState.OFF;

            // Give other events a chance to hook in
            base.OnClick(e);
        }

        /// <summary>
        /// Everything is drawn to an off-screen bitmap and copied in one DrawImage, together with
        /// the empty OnPaintBackground, to avoid flicker.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Create temporary bitmap for double-buffering
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                //Create a temporary graphics object from the bitmap, and clear the graphics
                using (Graphics tempGraphics = Graphics.FromImage(bitmap))
                {
                    tempGraphics.Clear(BackColor);

                    // Create a 3D border around the control
                    tempGraphics.Draw3DBorder(ClientRectangle, 1, Color.Black);

                    using (SolidBrush buttonBrush = new SolidBrush(ButtonColor))
                    {
                        using (SolidBrush textBrush = new SolidBrush(ForeColor))
                        {

                            // Create a rectangle around the toggle button
                            Rectangle buttonRect = new Rectangle();
                            buttonRect.Y = 4;
                            // Example for 244x51: the button is (238*0.75)=178 wide and 43 high. X
                            // is 4 when OFF and 244-178-4=62 when ON, leaving a 4-pixel margin on
                            // the far side.
                            buttonRect.Width = (int)((Width - 6) * 0.75);
                            buttonRect.Height = Height - 8;

                            if (State == SwitchState.ON)
                            {
                                buttonRect.X = Width - buttonRect.Width - 4;
                            }
                            else
                            {
                                buttonRect.X = 4;
                            }

                            //Draw the button
                            tempGraphics.FillRectangle(buttonBrush, buttonRect);

                            //Draw the appropriate text on the button
                            tempGraphics.Draw3DText(GetText(), Font, textBrush, buttonRect, TextAlignment.Center, TextStyle.Flat, 2, Color.White, Color.DarkGray, 0);
                        }
                    }
                }
                // Draw bitmap to form graphics
                pe.Graphics.DrawImage(bitmap, 0, 0);
            }
        }

        #endregion Protected Methods

        /// <summary>
        /// Left empty on purpose, since OnPaint clears the whole bitmap with BackColor itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        #region Private Methods (1) 

        // Returns the text for the current state
        private string GetText()
        {
            // Null or empty OnText or OffText falls back to the enum name, "ON" or "OFF".
            if (State == SwitchState.ON)
            {
                if (!string.IsNullOrEmpty(OnText))
                    return OnText;
                else
                    return State.ToString();
            }
            else
            {
                if (!string.IsNullOrEmpty(OffText))
                    return OffText;
                else
                    return State.ToString();
            }
        }

        #endregion Private Methods

        /// <summary>
        /// OnColor and OffColor are read only by the State setter and do not refresh the control. A
        /// change shows on the next State assignment.
        /// </summary>
        public Color OnColor
        {
            get { return onColor; }
            set { onColor = value; }
        }

        public Color OffColor
        {
            get { return offColor; }
            set { offColor = value; }
        }
    }
}
