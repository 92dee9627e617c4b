using System;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// Arguments of a pick in a dropdown control: the item that the user picked.
	/// </summary>
	public class DropdownControlSelectionArgs : EventArgs
	{
		private object _selectedItemObject;

		/// <summary>
		/// constructor, sets the picked item.
		/// </summary>
		public DropdownControlSelectionArgs( object selectedItemObject )
		{
			this._selectedItemObject = selectedItemObject;
		}

		/// <summary>
		/// gets the picked item, a TreeNode for the dropdown trees.
		/// </summary>
		public object SelectedItemObject
		{
			get{ return this._selectedItemObject; }
		}
	}
}
