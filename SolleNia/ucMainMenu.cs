/*
 * Shows a list of gallery items as a grid of image buttons and passes each click outward through
 * ItemClicked, which carries only the clicked item.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SeltaTro.Controls;

namespace SolleNia
{
    public partial class ucMainMenu : UserControl
    {
        public delegate void MenuItemClickedHandler(GalleryItem item);
        public event MenuItemClickedHandler ItemClicked;

        public ucMainMenu()
	    {
		    InitializeComponent();
	    }

        private void galleryControl1_ItemClicked(object sender, GalleryItem item)
        {
            if (ItemClicked != null)
            {
                ItemClicked( item );
            }
        }

        public void PopulateGallery(List<GalleryItem> Items)
        {
            galleryControl1.Items.Clear();
            foreach (GalleryItem item in Items)
                galleryControl1.Items.Add( item );

            // Above three items the grid is three columns wide and the row count rounds up through
            // +0.9: 4 items give 1.33+0.9, truncated to 2 rows, and 7 give 3. Three or fewer items
            // fit in one row, and zero items set Columns to 0.
            if (Items.Count > 3)
            {
                galleryControl1.Rows = (int)(Items.Count / 3f + 0.9);
                galleryControl1.Columns = 3;
            }
            else
            {
                galleryControl1.Rows = 1;
                galleryControl1.Columns = Items.Count;
            }

            galleryControl1.Refresh();
        }
    }
}
