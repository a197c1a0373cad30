/*
 * Touch gallery that lists choices from a DataTable and reports the chosen value to the main form,
 * under a header whose icon resets the station. AddItems fills the gallery. A click on an item
 * calls CompleteStep with that item's value, and a click on the header icon calls ResetStation.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;
using RemObjects.SDK;
using SeltaTro.Controls;
using CbScale;
using PayToWeigh;

namespace SolleNia {
        public partial class ucGallery : UserControl {
               public ucGallery() {
                       InitializeComponent();
                       // The header icon is set here from resources after InitializeComponent,
                       // since the designer leaves it null.
                       this.headerControl1.Icon = Properties.Resources.cancel_48;
               }

               public string Caption {
                       get { return this.headerControl1.Text; }
                       set { this.headerControl1.Text = value; }
               }

               public void ClearItems() {
                       this.galleryControl1.Items.Clear();
               }

               public void AddItems( string DisplayMember, string ValueMember, DataTable Data ) {
                       // Replaces the items rather than appending. Each row becomes an item that
                       // shows the DisplayMember column and carries the ValueMember column as
                       // text.
                       this.galleryControl1.Items.Clear();
                       foreach ( DataRow row in Data.Rows ) {
                               string text = ( row[ DisplayMember ] ).ToString();
                               string value = ( row[ ValueMember ] ).ToString();
                               this.galleryControl1.AddItem( text, null, value );
                       }
                       // Returns to the first page so that a new list doesn't open on a page left
                       // from the previous one.
                       this.galleryControl1.SelectedPage = 0;
                       this.galleryControl1.Refresh();
               }

               private void galleryControl1_ItemClicked( object sender, SeltaTro.Controls.GalleryItem item ) {
                       // An item with no value still completes the step, passing an empty string.
                       if ( item.Value == null ) {
                               Controller.MainForm.CompleteStep( string.Empty );
                               return;
                       }
                       Controller.MainForm.CompleteStep( item.Value.ToString() );
               }

               private void headerControl1_OnIconClicked() {
                       Controller.MainForm.ResetStation();
               }
        }
}
