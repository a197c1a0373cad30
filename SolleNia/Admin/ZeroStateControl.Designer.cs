using System;
using System.ComponentModel;
using System.Windows.Forms;
using SeltaTro.Controls;

namespace SolleNia.Admin
{
    public partial class ZeroStateControl : AdminPanel
    {
        private IContainer components;
        private Label3D label3D1;
        private SlideSwitch slideSwitchEnabled;
        private Label3D label3D2;
        private EditBox editBoxWeightThreshold;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.label3D1 = new SeltaTro.Controls.Label3D();
            this.slideSwitchEnabled = new SeltaTro.Controls.SlideSwitch();
            this.label3D2 = new SeltaTro.Controls.Label3D();
            this.editBoxWeightThreshold = new SeltaTro.Controls.EditBox();
            this.SuspendLayout();
            // 
            // label3D1
            // 
            this.label3D1.BackColor = System.Drawing.Color.Transparent;
            this.label3D1.BorderColor = System.Drawing.Color.Black;
            this.label3D1.BorderWidth = 0;
            this.label3D1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.label3D1.ForeColor = System.Drawing.Color.Black;
            this.label3D1.HighlightColor = System.Drawing.Color.White;
            this.label3D1.Location = new System.Drawing.Point(32, 38);
            this.label3D1.Name = "label3D1";
            this.label3D1.Offset = 1;
            this.label3D1.Rotation = 0;
            this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D1.Size = new System.Drawing.Size(198, 41);
            this.label3D1.TabIndex = 0;
            this.label3D1.Text = "Zero Monitor:";
            this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D1.TextStyle = SeltaTro.TextStyle.Windows;
            this.label3D1.UseTheme = true;
            // 
            // slideSwitchEnabled
            // 
            this.slideSwitchEnabled.BackColor = System.Drawing.Color.White;
            this.slideSwitchEnabled.ButtonColor = System.Drawing.Color.Red;
            this.slideSwitchEnabled.Location = new System.Drawing.Point(255, 38);
            this.slideSwitchEnabled.Name = "slideSwitchEnabled";
            this.slideSwitchEnabled.OffColor = System.Drawing.Color.Red;
            this.slideSwitchEnabled.OffText = "OFF";
            this.slideSwitchEnabled.OnColor = System.Drawing.Color.Green;
            this.slideSwitchEnabled.OnText = "On";
            this.slideSwitchEnabled.Size = new System.Drawing.Size(200, 41);
            this.slideSwitchEnabled.State = SeltaTro.Controls.SlideSwitch.SwitchState.OFF;
            this.slideSwitchEnabled.TabIndex = 1;
            this.slideSwitchEnabled.Text = "slideSwitch1";
            // 
            // label3D2
            // 
            this.label3D2.BackColor = System.Drawing.Color.Transparent;
            this.label3D2.BorderColor = System.Drawing.Color.Black;
            this.label3D2.BorderWidth = 0;
            this.label3D2.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.label3D2.ForeColor = System.Drawing.Color.Black;
            this.label3D2.HighlightColor = System.Drawing.Color.White;
            this.label3D2.Location = new System.Drawing.Point(32, 121);
            this.label3D2.Name = "label3D2";
            this.label3D2.Offset = 1;
            this.label3D2.Rotation = 0;
            this.label3D2.ShadowColor = System.Drawing.Color.DimGray;
            this.label3D2.Size = new System.Drawing.Size(198, 41);
            this.label3D2.TabIndex = 2;
            this.label3D2.Text = "Weight Threshold:";
            this.label3D2.TextPosition = SeltaTro.TextAlignment.Center;
            this.label3D2.TextStyle = SeltaTro.TextStyle.Windows;
            this.label3D2.UseTheme = true;
            // 
            // editBoxWeightThreshold
            // 
            this.editBoxWeightThreshold.BackColor = System.Drawing.Color.White;
            this.editBoxWeightThreshold.BorderColor = System.Drawing.Color.Black;
            this.editBoxWeightThreshold.BorderWidth = 2;
            this.editBoxWeightThreshold.Caption = "Weight Threshold";
            this.editBoxWeightThreshold.CursorStyle = SeltaTro.CursorStyle.Normal;
            this.editBoxWeightThreshold.DataType = SeltaTro.EditValueType.Decimal;
            this.editBoxWeightThreshold.Keyboard = SeltaTro.KeypoardType.Numeric;
            this.editBoxWeightThreshold.Location = new System.Drawing.Point(255, 121);
            this.editBoxWeightThreshold.Name = "editBoxWeightThreshold";
            this.editBoxWeightThreshold.PasswordChar = '\0';
            this.editBoxWeightThreshold.SelectionLength = 0;
            this.editBoxWeightThreshold.SelectionStart = 0;
            this.editBoxWeightThreshold.Size = new System.Drawing.Size(200, 41);
            this.editBoxWeightThreshold.TabIndex = 3;
            this.editBoxWeightThreshold.Text = "editBox1";
            this.editBoxWeightThreshold.UseTheme = true;
            
            // 
            // ZeroStateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Zero Monitor";
            this.Controls.Add(this.editBoxWeightThreshold);
            this.Controls.Add(this.label3D2);
            this.Controls.Add(this.slideSwitchEnabled);
            this.Controls.Add(this.label3D1);
            this.GroupName = "Settings";
            this.Name = "ZeroStateControl";
            this.Size = new System.Drawing.Size(531, 314);
            this.OnShown += new AdminEventHandler(this.ZeroStateControl_OnShown);
            this.OnSave += new AdminEventHandler(this.ZeroStateControl_OnSave);
            this.ResumeLayout(false);
        }
    }
}
