using System;
using System.Windows.Forms;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// The tree that a DropdownLabel shows on its form; a node that the user picks becomes the
	/// dropdown's content.
	/// </summary>
	public class BaseDropdownControlTree
	{
		#region Fields and Constants
		protected TreeView _control;
		protected DropdownLabel _dropdown;
		private object _selectedItem;
		#endregion

		#region Construction
		/// <summary>
		/// constructor, creates the hidden tree for the dropdown.
		/// </summary>
		public BaseDropdownControlTree( DropdownLabel dropdown )
		{
			this._dropdown = dropdown;
			this._control = new TreeView();
			this._control.Visible = false;
			// The subclasses size the tree to its nodes measured in the dropdown's font.
			this._control.Font = dropdown.Font;
			this._control.BorderStyle = BorderStyle.FixedSingle;
			this._control.Scrollable = false;
			this._control.NodeMouseClick += new TreeNodeMouseClickEventHandler( this.Tree_NodeMouseClick );
			this._control.Leave += new EventHandler( this.Tree_Leave );
		}
		#endregion

		#region Properties
		/// <summary>
		/// gets the tree.
		/// </summary>
		public Control Control
		{
			get{ return this._control; }
		}

		/// <summary>
		/// gets the dropdown that shows this tree.
		/// </summary>
		public DropdownLabel Dropdown
		{
			get{ return this._dropdown; }
		}

		/// <summary>
		/// gets or sets the item last picked.
		/// </summary>
		public virtual object SelectedItem
		{
			get{ return this._selectedItem; }
			set{ this._selectedItem = value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Puts the tree on the dropdown's form, in front, and gives it the focus.
		/// </summary>
		public virtual void Show()
		{
			Control form = this._dropdown.TopLevelControl;
			if( this._control.Parent != form )
				form.Controls.Add( this._control );
			this._control.BringToFront();
			this._control.Visible = true;
			this._control.Focus();
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Hides the tree and hands the picked node to the dropdown as its content.
		/// </summary>
		protected virtual void OnItemSelected( DropdownControlSelectionArgs args )
		{
			TreeNode node = (TreeNode) args.SelectedItemObject;
			this._control.Visible = false;
			this.SelectedItem = node;
			this._dropdown.Text = node.Text;
			this._dropdown.Tag = node;
			this._dropdown.FireContentChanged();
		}

		private void Tree_NodeMouseClick( object sender, TreeNodeMouseClickEventArgs e )
		{
			this.OnItemSelected( new DropdownControlSelectionArgs( e.Node ) );
		}

		private void Tree_Leave( object sender, EventArgs e )
		{
			this._control.Visible = false;
		}
		#endregion
	}
}
