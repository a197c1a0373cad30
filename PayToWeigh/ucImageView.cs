/*
 * Shows images in one of two ways: a single bitmap with a caption, or a set of files from a folder
 * that the user steps through with the two buttons in the top panel. ShowImages fills FileNames
 * and shows the first file. The button handlers move Index by one and reload through
 * ShowImage(int), which loads each file's bitmap and disposes it before loading the next.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;
using RemObjects.SDK;
using System.IO;
using SeltaTro.Controls;
using CbScale;
using PayToWeigh;
using ScaleDefinition;

namespace PayToWeigh {
    public partial class ucImageView : UserControl {
        public ucImageView() {
            InitializeComponent();
        }
        private List<string> _FileNames = new List<string>();
        public List<string> FileNames { get { return _FileNames; } }
        /// <summary>
        /// Position of the shown file in FileNames; it only changes when the requested index is in
        /// range.
        /// </summary>
        private int Index = 0;
        /// <summary>
        /// Bitmap that ShowImage(int) loaded from a file, disposed before the next load; bitmaps
        /// passed to ShowImage(Bitmap, string) are not kept here.
        /// </summary>
        private Bitmap CurrentImage = null;
        private string CurrentLocation;
        public string Caption {
            get { return label3D1.Text; }
            set {
                label3D1.Text = value;
                // A null or empty caption hides the bottom label.
                label3D1.Visible = ! string.IsNullOrEmpty( value );
            }
        }
        private void imageButton2_Click( object sender, EventArgs e ) {
            // With three files and Index 2, nothing happens, so the last image stays on screen.
            if ( Index < FileNames.Count - 1 ) ShowImage( Index + 1 );
        }
        private void languageButton_Click( object sender, EventArgs e ) {
            if ( Index > 0 ) ShowImage( Index - 1 );
        }
        public void ShowImage( Bitmap Image, string Caption ) {
            this.Caption = Caption;
            this.pictureBox1.Image = Image;
            // Hides the navigation buttons because a single image has nothing to step through.
            panel1.Visible = false;
        }
        public void ShowImages( string Location ) {
            // The list is rebuilt only when the folder differs from the last one, so a repeat call
            // with the same folder keeps the old list even if files were added.
            if ( Location != CurrentLocation ) {
                FileNames.Clear();
                CurrentLocation = Location;
                string[] files = Directory.GetFiles( Location );
                foreach ( string f in files ) {
                    FileNames.Add( f );
                }
            }

            panel1.Visible = true;
            ShowImage( 0 );
        }
        void ShowImage( int ImageIndex ) {
            // An out-of-range index, which includes every index on an empty list, blanks the
            // picture but leaves Index unchanged.
            if ( ImageIndex < 0 || ImageIndex >= FileNames.Count || FileNames.Count < 1 ) {
                this.pictureBox1.Image = null;
                return;
            }

            Index = ImageIndex;

            if ( CurrentImage != null ) {
                CurrentImage.Dispose();
                CurrentImage = null;
            }

            // A missing file, or one that GDI+ can't read as an image (ArgumentException), leaves
            // the picture empty instead of throwing.
            if ( File.Exists( FileNames[ Index ] ) ) {
                try {
                    CurrentImage = new Bitmap( FileNames[ Index ] );
                } catch ( ArgumentException ) {
                    CurrentImage = null;
                }
            }

            pictureBox1.Image = CurrentImage;
        }
    }
}
