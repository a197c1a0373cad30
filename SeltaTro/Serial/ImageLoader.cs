/*
 * Imports a picture chosen by the user. LoadImage copies the picture as a JPEG into a fixed
 * folder, converts it to black-and-white dots, and writes them as escape-sequence raster bands to
 * a same-named .eps file. GetBitmapData thresholds each pixel into a row-major bit array, and
 * RenderLogo packs that array into bands 24 rows tall. Both loops update progressBar1 and call
 * Application.DoEvents so the panel keeps repainting during the long work.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SeltaTro.Controls;

namespace SeltaTro.Serial
{
	/// <summary>
	/// Summary description for ImageLoader.
	/// </summary>
	public class ImageLoader : AdminPanel
	{
		private SeltaTro.Controls.GradientPanel gradientPanel1;
		private SeltaTro.Controls.ImageButton imageButton1;
		private SeltaTro.Controls.ProgressBar progressBar1;
		private OpenFileDialog openFileDialog1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ImageLoader()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void imageButton1_Click(object sender, EventArgs e)
		{
			openFileDialog1.InitialDirectory = @"\Hard disk";
			// Clearing FileName stops the designer's default text or a previous choice from
			// showing in the dialog.
			openFileDialog1.FileName = string.Empty;
			if( openFileDialog1.ShowDialog() == DialogResult.OK )
			{
				LoadImage( openFileDialog1.FileName );
			}
		}

		private void LoadImage( string FileName )
		{
			// Both output files go in this folder under the source file's name without its
			// extension, so importing the same name again replaces the earlier files.
			string Location = @"\NAND_Flash\Extern\Images";
			if( !Directory.Exists( Location ) )
				Directory.CreateDirectory(Location);
			// A missing file returns silently. After this point any failure is shown in a message
			// box, and finally resets the progress bar and frees the bitmap.
			if( File.Exists( FileName ) )
			{
				Bitmap NewImage = null;
				try
				{
					NewImage = new Bitmap( FileName );


					//First Copy to a jpg image
					string CopyName = string.Format(@"{0}\{1}.jpg",Location, Path.GetFileNameWithoutExtension( FileName ) );
					if( File.Exists( CopyName ) ) File.Delete( CopyName );
					
					// Saved through a FileStream, which takes the device's path on every host.
					using( FileStream copy = new FileStream( CopyName, FileMode.Create ) )
						NewImage.Save( copy, System.Drawing.Imaging.ImageFormat.Jpeg );


					progressBar1.Value = 0;
					Application.DoEvents();


					//Now Create the SPP image
					string SPPName = string.Format(@"{0}\{1}.eps",Location, Path.GetFileNameWithoutExtension( FileName ) );
					if( File.Exists( SPPName ) ) File.Delete( SPPName );
					using( FileStream fs =  new FileStream( SPPName, FileMode.Create ) )
					{
						using( BinaryWriter bw = new BinaryWriter(fs) )
						{
							RenderLogo( NewImage, bw );
							bw.Flush();
						}
					}
				}
				catch( Exception Ex )
				{
					MessageBox.Show( Ex.Message );
				}
				finally
				{
					progressBar1.Value = 0;
					if( NewImage != null ) NewImage.Dispose();
				}
			}
		}	
	
	
			private void RenderLogo(Bitmap bitmap, BinaryWriter bw)
		{
			// command constants
			const char Escape = (char)27;
			const char AsterixCharacter = '*';
			BitmapData bitmapData = GetBitmapData(bitmap);
			BitArray dots = bitmapData.Dots;
			// Only the low two bytes of the width are sent, low byte first on little-endian hosts;
			// a width of 300 gives 44, then 1.
			byte[] width = BitConverter.GetBytes(bitmapData.Width);
      
			// With BinaryWriter's default UTF-8 encoding, each of these chars below 128 becomes a
			// single byte. Setting the line spacing to 24 dots makes each band meet the next, and
			// the end of the method restores 30.
			bw.Write(Escape);
			bw.Write((char)51);
			bw.Write((byte)24);
      
			int offset = 0;
			progressBar1.Value = 0;
			progressBar1.Text = "Rendering image...";
			// Each pass writes one band: a header, then 3 bytes for each column, then a line feed.
			while (offset < bitmapData.Height)
			{
				bw.Write(Escape);
				bw.Write(AsterixCharacter);
				bw.Write((byte)33);
				bw.Write(width[0]);
				bw.Write(width[1]);
        
				for (int x = 0; x < bitmapData.Width; ++x)
				{
					for (int k = 0; k < 3; ++k)
					{
						int slice = 0;
						for (int b = 0; b < 8; ++b)
						{
							// Byte k of a column covers rows 8k to 8k+7 of the band, with the top
							// row in bit 7. For example, offset 24, k 1 and b 3 give y = (3+1)*8+3
							// = 35.
							int y = (((offset / 8) + k) * 8) + b;
							int i = (y * bitmapData.Width) + x;
							bool v = false;
							// Rows below the image index past the array and stay blank, which pads
							// out the last band.
							if (i < dots.Length)
							{
								v = dots[i];
							}
							slice |= (byte)(((v) ?1 :0) << (7 - b));
						}
						bw.Write((byte)slice);
					}
				}
				offset += 24;
        
				bw.Write((char)10);

				// Progress is measured by the rows already covered by bands against the image
				// height.
				double p = (double)offset/(double)bitmapData.Height * 100d;
				progressBar1.Value = (int)p;
				Application.DoEvents();
			}
			// Restore the line spacing to the default of 30 dots. 
			bw.Write(Escape);
			bw.Write((char)51);
			bw.Write((byte)30);

		}
    
    
		private BitmapData GetBitmapData(Bitmap bitmap)
		{
			const int Threshold  = 127;
			int index = 0;
			int dimensions = bitmap.Width * bitmap.Height;
			BitArray dots = new BitArray(dimensions);
			  
			progressBar1.Value = 0;
			progressBar1.Text = "Loading image...";
			for (int y = 0; y < bitmap.Height; ++y)
			{
				for (int x = 0; x < bitmap.Width; ++x)
				{
					Color color = bitmap.GetPixel(x, y);
					// Weighted luminance: pure red gives 76, which is under the threshold and
					// becomes a dot, while white stays blank.
					int luminance = (int)((color.R*0.3) + (color.G*0.59) + (color.B*0.11));
					dots[index] = (luminance < Threshold);
					++index;
					// Progress and DoEvents run once per pixel, so the bar moves smoothly even on
					// large images.
					double p = (double)index/(double)dimensions * 100d;
					progressBar1.Value = (int)p;
					Application.DoEvents();
				}
			}
			BitmapData bitmapData = new BitmapData();
			bitmapData.Dots = dots;
			bitmapData.Height = bitmap.Height;
			bitmapData.Width = bitmap.Width;

			return bitmapData;
		}


		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageLoader));
			this.gradientPanel1 = new SeltaTro.Controls.GradientPanel();
			this.imageButton1 = new SeltaTro.Controls.ImageButton();
			this.progressBar1 = new SeltaTro.Controls.ProgressBar();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.BorderColor = System.Drawing.Color.Empty;
			this.gradientPanel1.BorderWidth = 0;
			this.gradientPanel1.Controls.Add(this.imageButton1);
			this.gradientPanel1.Controls.Add(this.progressBar1);
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel1.GradientEnd = System.Drawing.Color.DarkBlue;
			this.gradientPanel1.GradientStart = System.Drawing.Color.RoyalBlue;
			this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.ShadowColor = System.Drawing.Color.Empty;
			this.gradientPanel1.ShadowDepth = 0;
			this.gradientPanel1.Size = new System.Drawing.Size(619, 471);
			// 
			// imageButton1
			// 
			this.imageButton1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.imageButton1.BackColor = System.Drawing.Color.Transparent;
			this.imageButton1.BorderColor = System.Drawing.Color.Black;
			this.imageButton1.DialogResult = System.Windows.Forms.DialogResult.None;
			this.imageButton1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
			this.imageButton1.ForeColor = System.Drawing.Color.White;
			this.imageButton1.GradientEnd = System.Drawing.Color.DodgerBlue;
			this.imageButton1.GradientStart = System.Drawing.Color.RoyalBlue;
			this.imageButton1.Image = ((System.Drawing.Image)(resources.GetObject("imageButton1.Image")));
			this.imageButton1.ImageName = null;
			this.imageButton1.Location = new System.Drawing.Point(3, 3);
			this.imageButton1.Name = "imageButton1";
			this.imageButton1.Radius = 16;
			this.imageButton1.ShadowColor = System.Drawing.Color.DimGray;
			this.imageButton1.ShadowDepth = 4;
			this.imageButton1.Size = new System.Drawing.Size(613, 378);
			this.imageButton1.TabIndex = 1;
			this.imageButton1.Text = "Choose Image";
			this.imageButton1.TextPosition = SeltaTro.TextAlignment.BottomCenter;
			this.imageButton1.TextStyle = SeltaTro.TextStyle.Shadow;
			this.imageButton1.UseTheme = true;
			this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.progressBar1.BackColor = System.Drawing.Color.White;
			this.progressBar1.BorderColor = System.Drawing.Color.Black;
			this.progressBar1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
			this.progressBar1.ForeColor = System.Drawing.Color.Black;
			this.progressBar1.Location = new System.Drawing.Point(3, 387);
			this.progressBar1.MaxValue = 100;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.OverColor = System.Drawing.Color.Red;
			this.progressBar1.ProgressColor = System.Drawing.Color.CornflowerBlue;
			this.progressBar1.ShadowColor = System.Drawing.Color.Empty;
			this.progressBar1.ShadowDepth = 0;
			this.progressBar1.Size = new System.Drawing.Size(613, 81);
			this.progressBar1.TabIndex = 0;
			this.progressBar1.Text = "Importing Image...";
			this.progressBar1.TextStyle = SeltaTro.TextStyle.Flat;
			this.progressBar1.Value = 0;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "Image Files|*.jpg;*.bmp";
			// 
			// ImageLoader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "Image Loader";
			this.Controls.Add(this.gradientPanel1);
			this.GroupName = "Printer";
			this.Hidden = true;
			this.Icon = ((System.Drawing.Image)(resources.GetObject("$this.Icon")));
			this.Name = "ImageLoader";
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
