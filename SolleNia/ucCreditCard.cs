using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolleNia
{
	/// <summary>
	/// Credit card screen: a large caption telling the driver what to do with the card, and a
	/// CANCEL button that raises OnCancel.
	/// </summary>
	public class ucCreditCard : System.Windows.Forms.UserControl
	{
		public delegate void CreditCardDelegate();
		public event CreditCardDelegate OnCancel;

		private System.ComponentModel.IContainer components = null;
		private SeltaTro.Controls.Label3D label3D1;
		private SeltaTro.Controls.ButtonBar buttonBar1;

		public string Caption
		{
			get{return this.label3D1.Text;}
			set{this.label3D1.Text = value;}
		}

		public ucCreditCard()
		{
			InitializeComponent();
			buttonBar1.AddItem("CANCEL");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.label3D1 = new SeltaTro.Controls.Label3D();
			this.buttonBar1 = new SeltaTro.Controls.ButtonBar();
			this.SuspendLayout();
			// 
			// label3D1
			// 
			this.label3D1.BackColor = System.Drawing.Color.Transparent;
			this.label3D1.BorderColor = System.Drawing.Color.Black;
			this.label3D1.BorderWidth = 0;
			this.label3D1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label3D1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
			this.label3D1.ForeColor = System.Drawing.Color.Black;
			this.label3D1.HighlightColor = System.Drawing.Color.White;
			this.label3D1.Location = new System.Drawing.Point(0, 0);
			this.label3D1.Name = "label3D1";
			this.label3D1.Offset = 1;
			this.label3D1.Rotation = 0;
			this.label3D1.ShadowColor = System.Drawing.Color.DimGray;
			this.label3D1.Size = new System.Drawing.Size(483, 173);
			this.label3D1.TabIndex = 0;
			this.label3D1.Text = "INSERT CREDIT CARD.";
			this.label3D1.TextPosition = SeltaTro.TextAlignment.Center;
			this.label3D1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.label3D1.UseTheme = true;
			// 
			// buttonBar1
			// 
			this.buttonBar1.BorderColor = System.Drawing.Color.Black;
			this.buttonBar1.BorderWidth = 2;
			this.buttonBar1.ButtonsPerPage = 1;
			this.buttonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonBar1.ForeColor = System.Drawing.Color.White;
			this.buttonBar1.GradientEnd = System.Drawing.Color.DodgerBlue;
			this.buttonBar1.GradientStart = System.Drawing.Color.RoyalBlue;
			this.buttonBar1.Location = new System.Drawing.Point(0, 173);
			this.buttonBar1.Name = "buttonBar1";
			this.buttonBar1.Orientation = SeltaTro.Controls.ButtonBar.ButtonBarOrientation.Horizontal;
			this.buttonBar1.Size = new System.Drawing.Size(483, 96);
			this.buttonBar1.TabIndex = 1;
			this.buttonBar1.TextStyle = SeltaTro.TextStyle.Bold;
			this.buttonBar1.UseTheme = true;
			this.buttonBar1.ButtonClick += new SeltaTro.Controls.ButtonBar.ButtonClickEventHandler(this.buttonBar1_ButtonClick);
			// 
			// ucCreditCard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.label3D1);
			this.Controls.Add(this.buttonBar1);
			this.Name = "ucCreditCard";
			this.Size = new System.Drawing.Size(483, 269);
			this.ResumeLayout(false);

		}
		#endregion

		#region UI EVENTS
		private void buttonBar1_ButtonClick(SeltaTro.Controls.ButtonBarItem item)
		{
			if (OnCancel != null)
				OnCancel();
		}
		#endregion
	}
}
