/*
 * Lets an admin panel choose a gate output and a duration, and stores both as strings in the
 * "Gate" section of LocalSettings. InitializeComponent hooks OnShown, which loads the saved values
 * into the controls, and OnSave, which writes them back.
 */
using System.Windows.Forms;
using SeltaTro.Utility;
namespace SolleNia.Admin
{
    public class GateSettings : SeltaTro.Controls.AdminPanel
    {
        private SeltaTro.Controls.IOComboBox ioComboBox1;
        private SeltaTro.Controls.Label3D label3D1;
        private SeltaTro.Controls.EditBox editBox1;
        private SeltaTro.Controls.Label3D label3D2;
        private System.ComponentModel.IContainer components;

        public GateSettings()
        {
            InitializeComponent();
        }

        void GateSettings_OnSave()
        {
            // Both values are stored as raw text; the duration box is set up as a numeric Float
            // field, but its text is written without parsing.
            LocalSettings.WriteString("Gate", "Output", ioComboBox1.Value);
            LocalSettings.WriteString("Gate", "Time", editBox1.Text);
        }

        void GateSettings_OnShown()
        {
            ioComboBox1.Value = LocalSettings.ReadString("Gate", "Output", string.Empty);
            // When nothing is stored, the output stays blank and the duration falls back to "2".
            editBox1.Text = LocalSettings.ReadString("Gate", "Time", "2");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be 
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ioComboBox1 = new SeltaTro.Controls.IOComboBox();
            this.label3D1 = new SeltaTro.Controls.Label3D();
            this.editBox1 = new SeltaTro.Controls.EditBox();
            this.label3D2 = new SeltaTro.Controls.Label3D();
            this.SuspendLayout();
            // 
            // ioComboBox1
            // 
            this.ioComboBox1.Location = new System.Drawing.Point(12, 52);
            this.ioComboBox1.Mode = SeltaTro.Controls.IOComboBox.IOType.Output;
            this.ioComboBox1.Name = "ioComboBox1";
            this.ioComboBox1.Size = new System.Drawing.Size(150, 27);
            this.ioComboBox1.TabIndex = 0;
            this.ioComboBox1.Value = "";
            // 
            // label3D1
            // 
            this.label3D1.BackColor = System.Drawing.Color.Transparent;
            this.label3D1.BorderColor = System.Drawing.Color.Black;
            this.label3D1.BorderWidth = 0;
            this.label3D1.ForeColor = System.Drawing.Color.Black;
            this.label3D1.HighlightColor = System.Drawing.Color.White;
            this.label3D1.Location = new System.Drawing.Point(12, 16);
            this.label3D1.Name = "label3D1";
            this.label3D1.Offset = 1;
            this.label3D1.Rotation = 0;
            this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D1.Size = new System.Drawing.Size(150, 30);
            this.label3D1.TabIndex = 1;
            this.label3D1.Text = "Output";
            this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
            this.label3D1.UseTheme = true;
            // 
            // editBox1
            // 
            this.editBox1.BorderColor = System.Drawing.Color.Black;
            this.editBox1.BorderWidth = 2;
            this.editBox1.Caption = "Duration (Seconds)";
            this.editBox1.CursorStyle = SeltaTro.CursorStyle.Caret;
            this.editBox1.DataType = SeltaTro.EditValueType.Float;
            this.editBox1.Keyboard = SeltaTro.KeypoardType.Numeric;
            this.editBox1.Location = new System.Drawing.Point(12, 134);
            this.editBox1.Name = "editBox1";
            this.editBox1.PasswordChar = '\0';
            this.editBox1.SelectionLength = 0;
            this.editBox1.SelectionStart = 0;
            this.editBox1.Size = new System.Drawing.Size(186, 45);
            this.editBox1.TabIndex = 2;
            this.editBox1.Text = "editBox1";
            this.editBox1.UseTheme = true;
            // 
            // label3D2
            // 
            this.label3D2.BackColor = System.Drawing.Color.Transparent;
            this.label3D2.BorderColor = System.Drawing.Color.Black;
            this.label3D2.BorderWidth = 0;
            this.label3D2.ForeColor = System.Drawing.Color.Black;
            this.label3D2.HighlightColor = System.Drawing.Color.White;
            this.label3D2.Location = new System.Drawing.Point(12, 98);
            this.label3D2.Name = "label3D2";
            this.label3D2.Offset = 1;
            this.label3D2.Rotation = 0;
            this.label3D2.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D2.Size = new System.Drawing.Size(150, 30);
            this.label3D2.TabIndex = 3;
            this.label3D2.Text = "Output";
            this.label3D2.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D2.TextStyle = SeltaTro.TextStyle.Shadow;
            this.label3D2.UseTheme = true;
            // 
            // GateSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Caption = "Gate Control";
            this.Controls.Add(this.label3D2);
            this.Controls.Add(this.editBox1);
            this.Controls.Add(this.label3D1);
            this.Controls.Add(this.ioComboBox1);
            this.GradientEnd = System.Drawing.Color.White;
            this.GradientStart = System.Drawing.Color.White;
            this.GroupName = "Hardware";
            this.Name = "GateSettings";
            this.OnShown += new SeltaTro.Controls.PopupPanel.AdminEventHandler(GateSettings_OnShown);
            this.OnSave += new SeltaTro.Controls.PopupPanel.AdminEventHandler(GateSettings_OnSave);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
