using SeltaTro.Controls;

namespace SeltaTro.Forms
{
  partial class GalleryDialog
  {
    private SeltaTro.Controls.ButtonBar buttonBar1;
    private SeltaTro.Controls.HeaderControl headerControl1;
    private SeltaTro.Controls.GalleryControl galleryControl1;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.Timer WatchDog;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.buttonBar1 = new SeltaTro.Controls.ButtonBar();
      this.headerControl1 = new SeltaTro.Controls.HeaderControl();
      this.galleryControl1 = new SeltaTro.Controls.GalleryControl();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.WatchDog = new System.Windows.Forms.Timer(this.components);
      this.SuspendLayout();
      // 
      // buttonBar1
      // 
      this.buttonBar1.ArrowColor = System.Drawing.Color.Green;
      this.buttonBar1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
      this.buttonBar1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
      this.buttonBar1.BorderColor = System.Drawing.Color.Black;
      this.buttonBar1.BorderWidth = 2;
      this.buttonBar1.ButtonColorPressed = System.Drawing.Color.Empty;
      this.buttonBar1.ButtonsPerPage = 1;
      this.buttonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.buttonBar1.ForeColor = System.Drawing.Color.White;
      this.buttonBar1.GradientEnd = System.Drawing.Color.DodgerBlue;
      this.buttonBar1.GradientStart = System.Drawing.Color.RoyalBlue;
      this.buttonBar1.HighlightColor = System.Drawing.Color.White;
      this.buttonBar1.Images = null;
      this.buttonBar1.Location = new System.Drawing.Point(0, 406);
      this.buttonBar1.Name = "buttonBar1";
      this.buttonBar1.Offset = 1;
      this.buttonBar1.Orientation = SeltaTro.Controls.ButtonBar.ButtonBarOrientation.Horizontal;
      this.buttonBar1.ShadowColor = System.Drawing.Color.DimGray;
      this.buttonBar1.Size = new System.Drawing.Size(640, 74);
      this.buttonBar1.TabIndex = 3;
      this.buttonBar1.Text = "buttonBar1";
      this.buttonBar1.TextColorPressed = System.Drawing.Color.Black;
      this.buttonBar1.TextStyle = TextStyle.Shadow;
      this.buttonBar1.UseTheme = true;
      this.buttonBar1.Visible = false;
      this.buttonBar1.ButtonClick += new SeltaTro.Controls.ButtonBar.ButtonClickEventHandler(this.buttonBar1_ButtonClick);
      // 
      // headerControl1
      // 
      this.headerControl1.ArrowColor = System.Drawing.Color.Green;
      this.headerControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
      this.headerControl1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
      this.headerControl1.BorderColor = System.Drawing.Color.Black;
      this.headerControl1.BorderWidth = 2;
      this.headerControl1.Dock = System.Windows.Forms.DockStyle.Top;
      this.headerControl1.ForeColor = System.Drawing.Color.White;
      this.headerControl1.GradientEnd = System.Drawing.Color.DodgerBlue;
      this.headerControl1.GradientStart = System.Drawing.Color.RoyalBlue;
      this.headerControl1.HighlightColor = System.Drawing.Color.White;
      this.headerControl1.Icon = null;
      this.headerControl1.Location = new System.Drawing.Point(0, 0);
      this.headerControl1.Name = "headerControl1";
      this.headerControl1.Offset = 1;
      this.headerControl1.Orientation = SeltaTro.Controls.HeaderControl.ButtonBarOrientation.Horizontal;
      this.headerControl1.SelectedItemIndex = 0;
      this.headerControl1.ShadowColor = System.Drawing.Color.DimGray;
      this.headerControl1.ShowCloseButton = true;
      this.headerControl1.Size = new System.Drawing.Size(640, 45);
      this.headerControl1.TabIndex = 2;
      this.headerControl1.Text = "Choose";
      this.headerControl1.TextStyle = TextStyle.Shadow;
      this.headerControl1.UseTheme = true;
      // 
      // galleryControl1
      // 
      this.galleryControl1.ArrowColor = System.Drawing.Color.Green;
      this.galleryControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
      this.galleryControl1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
      this.galleryControl1.BorderColor = System.Drawing.Color.Black;
      this.galleryControl1.BorderWidth = 2;
      this.galleryControl1.ButtonBorderColor = System.Drawing.Color.Black;
      this.galleryControl1.ButtonBorderWidth = 1;
      this.galleryControl1.ButtonColor = System.Drawing.Color.White;
      this.galleryControl1.ButtonColorPressed = System.Drawing.Color.Black;
      this.galleryControl1.Columns = 3;
      this.galleryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.galleryControl1.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
      this.galleryControl1.ForeColor = System.Drawing.Color.Black;
      this.galleryControl1.GradientEnd = System.Drawing.Color.OldLace;
      this.galleryControl1.GradientStart = System.Drawing.Color.Ivory;
      this.galleryControl1.HighlightColor = System.Drawing.Color.White;
      this.galleryControl1.Images = null;
      this.galleryControl1.Location = new System.Drawing.Point(0, 45);
      this.galleryControl1.MultiSelect = false;
      this.galleryControl1.Name = "galleryControl1";
      this.galleryControl1.Rows = 2;
      this.galleryControl1.SelectedPage = 0;
      this.galleryControl1.ShadowColor = System.Drawing.Color.DimGray;
      this.galleryControl1.ShadowDepth = 1;
      this.galleryControl1.Size = new System.Drawing.Size(640, 361);
      this.galleryControl1.Spacing = 4;
      this.galleryControl1.TabIndex = 4;
      this.galleryControl1.Text = "galleryControl1";
      this.galleryControl1.TextColor = System.Drawing.Color.Black;
      this.galleryControl1.TextColorPressed = System.Drawing.Color.White;
      this.galleryControl1.TextStyle = TextStyle.Shadow;
      this.galleryControl1.UseTheme = false;
      this.galleryControl1.PageChanged += new SeltaTro.Controls.GalleryControl.PageChangeHandler(this.galleryControl1_PageChanged);
      this.galleryControl1.ItemClicked += new SeltaTro.Controls.GalleryControl.ItemClickedHandler(this.galleryControl1_ItemClicked);
      // 
      // timer1
      // 
      this.timer1.Interval = 1000;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // WatchDog
      // 
      this.WatchDog.Enabled = true;
      this.WatchDog.Interval = 1000;
      this.WatchDog.Tick += new System.EventHandler(this.WatchDog_Tick);
      // 
      // GalleryDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(640, 480);
      this.Controls.Add(this.galleryControl1);
      this.Controls.Add(this.buttonBar1);
      this.Controls.Add(this.headerControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "GalleryDialog";
      this.Text = "GalleryDialog";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.ResumeLayout(false);
    }

    #endregion
  }
}
