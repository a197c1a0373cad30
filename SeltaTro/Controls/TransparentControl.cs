using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;

namespace SeltaTro.Controls
{
	/// <summary>
	/// Summary description for TransparentControl.
	/// </summary>
	public class TransparentControl : ThemedControl
	{
		private System.ComponentModel.Container components = null;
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
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		Color _BackColor = Color.Transparent;		

		public TransparentControl()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Fakes transparency by drawing the slice of the parent's background that lies under this
		/// control.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				if(this.IsDesignMode() )
				{
					if( BackColor == Color.Transparent )
						e.Graphics.Clear( Parent.BackColor );
					else
						e.Graphics.Clear( BackColor );
					return;
				}


				// An opaque colour, or no parent to copy from, gets a plain fill.
				if( Parent == null || BackColor != Color.Transparent)
				{   // don't paint if we don't have a parent or back color
					e.Graphics.Clear( BackColor );
					return;;
				}
				using( Bitmap Back = GetBackground() )
				{
					// The source rectangle is this control's bounds in parent coordinates, so only
					// the part underneath is copied.
					e.Graphics.DrawImage(  Back , new Rectangle( 0, 0, ClientRectangle.Width, ClientRectangle.Height ), new Rectangle( Left, Top, Width, Height ), GraphicsUnit.Pixel );
				}

			}
			catch
			{
				// Any failure while rendering the parent falls back to default background
				// painting.
				base.OnPaintBackground( e );
			}
		}
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			base.OnPaint( pe);
		}
		/// <summary>
		/// Returns null without a parent, and the caller owns and disposes the bitmap. A form
		/// parent gives only a flat fill of its BackColor. Other parents repaint their own
		/// background, without their child controls.
		/// </summary>
		protected virtual Bitmap GetBackground()
		{
			if( Parent == null )
				return null;

			// we have to do this differently for forms and other controls
			Type parentType = Parent.GetType();

			// create a bitmap to represent the parent
			Bitmap ParentImage = new Bitmap( Parent.Width, Parent.Height );

			// if the parent is a form, we have to paint a special way
			if( typeof( Form).IsAssignableFrom( parentType) )
			{
				using( Graphics G = Graphics.FromImage( ParentImage ) )
				{
					G.Clear( Parent.BackColor );
				}
			}
			else
			{
				// use reflection to get the parent's overridden paint method
				// protected void OnPaintBackground(PaintEventArgs e)
				System.Reflection.MethodInfo mi = parentType.GetMethod( "OnPaintBackground",System.Reflection.BindingFlags.Instance |System.Reflection.BindingFlags.NonPublic); 
				if( mi != null)
				{
					using( Graphics G = Graphics.FromImage( ParentImage ) )
					{
						PaintEventArgs pe = new PaintEventArgs( G, new Rectangle( 1, 1, Parent.Width, Parent.Height ) );
						// call the protected mehtod sending the paint event parameter
						mi.Invoke(Parent, new object[] {pe} );
					}
				}
			}
			return ParentImage;
		}
		protected virtual void DrawBackground( Graphics g )
		{
			using( Bitmap Back = GetBackground() )
			{
				if( Back != null)
					g.DrawImage(  Back , ClientRectangle, new Rectangle( Left, Top, Width, Height ), GraphicsUnit.Pixel );
			}
		}
		/// <summary>
		/// Hides Control.BackColor, so code holding this as a Control reads and sets the base
		/// property instead. Defaults to Transparent and repaints on every set.
		/// </summary>
		public new Color BackColor{ get{ return _BackColor; } set{ _BackColor = value; Refresh(); } }
	}
}
