/*
 * Builds the main screen, with a top panel showing a scale display, a simulator or a banner, a
 * gallery menu, and a logo button. Start picks the top view from the "ScalePort"/"Panel" setting,
 * and Stop halts the scale and the simulator. Items feed the menu through RefreshMenu, which moves
 * itself onto the UI thread when called from elsewhere. Clicking a menu item passes its Value to
 * Controller.MainForm.CompleteStep. The logo button's password flow stops the main form's features
 * and starts them again afterwards.
 */
namespace SolleNia
{
    using SeltaTro;
    using SeltaTro.Controls;
    using SeltaTro.Scales;
    using SeltaTro.Utility;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class ucMain : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ucMainMenu ucMainMenu1;
        private LogoButton logoButton1;
        private Panel panel1;
        private Panel pnlTop;
        /// <summary>
        /// Declared here so that RefreshMenu can pass itself to BeginInvoke.
        /// </summary>
        private delegate void MethodInvoker();

        /// <summary>
        /// The scale, simulator and logo all fill pnlTop and stay visible; Start decides which one
        /// is brought to the front.
        /// </summary>
        public ucMain()
        {
            this.InitializeComponent();
            this.Started = false;
            this.scale = new ScaleControl();
            this.pnlTop.Controls.Add(this.scale);
            this.scale.Parent = this.pnlTop;
            this.scale.Dock = DockStyle.Fill;
            this.scale.Visible = true;
            this.simulator = new ucSimulator();
            this.pnlTop.Controls.Add(this.simulator);
            this.simulator.Parent = this.pnlTop;
            this.simulator.Dock = DockStyle.Fill;
            this.simulator.Visible = true;
            this.logo = new PictureBox();
            this.pnlTop.Controls.Add(this.logo);
            this.logo.Parent = this.pnlTop;
            this.logo.Dock = DockStyle.Fill;
            this.logo.Visible = true;
        }

