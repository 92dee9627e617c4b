using System;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// Arguments of DropdownLabel.ContentChanged: the content the dropdown now shows.
	/// </summary>
	public class DropdownContentChangeArgs : EventArgs
	{
		private object _contentData;

		/// <summary>
		/// constructor, sets the content data.
		/// </summary>
		public DropdownContentChangeArgs( object contentData )
		{
			this._contentData = contentData;
		}

		/// <summary>
		/// gets the content of the dropdown, the node that its control put in the dropdown's Tag.
		/// </summary>
		public object ContentData
		{
			get{ return this._contentData; }
		}
	}
}
