/*
 * Drops down a flat tree of named comparers under a label and keeps the chosen IComparer in
 * _comparer. Setting ComparerCollection rebuilds the tree, with one top-level node per entry whose
 * Tag holds the comparer, and marks the first entry as selected. A user's pick arrives through
 * OnItemSelected. Setting Comparer finds the matching node and copies its text and node onto the
 * dropdown label. Both Show and BuildTree place the tree flush with the right edge of the primary
 * screen's working area, just below the label.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// Summary description for SortDropdownTree.
	/// </summary>
	public class SortDropdownTree : BaseDropdownControlTree
	{
		protected int _sortComparerIndex;
		protected IComparer _comparer;
		protected Zallatix.Collections.NamedComparerCollection _comparerCollection;
		private bool _updatingTree;
		private ImageList _treeImageList;

		///<summary>
		/// Constructor
		///</summary>
		public SortDropdownTree( DropdownLabel dropdown ) : base( dropdown )
		{
			// The base control is used as a TreeView here and in every later method.
			TreeView tree = this.Control as System.Windows.Forms.TreeView;
			tree.Size = new Size( 120, 60 );
			tree.ShowLines = false;
			tree.ShowPlusMinus = false;
			tree.Indent = 10;
			
			this._treeImageList = new ImageList();
			// 8x8 images. Unselected nodes use image 0 and the selected node uses image 1.
			this._treeImageList.ImageSize = new Size( 8, 8 );
			this._treeImageList.Images.Add( new Bitmap( Assembly.GetExecutingAssembly().GetManifestResourceStream( "Zallatix.Windows.Forms.Images.SmallNoDot.gif" ) ) );
			this._treeImageList.Images.Add( new Bitmap( Assembly.GetExecutingAssembly().GetManifestResourceStream( "Zallatix.Windows.Forms.Images.SmallBlackDot.gif" ) ) );
			tree.ImageList = this._treeImageList;
			tree.ImageIndex = 0;
			tree.SelectedImageIndex = 1;
		}

		/// <summary>
		/// Returns the IComparer object that was selected.
		/// </summary>
		public System.Collections.IComparer SelectedItem
		{
			get{ return this._comparer; }
			set
			{
				base.SelectedItem = value;
				// value must equal the Tag of a node already in the tree, because FindNodeByTag
				// returns null when nothing matches.
				TreeNode node = this.FindNodeByTag( value );
				this._comparer = node.Tag as System.Collections.IComparer;
			}
		}

		/// <summary>
		/// Shows the control.
		/// </summary>
		public override void Show()
		{
			TreeView tree = this.Control as System.Windows.Forms.TreeView;
			// For Y, the label's location goes to screen coordinates through its parent and then
			// into the top-level control's coordinates. Adding the label height opens the tree
			// just beneath it.
			tree.Location = new Point( Screen.PrimaryScreen.WorkingArea.Width - this.Control.Width, this.Dropdown.TopLevelControl.PointToClient( this.Dropdown.Parent.PointToScreen( this.Dropdown.Location ) ).Y + this.Dropdown.Height );
			base.Show ();
		}

		/// <summary>
		/// OnItemSelected
		/// </summary>
		/// <param name="args"></param>
		protected override void OnItemSelected(DropdownControlSelectionArgs args)
		{
			// The selected object is the TreeNode itself. The comparer is read from its Tag before
			// the base class passes the selection on.
			this._comparer = ((TreeNode) args.SelectedItemObject).Tag as System.Collections.IComparer;
			base.OnItemSelected (args);
		}

		/// <summary>
		/// Gets or Sets the selected IComparer object.
		/// </summary>
		public System.Collections.IComparer Comparer
		{
			get{ return this._comparer;}
			set
			{
				this._comparer = value;
				TreeNode node = this.FindNodeByTag( value );
				this._dropdown.Text = node.Text;
				this._dropdown.Tag = node;
			}
		}

		/// <summary>
		/// Searches top-level nodes only and returns the first whose Tag equals the argument. Every
		/// node needs a Tag, which BuildTree always assigns.
		/// </summary>
		private TreeNode FindNodeByTag( object tagobject )
		{
			foreach( TreeNode node in this._control.Nodes )
			{
				if( node.Tag.Equals( tagobject ) )
					return node;
			}
			return null;
		}
		/// <summary>
		/// Gets or sets the collection of IComparer objects.
		/// </summary>
		public Zallatix.Collections.NamedComparerCollection ComparerCollection
		{
			get
			{
				return this._comparerCollection;
			}
			set
			{
				this._comparerCollection = value;
				// A null collection builds an empty tree with no selected node.
				this.BuildTree( this._comparerCollection != null ? this._comparerCollection[ 0 ] : null );
			}
		}

		private void BuildTree( System.Collections.IComparer comparer )
		{
			TreeView tree = this.Control as System.Windows.Forms.TreeView;
			string largeststring = "";
			TreeNode node = null;
			TreeNode selectednode = null;

			tree.BeginUpdate();
			this._updatingTree = true;

			tree.Nodes.Clear();

			if ( this._comparerCollection != null )
			{
				// By position, so that comparers under the same name each get their node.
				for( int index = 0; index < this._comparerCollection.Count; index++ )
				{
					// The loop goes by position rather than by name, so entries that share a key
					// still get separate nodes.
					string key = this._comparerCollection.Keys[ index ];
					node = new TreeNode( key );
					node.Tag = this._comparerCollection[ index ];
					tree.Nodes.Add( node );
					if( node.Tag.Equals( comparer ) )
						selectednode = node;
					if( largeststring.Length < key.Length )
						largeststring = key;
				}
			}

			tree.SelectedNode = selectednode;

			// The 1x1 bitmap exists only to supply a Graphics object for measuring text.
			SizeF size = SizeF.Empty;
			Bitmap bmp = new Bitmap( 1, 1 );
			Graphics g = Graphics.FromImage( bmp );
			
			size = g.MeasureString( largeststring, this.Dropdown.Font );
			// Width is the longest key plus the indent, and each node adds its text height plus 3.
			// For example, a key 50 wide and 13 high with 3 nodes gives 60 by 48.
			tree.Size = new Size( (int) size.Width + tree.Indent, (int) size.Height * tree.Nodes.Count + tree.Nodes.Count * 3 );
			tree.Location = new Point( Screen.PrimaryScreen.WorkingArea.Width - tree.Width, this.Dropdown.Location.Y + this.Dropdown.Size.Height );
			// The tree is never narrower than the dropdown label.
			if( tree.Size.Width < this.Dropdown.Width )
				tree.Width = this.Dropdown.Width;

			g.Dispose();
			bmp.Dispose();
			tree.EndUpdate();
			this._updatingTree = false;
		}
	}
}
