using System.Drawing;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// A dropdown label that draws an image before its text.
	/// </summary>
	public class DecoratedDropdown : DropdownLabel
	{
		#region Fields and Constants
		private Image _decoratingImage;
		private bool _dropdownButtonAnchored;
		private int _imageListIndex;
		#endregion

		#region Properties
		/// <summary>
		/// gets or sets the image drawn before the text.
		/// </summary>
		public Image DecoratingImage
		{
			get{ return this._decoratingImage; }
			set
			{
				this._decoratingImage = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// gets or sets whether the drop-down mark sits at the right edge rather than just after
		/// the text.
		/// </summary>
		public bool DropdownButtonAnchored
		{
			get{ return this._dropdownButtonAnchored; }
			set
			{
				this._dropdownButtonAnchored = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// gets or sets the index of the decorating image in its image list.
		/// </summary>
		public int ImageListIndex
		{
			get{ return this._imageListIndex; }
			set{ this._imageListIndex = value; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Draws the image at the left, then the text and the mark beside it.
		/// </summary>
		protected override void PaintContent( Graphics g )
		{
			Rectangle area = this.ClientRectangle;
			if( this._decoratingImage != null )
			{
				g.DrawImage( this._decoratingImage, new Rectangle( area.X, area.Y + ( area.Height - this._decoratingImage.Height ) / 2, this._decoratingImage.Width, this._decoratingImage.Height ) );
				area.X += this._decoratingImage.Width + 2;
				area.Width -= this._decoratingImage.Width + 2;
			}
			this.PaintText( g, area, this._dropdownButtonAnchored );
		}
		#endregion
	}
}