        /// <summary>
        /// If Icon is null, an icon is looked up by caption. Each call refreshes the menu, so
        /// AddItems is the better choice for many entries. Exceptions are traced and swallowed.
        /// </summary>
        public void AddItem(string Caption, string Entry, Image Icon)
        {
            try
            {
                GalleryItem item = new GalleryItem {
                    Caption = Caption,
                    Value = Entry,
                    Image = Icon
                };
                if (item.Image == null)
                {
                    item.Image = this.GetIcon(item.Caption);
                }
                this.Items.Add(item);
                this.RefreshMenu();
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        /// <summary>
        /// A null DisplayMember gives the caption "Empty", which then looks up Empty.jpg as its
        /// icon. If a row throws, the items added before it stay in Items but the menu is not
        /// refreshed.
        /// </summary>
        public void AddItems(string DisplayMember, string ValueMember, DataTable Data)
        {
            try
            {
                foreach (DataRow row in Data.Rows)
                {
                    GalleryItem item = new GalleryItem();
                    if (!row.IsNull(DisplayMember))
                    {
                        item.Caption = row[DisplayMember].ToString();
                    }
                    else
                    {
                        item.Caption = "Empty";
                    }
                    if (!row.IsNull(ValueMember))
                    {
                        item.Value = row[ValueMember].ToString();
                    }
                    else
                    {
                        item.Value = string.Empty;
                    }
                    item.Image = this.GetIcon(item.Caption);
                    this.Items.Add(item);
                }
                this.RefreshMenu();
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        public void ClearItems()
        {
            // Item images are disposed here, and the menu is refreshed so it no longer shows them.
            while (this.Items.Count > 0)
            {
                try
                {
                    // The first item is always taken; it is removed before its image is disposed,
                    // so a failing Dispose cannot make the loop repeat on the same item.
                    GalleryItem item = this.Items[0];
                    this.Items.Remove(item);
                    if (item.Image != null)
                    {
                        item.Image.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(exception.ToString());
                }
            }
            this.RefreshMenu();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The caption becomes the file name, for example "Apples" gives
        /// \NAND_Flash\Extern\Icons\Apples.jpg. The result is null when the file is missing or
        /// reading fails.
        /// </summary>
        private Image GetIcon(string Caption)
        {
            try
            {
                string PictureFile = string.Format(@"\NAND_Flash\Extern\Icons\{0}.jpg", Caption);
                if (File.Exists(PictureFile))
                {
                    using (Stream stream = File.Open(PictureFile, FileMode.Open))
                    {
                        // The whole file is copied into memory, so the bitmap never depends on the
                        // file stream, which the using block closes.
                        return new Bitmap(new MemoryStream(new BinaryReader(stream).ReadBytes((int)stream.Length)));
                    }
                }
                return null;
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
                return null;
            }
        }

        private void InitializeComponent()
        {
            this.pnlTop = new Panel();
            this.panel1 = new Panel();
            this.logoButton1 = new LogoButton();
            this.ucMainMenu1 = new ucMainMenu();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.pnlTop.BackColor = Color.White;
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(0x223, 150);
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.logoButton1);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 0x17f);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x223, 0x3e);
            this.logoButton1.BackColor = Color.Transparent;
            this.logoButton1.Dock = DockStyle.Right;
            this.logoButton1.IsPressed = false;
            this.logoButton1.Location = new Point(347, 0);
            this.logoButton1.Name = "logoButton1";
            this.logoButton1.Size = new Size(200, 0x3e);
            this.logoButton1.TabIndex = 0;
            this.logoButton1.TechPassword = null;
            this.logoButton1.Text = "logoButton1";
            this.logoButton1.TimerDuration = 3;
            this.logoButton1.UserPassword = null;
            this.logoButton1.UseTheme = true;
            this.logoButton1.OnPassword += new LogoButton.PasswordEventHandler(this.logoButton1_OnPassword);
            this.logoButton1.BeforePassword += new LogoButton.LogoEventHandler(this.logoButton1_BeforePassword);
            this.logoButton1.AfterPassword += new LogoButton.LogoEventHandler(this.logoButton1_AfterPassword);
            this.ucMainMenu1.BackColor = Color.White;
            this.ucMainMenu1.Dock = DockStyle.Fill;
            this.ucMainMenu1.Location = new Point(0, 150);
            this.ucMainMenu1.Name = "ucMainMenu1";
            this.ucMainMenu1.Size = new Size(0x223, 0xe9);
            this.ucMainMenu1.TabIndex = 4;
            this.ucMainMenu1.ItemClicked += new ucMainMenu.MenuItemClickedHandler(this.ucMainMenu1_ItemClicked);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.Controls.Add(this.ucMainMenu1);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.pnlTop);
            base.Name = "ucMain";
            base.Size = new Size(0x223, 0x1bd);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void logoButton1_AfterPassword()
        {
            // Pairs with logoButton1_BeforePassword, which stops features before the password
            // prompt.
            Controller.MainForm.StartFeatures();
        }

        private void logoButton1_BeforePassword()
        {
            Controller.MainForm.StopFeatures();
        }

        private void logoButton1_OnPassword(string password)
        {
        }

        /// <summary>
        /// The logo is brought to the front even when no banner file exists, which leaves the
        /// picture box empty.
        /// </summary>
        private void LoadLogo()
        {
            try
            {
                this.logo.BringToFront();
                string bannerFile = @"\NAND_FLASH\Extern\banner.jpg";
                if (File.Exists(bannerFile))
                {
                    // Read through System.IO, which takes the device's path on every host; the
                    // bitmap keeps its stream.
                    this.logo.Image = new Bitmap(new MemoryStream(File.ReadAllBytes(bannerFile)));
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        /// <summary>
        /// From a non-UI thread this only queues itself with BeginInvoke and returns at once; the
        /// menu is then filled with whatever Items holds when the queued call runs.
        /// </summary>
        public void RefreshMenu()
        {
            if (base.InvokeRequired)
            {
                MethodInvoker method = new MethodInvoker(this.RefreshMenu);
                base.BeginInvoke(method, null);
            }
            else
            {
                this.ucMainMenu1.PopulateGallery(this.Items);
            }
        }

        public void ResetLight()
        {
            this.scale.LightState = TrafficLight.LightState.Off;
        }

        /// <summary>
        /// Setting value 1 shows the simulator, 2 hides the whole top panel, and 3 loads the
        /// banner. Any other value, for example 0 or 7, starts the scale.
        /// </summary>
        public void Start()
        {
            int ThemeID = LocalSettings.ReadInt("ScalePort", "Panel", 0);
            switch (ThemeID)
            {
                case 1:
                    this.simulator.BringToFront();
                    this.simulator.Start();
                    break;

                case 2:
                    this.pnlTop.Visible = false;
                    break;

                case 3:
                    this.LoadLogo();
                    break;

                default:
                    this.scale.BringToFront();
                    this.scale.Start();
                    break;
            }
            this.RefreshMenu();
            this.Started = true;
        }

        public void Stop()
        {
            // Both views are stopped whichever one Start chose.
            this.scale.Stop();
            this.simulator.Stop();
            this.Started = false;
        }

        private void ucMainMenu1_ItemClicked(GalleryItem item)
        {
            try
            {
                // A null MainForm or a null item Value means the click does nothing.
                if ((Controller.MainForm != null) && (item.Value != null))
                {
                    Controller.MainForm.CompleteStep(item.Value.ToString());
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        /// <summary>
        /// True only for the value 0, although Start also shows the scale for other unmatched
        /// values such as 7.
        /// </summary>
        public bool LocalScale
        {
            get
            {
                return (LocalSettings.ReadInt("ScalePort", "Panel", 0) == 0);
            }
        }

        public System.Collections.Generic.List<GalleryItem> Items
        {
            get
            {
                return this._Items;
            }
            // Assigning a new list replaces the old one and refreshes the menu straight away.
            set
            {
                this._Items = value;
                this.RefreshMenu();
            }
        }

        public bool Started { get; set; }

        private List<GalleryItem> _Items = new List<GalleryItem>();
        private ScaleControl scale;
        private ucSimulator simulator;
        private PictureBox logo;
    }
}
