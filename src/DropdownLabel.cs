using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// Handles a change of the content a dropdown shows.
	/// </summary>
	public delegate void DropdownContentChangeHandler( object sender, DropdownContentChangeArgs args );

	/// <summary>
	/// A label that draws its text with a drop-down mark; a click shows its dropdown control.
	/// </summary>
	public class DropdownLabel : Control
	{
		#region Fields and Constants
		/// <summary>
		/// Width of the drop-down mark; its height is half of it.
		/// </summary>
		protected const int MarkWidth = 8;

		private ContentAlignment _textAlignment;
		private BaseDropdownControlTree _dropdownControl;
		#endregion

		#region Properties
		/// <summary>
		/// gets or sets where the text is placed.
		/// </summary>
		public ContentAlignment TextAlignment
		{
			get{ return this._textAlignment; }
			set
			{
				this._textAlignment = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// gets or sets the control that a click shows.
		/// </summary>
		public BaseDropdownControlTree DropdownControl
		{
			get{ return this._dropdownControl; }
			set{ this._dropdownControl = value; }
		}
		#endregion

		#region Events
		/// <summary>
		/// Fires when the content of the dropdown changes.
		/// </summary>
		public event DropdownContentChangeHandler ContentChanged;
		#endregion

		#region Construction
		/// <summary>
		/// constructor
		/// </summary>
		public DropdownLabel()
		{
			this._textAlignment = ContentAlignment.TopLeft;
			this.SetStyle( ControlStyles.ResizeRedraw, true );
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Raises ContentChanged with the Tag, where the dropdown control puts the current node.
		/// </summary>
		public void FireContentChanged()
		{
			if( this.ContentChanged != null )
				this.ContentChanged( this, new DropdownContentChangeArgs( this.Tag ) );
		}
		#endregion

		#region Event Handlers
		protected override void OnClick( EventArgs e )
		{
			base.OnClick( e );
			if( this._dropdownControl != null )
				this._dropdownControl.Show();
		}

		protected override void OnTextChanged( EventArgs e )
		{
			base.OnTextChanged( e );
			this.Invalidate();
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			this.PaintContent( e.Graphics );
			base.OnPaint( e );
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Draws the content of the label; the mark sits at its right edge.
		/// </summary>
		protected virtual void PaintContent( Graphics g )
		{
			this.PaintText( g, this.ClientRectangle, true );
		}

		/// <summary>
		/// Draws the text placed by TextAlignment in the area less the mark, and the mark at the
		/// area's right edge when anchored, else just after the text.
		/// </summary>
		protected void PaintText( Graphics g, Rectangle area, bool markAnchored )
		{
			area.Width -= MarkWidth + 2;
			SizeF size = g.MeasureString( this.Text, this.Font );
			float x = area.X;
			float y = area.Y;
			if( ( this._textAlignment & ( ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter ) ) != 0 )
				x += ( area.Width - size.Width ) / 2;
			else if( ( this._textAlignment & ( ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight ) ) != 0 )
				x += area.Width - size.Width;
			if( ( this._textAlignment & ( ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight ) ) != 0 )
				y += ( area.Height - size.Height ) / 2;
			else if( ( this._textAlignment & ( ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight ) ) != 0 )
				y += area.Height - size.Height;

			float markX = markAnchored ? area.Right + 2 : Math.Min( x + size.Width, area.Right ) + 2;
			float markY = y + ( size.Height - MarkWidth / 2 ) / 2;
			using( Brush brush = new SolidBrush( this.ForeColor ) )
			{
				g.DrawString( this.Text, this.Font, brush, x, y );
				g.FillPolygon( brush, new PointF[] { new PointF( markX, markY ), new PointF( markX + MarkWidth, markY ), new PointF( markX + MarkWidth / 2, markY + MarkWidth / 2 ) } );
			}
		}
		#endregion
	}
}
