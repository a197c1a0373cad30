/*
 * Assigning DataSource runs RefreshData, which copies the enumerable into a list and hands it to
 * the gallery control together with the "Name" argument. The navigator bar only turns pages. Each
 * button sets the gallery's SelectedPage, clamped between 0 and the last page worked out from the
 * item count, and then repaints. A click on a gallery item is stored and exposed as CurrentItem.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro;
using SeltaTro.Data;

namespace SeltaTro.DataControls
{
    /// <summary>
    /// Shows the items of DataSource as a paged gallery, 3 columns by 2 rows, under a database
    /// navigator bar.
    /// </summary>
    public class GalleryView : UserControl
    {
        private SeltaTro.Controls.GalleryControl galleryControl1;
        private DatabaseNavigator databaseNavigator1;
        private IContainer components = null;
        private GalleryItem _CurrentItem;
        public GalleryView()
        {
            InitializeComponent();
        }
        public GalleryItem CurrentItem
        {
            get
            {
                return _CurrentItem;
            }
        }

        private object _DataSource;
        public object DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                // Assigning a source rebuilds the gallery immediately.
                _DataSource = value;
                this.RefreshData();
            }
        }
        private DataRepository _Repository;
        public DataRepository Repository
        {
            get { return _Repository; }
            set { _Repository = value; }
        }

        private void galleryControl1_ItemClicked(object sender, GalleryItem item)
        {
            // Null until the first item is clicked. Only a click updates it.
            _CurrentItem = item;
        }

        /// <summary>
        /// The navigator turns the gallery's pages, stopping at the first and the last.
        /// </summary>
        private void databaseNavigator1_ButtonClick(object sender, NavigatorButtonClickedArgs args)
        {
            // A page holds Rows times Columns items. With 3x2 and 13 items, last = (13 - 1) / 6 =
            // 2, so the pages run 0 to 2. With no items, (-1) / 6 truncates to 0 and Max keeps
            // last at 0.
            int perPage = galleryControl1.Rows * galleryControl1.Columns;
            int last = System.Math.Max(0, (galleryControl1.Items.Count - 1) / perPage);
            switch (args.ButtonType)
            {
                case DatabaseNavigator.NavigatorButton.First: galleryControl1.SelectedPage = 0; break;
                case DatabaseNavigator.NavigatorButton.Prior: galleryControl1.SelectedPage = System.Math.Max(0, galleryControl1.SelectedPage - 1); break;
                case DatabaseNavigator.NavigatorButton.Next: galleryControl1.SelectedPage = System.Math.Min(last, galleryControl1.SelectedPage + 1); break;
                case DatabaseNavigator.NavigatorButton.Last: galleryControl1.SelectedPage = last; break;
            }
            // Repaints after every button, including any that no case handles, so the page on
            // screen matches SelectedPage.
            galleryControl1.Invalidate();
        }

        /// <summary>
        /// Sources that are null or not enumerable leave the gallery unchanged. A string source is
        /// enumerable and is passed as its characters.
        /// </summary>
        public void RefreshData()
        {
            if (DataSource is System.Collections.IEnumerable)
            {
                // Cast<object> lets the non-generic IEnumerable be read item by item. ToList
                // copies the items as they are now, so later changes to the source do not reach
                // the gallery until RefreshData runs again.
                IEnumerable<object> source = ((System.Collections.IEnumerable)DataSource).Cast<object>();
                List<object> list = source.ToList();
                galleryControl1.AddItems(list, "Name");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The navigator is added last, so as the Top-docked control it is laid out first and the
        /// Fill-docked gallery takes the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.galleryControl1 = new SeltaTro.Controls.GalleryControl();
            this.databaseNavigator1 = new DatabaseNavigator();
            this.SuspendLayout();
            // 
            // galleryControl1
            // 
            this.galleryControl1.ArrowColor = System.Drawing.Color.Green;
            this.galleryControl1.ArrowColorDisabled = System.Drawing.Color.DarkGray;
            this.galleryControl1.ArrowColorPressed = System.Drawing.Color.Chartreuse;
            this.galleryControl1.BorderColor = System.Drawing.Color.Black;
            this.galleryControl1.BorderWidth = 2;
            this.galleryControl1.ButtonBorderColor = System.Drawing.Color.Transparent;
            this.galleryControl1.ButtonBorderWidth = 1;
            this.galleryControl1.ButtonColor = System.Drawing.Color.Transparent;
            this.galleryControl1.ButtonColorPressed = System.Drawing.Color.Empty;
            this.galleryControl1.Columns = 3;
            this.galleryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.galleryControl1.ForeColor = System.Drawing.Color.Black;
            this.galleryControl1.GradientEnd = System.Drawing.Color.MediumTurquoise;
            this.galleryControl1.GradientStart = System.Drawing.Color.Lavender;
            this.galleryControl1.HighlightColor = System.Drawing.Color.White;
            this.galleryControl1.Images = null;
            this.galleryControl1.Location = new System.Drawing.Point(0, 76);
            this.galleryControl1.MultiSelect = false;
            this.galleryControl1.Name = "galleryControl1";
            this.galleryControl1.Rows = 2;
            this.galleryControl1.SelectedPage = 0;
            this.galleryControl1.ShadowColor = System.Drawing.Color.DimGray;
            this.galleryControl1.ShadowDepth = 2;
            this.galleryControl1.Size = new System.Drawing.Size(617, 348);
            this.galleryControl1.Spacing = 4;
            this.galleryControl1.TabIndex = 3;
            this.galleryControl1.Text = "galleryControl1";
            this.galleryControl1.TextColor = System.Drawing.Color.Black;
            this.galleryControl1.TextColorPressed = System.Drawing.Color.Black;
            this.galleryControl1.TextStyle = TextStyle.Shadow;
            this.galleryControl1.UseTheme = false;
            this.galleryControl1.ItemClicked += new GalleryControl.ItemClickedHandler(this.galleryControl1_ItemClicked);
            // 
            // databaseNavigator1
            // 
            this.databaseNavigator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.databaseNavigator1.Location = new System.Drawing.Point(0, 0);
            this.databaseNavigator1.Name = "databaseNavigator1";
            this.databaseNavigator1.NavigatableControl = null;
            this.databaseNavigator1.ShowAdd = false;
            this.databaseNavigator1.ShowDelete = false;
            this.databaseNavigator1.ShowEdit = false;
            this.databaseNavigator1.Size = new System.Drawing.Size(617, 76);
            this.databaseNavigator1.TabIndex = 2;
            this.databaseNavigator1.ButtonClick += new DatabaseNavigator.NavigatorButtonClicked(this.databaseNavigator1_ButtonClick);
            // 
            // GalleryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.galleryControl1);
            this.Controls.Add(this.databaseNavigator1);
            this.Name = "GalleryView";
            this.Size = new System.Drawing.Size(617, 424);
            this.ResumeLayout(false);

        }
    }
}
