/*
 * Shows the path from the file system root down to one directory as a chain of tree nodes inside a
 * dropdown, one node per level, with the deepest node selected. Setting Directory, or calling
 * Show, rebuilds the chain through BuildDirectoryList and BuildTree. BuildTree resizes the tree to
 * fit the widest name and the depth, and sets the dropdown text to the deepest name. Picking a
 * node through SelectedItem or OnItemSelected stores that node's directory. SelectImage then sets
 * the dropdown's decorating image from that directory's attributes.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Zallatix.Windows.Forms
{
	public class DirectoryDropdownTree : BaseDropdownControlTree
	{
		#region Fields and Constants
		/// <summary>
		/// The deepest directory of the chain. It stays null until Directory or a selection sets
		/// it, and SelectImage reads its attributes.
		/// </summary>
		private DirectoryInfo _directory;
		private FileSystemImageList _fsImageList;
		private bool _updatingTree;
		
		private ImageList _treeImageList;
		#endregion
		#region Constructors

		public DirectoryDropdownTree(DropdownLabel dropdown) : base (dropdown)
		{
			TreeView tree = _control as TreeView;
			// Initial size only; BuildTree resizes the tree to fit the names.
			tree.Size = new Size(120,60);
			tree.ShowLines = false;
			tree.ShowPlusMinus = false;
			tree.Indent = 10;

			_fsImageList = new FileSystemImageList();

			_treeImageList = new ImageList();
			_treeImageList.ImageSize = new Size(8,8);
			_treeImageList.Images.Add(new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Zallatix.Windows.Forms.Images.SmallNoDot.gif")));
			_treeImageList.Images.Add(new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Zallatix.Windows.Forms.Images.SmallBlackDot.gif")));
			tree.ImageList = _treeImageList;

			// Index 0 of the two 8x8 images marks unselected nodes, and index 1 marks the selected
			// node.
			tree.ImageIndex = 0;
			tree.SelectedImageIndex = 1;


		}
		#endregion
		#region Properties

		private FileSystemImageList ImageList
		{
			get
			{
				return _fsImageList;
			}
		}
		
		public DirectoryInfo Directory
		{
			get
			{
				return _directory;
			}
			set
			{
				// BuildTree must run before FindNodeByTag, which looks for the node tagged with
				// this same object. A null value throws inside BuildDirectoryList.
				_directory = value;
				BuildTree(value);
				_dropdown.Tag = FindNodeByTag(null,value);
				SelectImage();
			}
		}

		/// <summary>
		/// A depth-first search that tests only leaf nodes, using Equals, which for DirectoryInfo
		/// compares references. Inner nodes are searched through but never matched. BuildTree makes
		/// a single chain, so the deepest directory is the only one that can be found; otherwise
		/// the result is null.
		/// </summary>
		private TreeNode FindNodeByTag(TreeNode parentNode, object tagobject)
		{
			TreeNode node;
			TreeNode result;
			if(parentNode == null)
			{
				foreach(TreeNode t in _control.Nodes)
				{
					result = this.FindNodeByTag(t, tagobject);
					if(result != null)
						return result;
				}
			}	
			else if(parentNode.Nodes.Count == 0)
			{
				if(parentNode.Tag.Equals(tagobject))
				{
					return parentNode;
				}
			}
			else
			{
				foreach(TreeNode t in parentNode.Nodes)
				{
					node = FindNodeByTag(t, tagobject);
					if(node != null)
						return node;
				}
			}
			return null;
		}
		#region DropdownControl Overrides
		public override object SelectedItem
		{
			get
			{
				return base.SelectedItem;
			}
			set
			{
				// value must be a TreeNode. Its Tag becomes the current directory, and the tree is
				// not rebuilt here.
				base.SelectedItem = value;
				TreeNode node = value as TreeNode;
				this._directory = node.Tag as DirectoryInfo;
				SelectImage();
			}
		}
		#endregion

		#endregion

		#region Event Handlers
		#endregion

		#region Public Methods
		#endregion

		#region Private Methods
		private void SelectImage()
		{
			// Picks the Card image when the Temporary attribute bit is set, and the Device image
			// otherwise. Dropdown must be a DecoratedDropdown.
			if((this._directory.Attributes & FileAttributes.Temporary) != 0)
			{
				(Dropdown as DecoratedDropdown).DecoratingImage = ImageList.GetImage(FileSystemElement.Card);
			}
			else
			{
				(Dropdown as DecoratedDropdown).DecoratingImage = ImageList.GetImage(FileSystemElement.Device);
			}
		}
		
		#region Dropdown Control overrides
		public override void Show()
		{
			TreeView tree = _control as TreeView;
			// x is 0, and y is the dropdown's bottom edge in the top-level control's client
			// coordinates. The dropdown location is mapped to the screen through its parent, then
			// back to the top-level control.
			tree.Location = new Point(0,_dropdown.TopLevelControl.PointToClient(this._dropdown.Parent.PointToScreen(_dropdown.Location)).Y + _dropdown.Height + 0);
			// Rebuilt on each show, so the chain matches _directory after a selection.
			BuildTree(_directory);
			base.Show();
		}

		protected override void OnItemSelected(DropdownControlSelectionArgs args)
		{
			// Stores the chosen node's directory before the base handles the selection.
			_directory = ((TreeNode)args.SelectedItemObject).Tag as DirectoryInfo;
			base.OnItemSelected (args);
		}
		#endregion
		/// <summary>
		/// Builds an Array of DirectoryInfo objects that represent the nodes in the TreeView.
		/// </summary>
		/// <param name="directory">Where do lay the root of the tree.</param>
		/// <returns>An Array of directories that represents the node path in the tree.</returns>
		private DirectoryInfo[] BuildDirectoryList(DirectoryInfo directory)
		{
			DirectoryInfo current = null;
			ArrayList _directories = new ArrayList();
			
			// Walks the parents up to the root, inserting each one at the front, so the array runs
			// root first and ends with directory itself. For a directory two levels below the
			// root, it holds the root, the middle directory and then directory.
			current = directory.Parent;
			while(current != null)
			{
				_directories.Insert(0,current);
				current = current.Parent;
			}
			_directories.Add(directory);
		
			return (DirectoryInfo[])_directories.ToArray(Type.GetType("System.IO.DirectoryInfo"));
		}

		/// <summary>
		/// Builds The TreeView given a root folder.
		/// </summary>
		/// <param name="directory">The root in the file browsing.</param>
		private void BuildTree(DirectoryInfo directory)
		{
			TreeView tree = this._control as TreeView;
            DirectoryInfo[] _nodes = null;
			string widestname = "";

			tree.BeginUpdate();
			this._updatingTree = true;
			tree.Nodes.Clear();
			TreeNode parentNode = null;
			TreeNode childNode = null;
			_nodes = BuildDirectoryList(directory);
			foreach(DirectoryInfo dir in _nodes)
			{
				string name = dir.Name;
				if(name.CompareTo("\\") == 0)
					name = "My Device";

				childNode = new TreeNode(name);
				childNode.Tag = dir;
				if(parentNode == null)
					tree.Nodes.Add(childNode);
				else
				{
					parentNode.Nodes.Add(childNode);
					// Each parent is expanded so that the whole chain shows, since plus/minus
					// buttons are turned off.
					parentNode.Expand();
				}
				childNode.SelectedImageIndex = 1;
				parentNode = childNode;
			
				if(widestname.Length < name.Length)
					widestname = name;
			}
			// The last node made is the deepest directory. It becomes the selection, and its text
			// becomes the dropdown text.
			tree.SelectedNode = childNode;

			SizeF size = SizeF.Empty;
			// The 1x1 bitmap only supplies a Graphics for measuring text in the dropdown's font.
			// Both are disposed afterwards.
			Bitmap map = new Bitmap(1,1);
			Graphics g = Graphics.FromImage(map);
			size = g.MeasureString(widestname,_dropdown.Font);
			// Width is the text width plus 10 plus one indent per level, and height is the text
			// height plus 3 for each node. Example: a widest name 80 wide and 14 high, three nodes
			// and an indent of 10 give 120 by 51.
			tree.Size = new Size((int)size.Width+ 10 + tree.Indent * _nodes.Length,(int)size.Height * _nodes.Length + _nodes.Length * 3);
			g.Dispose();
			map.Dispose();
			this._updatingTree = false;
			tree.EndUpdate();	
			_dropdown.Text = childNode.Text;

		}
		#endregion
		#region Public Methods

		#endregion

	}
}
