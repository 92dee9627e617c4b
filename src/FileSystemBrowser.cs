using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using Zallatix.Collections;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// This class represents a dialog for browsing file systems. It's built to be extensible and simple.
	/// </summary>
	/// <remarks>Use the SingleClickSelection property to control whether a double click of selection
	/// is necessary to navigate the file system.
	/// </remarks>
	public class FileSystemBrowser : UncommonDialog
	{
		#region Fields and Constants
		/// <summary>
		/// Set in InitializeDialog; null until the dialog has been shown.
		/// </summary>
		protected IBrowserListViewItemFactory _listViewItemFactory;
		private FileSystemImageList _fsImageList;
		private FileSystemToolbarImageList _toolbarImageList;

		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private bool _singleClickSelection;
		private bool _showSystemFileSystemContent;
		private bool _showHiddenFileSystemContent;
		private bool _showSorter;
		private ToolBarButton _buttonProperties;
		private ToolBarButton _buttonDelete;
		private ToolBarButton _buttonNewFolder;

		private ListView _listViewDirectory;
		private Panel _panelNavigation;
		private Panel _panelDisplay;
		private DecoratedDropdown _dropdownLocation;
		private DropdownLabel _dropdownFilter;
		private object _selectedElement;
		private DirectoryInfo _currentDirectory;
		private IComparer _currentComparer;
		
		private NamedComparerCollection _comparerCollection;
		private FileSystemElementSelectedHandler _fileSystemElementSelectedHandler;
		private DirectoryInfo _initialDirectory = null;
		private bool _showPropertiesButton;
		private bool _showDeleteButton;
		private bool _showNewFolderButton;

		protected string _fileMask;
		#endregion
		#region Properties

		/// <summary>
		/// The Listview that displays the directory contents.
		/// </summary>
		protected virtual ListView ListView
		{
			get{ return this._listViewDirectory;}
		}

		/// <summary>
		/// The collection of comparers for the comparer drop down.
		/// </summary>
		protected virtual NamedComparerCollection ComparerCollection
		{
			get{return _comparerCollection;}
		}

		/// <summary>
		/// The current comparer in the Comparer Dropwdown.
		/// </summary>
		protected virtual IComparer CurrentComparer
		{
			// Both accessors assume the filter dropdown already holds a SortDropdownTree, which
			// InitializeDialog creates; before that they throw.
			get{return (_dropdownFilter.DropdownControl as SortDropdownTree).Comparer;}
			set{(_dropdownFilter.DropdownControl as SortDropdownTree).Comparer = value;}
		}

		/// <summary>
		/// The current directory used to construct the tree in the DirectoryDropdown.
		/// </summary>
		protected virtual DirectoryInfo CurrentDirectory
		{
			get{return this._currentDirectory;}
			set
			{
				_currentDirectory = value;
				(_dropdownLocation.DropdownControl as DirectoryDropdownTree).Directory = value;
			}
		}

		/// <summary>
		/// The object that is selected in the listview.
		/// </summary>
		protected virtual object SelectedElement
		{
			// Returns the selected list item, not its tagged file system object; null when none is
			// selected or it is not a TaggableListViewItem.
			get{return this.ListView.SelectedItems.Count == 0 ? null : this.ListView.SelectedItems[0] as TaggableListViewItem;}
		}

		/// <summary>
		/// Determines how an object from the file system gets represented in the Listview.
		/// </summary>
		protected virtual IBrowserListViewItemFactory ListViewItemFactory
		{
			get{return this._listViewItemFactory;}
		}

		/// <summary>
		/// The mask used to select the files that are displayed.
		/// </summary>
		protected virtual string FileMask
		{
			get{return this._fileMask;}
			set{this._fileMask = value;}
		}

		/// <summary>
		/// Flags whether or not to show the properties toolbar button.
		/// </summary>
		public bool ShowPropertiesButton
		{
			get{return this._showPropertiesButton;}
			
			set
			{
				this._showPropertiesButton = value;
				_buttonProperties.Visible = value;
			}
		}

		/// <summary>
		/// Flags whether or not to show the delete toolbar button.
		/// </summary>
		public bool ShowDeleteButton
		{
			get{return this._showDeleteButton;}
			set
			{
				this._showDeleteButton = value;
				_buttonDelete.Visible = value;
			}
		}

		/// <summary>
		/// Flags whether or not to show the new folder toolbar button.
		/// </summary>
		public bool ShowNewFolderButton
		{
			get{return this._showNewFolderButton;}
			set
			{
				this._showNewFolderButton = value;
				this._buttonNewFolder.Visible = value;
			}
		}

		/// <summary>
		/// The fully qualified path of the intial directory to be viewd.
		/// </summary>
		public string InitialDirectory
		{
			get
			{
				if(_initialDirectory != null)
					return this._initialDirectory.FullName;
				else
					return string.Empty;
			}
			set
			{
				// Null or empty input is ignored and keeps the previous directory. Only the field
				// is set here; the location dropdown picks it up in InitializeDialog.
				if(value != null && value.Length != 0)
				{
					this._initialDirectory = new DirectoryInfo(value);
					this._currentDirectory = this._initialDirectory;
				}
			}
		}

		/// <summary>
		/// flags whether or not to show the sort dropdown.
		/// </summary>
		public bool ShowSorter
		{
			get{return this._showSorter;}
			set
			{
				this._showSorter = value;
				this._dropdownFilter.Visible = value;
			}
		}
		/// <summary>
		/// flags whether or not to show hidden content.
		/// </summary>
		public bool ShowHiddenContent
		{
			get{return this._showHiddenFileSystemContent;}
			set{this._showHiddenFileSystemContent = value;}
		}
		/// <summary>
		/// flags whether or not to show system files.
		/// </summary>
		public bool ShowSystemContent
		{
			get{return this._showSystemFileSystemContent;}
			set{this._showSystemFileSystemContent = value;}
		}
		/// <summary>
		/// flags whether or not to respond to a single click selection.
		/// </summary>
		public bool SingleClickSelection
		{
			get{return this._singleClickSelection;}
			set
			{
				// One click activates an item when true; otherwise the standard double click is
				// needed.
				this._singleClickSelection = value;
				if(this._singleClickSelection == true)
					this.ListView.Activation = ItemActivation.OneClick;
				else
					this.ListView.Activation = ItemActivation.Standard;
			}
		}
		#endregion

		#region Construction
		/// <summary>
		/// Constructor.
		/// </summary>
		public FileSystemBrowser()
		{
			 InitializeComponent();

			// Starts at the root of the device.
			InitialDirectory = @"\";
			this.FileMask = "*.*";
			this.ShowHiddenContent = false;
			this.ShowSystemContent = false;
			this.SingleClickSelection = true;
			this.ShowSorter = true;
			this.ShowDeleteButton = false;
			this.ShowNewFolderButton = false;
			this.ShowPropertiesButton = false;
		}
		#endregion

		#region Factory Methods
		/// <summary>
		/// Creates the comparer collecction.
		/// </summary>
		/// <returns>Returns a named c omparer collection.</returns>
		protected virtual NamedComparerCollection CreateComparerCollection()
		{
			return new FileSystemComparerCollection();
		}

		protected virtual IBrowserListViewItemFactory CreateListViewItemFactory()
		{
			return new FileSystemBrowserListViewItemFactory();
		}


		#endregion

		#region Event Handlers
		
		#region toolbar event handlers
		/// <summary>
		///The event that handles the toolbar button click events.
		/// </summary>
		/// <param name="sender">The toolbar.</param>
		/// <param name="e">Arguments regarding the button click.</param>
		protected override void ToolbarButtonClickHandler(object sender,ToolBarButtonClickEventArgs e)
		{
			TaggableListViewItem item = null;
			ToolBarButton btn = e.Button;
			if(btn == this._buttonProperties)
			{
				item = this.ListView.FocusedItem as TaggableListViewItem;
				if(item != null)
					OnPropertiesButton(item);
			}
			if(btn == this._buttonDelete)
			{
				item = this.ListView.FocusedItem as TaggableListViewItem;
				if(item != null)
					OnDeleteButton(item);
			}
			if(btn == this._buttonNewFolder)
			{
				OnNewFolderButton();
			}
		}

		/// <summary>
		/// The Event handler for the Properties Button
		/// </summary>
		/// <param name="item"></param>
		protected virtual void OnPropertiesButton(TaggableListViewItem item)
		{
			if(item != null)
			{
				// The tag is cast directly, so a tag that is not a FileSystemInfo throws here.
				PropertiesDialog dialog = new PropertiesDialog((FileSystemInfo)item.Tag);
				dialog.ShowDialog();			
			}
		}

		/// <summary>
		/// The event handler for the NewFolderButton.
		/// </summary>
		protected virtual void OnNewFolderButton()
		{
			// Always uses the name "New Folder"; CreateDirectory does nothing if that folder
			// already exists.
			Directory.CreateDirectory(Path.Combine(this.CurrentDirectory.FullName, "New Folder"));
			DisplayDirectory(CurrentDirectory);
		}
		
		/// <summary>
		/// The event handler for the delete button.
		/// </summary>
		/// <param name="item"></param>
		protected virtual void OnDeleteButton(TaggableListViewItem item)
		{
			DialogResult result;
			FileSystemInfo element = null;
			if(item != null)
			{
				element = item.Tag as FileSystemInfo;
				// The second button, No, is the default, so a plain confirm does not delete.
				result = MessageBox.Show("Are you sure you want to delete " + element.Name ,"Delete",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					// A failure such as a folder that still holds files keeps the item and shows why.
					try
					{
						element.Delete();
						DisplayDirectory(CurrentDirectory);
					}
					catch(IOException exception)
					{
						MessageBox.Show(exception.Message, "Delete");
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Fires when the selection of the directory dropdown changes.
		/// </summary>
		/// <param name="sender">The tree.</param>
		/// <param name="args">Selection Argumnets.</param>
		protected virtual void DirectorySelectionChanged(object sender, DropdownContentChangeArgs args)
		{
			// Assumes the content is a TreeNode tagged with a DirectoryInfo; otherwise this throws
			// or sets a null directory.
			TreeNode node = args.ContentData as TreeNode;
			this.CurrentDirectory = node.Tag as DirectoryInfo;
			this.DisplayDirectory(CurrentDirectory);
		}

		/// <summary>
		/// Fires when the sort drop down selection changed.
		/// </summary>
		/// <param name="sender">The tree.</param>
		/// <param name="args">The Arguments.</param>
		protected virtual void SortSelectionChanged(object sender, DropdownContentChangeArgs args)
		{
			DisplayDirectory(CurrentDirectory);
		}

		/// <summary>
		/// Respond to the selection of a content in the directory display.
		/// </summary>
		/// <param name="item">The item that was selected.</param>
		protected virtual void FileSystemContentSelected(TaggableListViewItem item)
		{
			FileSystemInfo info = null;
	
			info = item.Tag as FileSystemInfo;
			if(info != null && this._fileSystemElementSelectedHandler != null)
				this._fileSystemElementSelectedHandler(this, info);
			if(info != null && info is DirectoryInfo)
			{
				// Setting the directory rebuilds the location tree; firing ContentChanged then
				// runs DirectorySelectionChanged, which refills the list.
				this.CurrentDirectory = info as DirectoryInfo;
				this._dropdownLocation.FireContentChanged();
			}		
		}
		#endregion

		#region Public Methods
		#endregion

		#region Private Methods
		/// <summary>
		/// Displays a directory in the directory display.
		/// </summary>
		/// <param name="directory">The directory to be displayed.</param>
		protected virtual void DisplayDirectory(DirectoryInfo directory)
		{
			
			// Both listings are read before the list is cleared, so an unreadable directory throws
			// while the old contents stay on screen.
			ArrayList _directories = new ArrayList(directory.GetDirectories());
            ArrayList _files = new ArrayList(directory.GetFiles(this.FileMask));
			IComparer comparer = this.CurrentComparer;
			if(comparer != null)
			{
				// Folders and files are sorted separately and folders are always listed first.
				// Type and Size compare only FileInfo, so folders count as equal under those
				// orders.
				_directories.Sort(comparer);
				_files.Sort(comparer);
			}
			
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			this.ListView.Items.Clear();
			this.ListView.Refresh();
			TaggableListViewItem item;
			foreach(DirectoryInfo dir in _directories)
			{
				if(FilterDirectory(dir))
				{
					item = this.ListViewItemFactory.CreateListViewItem(dir);
					if(item != null)
					{
						item.ImageIndex = GetImageIndex(dir);
						this.ListView.Items.Add(item);
					}
				}
			}
			
			TaggableListViewItem fileItem;
			foreach(FileInfo file in _files)
			{
				if(FilterFile(file))
				{
					// Uses the field directly while the folder loop uses the ListViewItemFactory
					// property; an override of that property only affects folders.
					fileItem = _listViewItemFactory.CreateListViewItem(file);
					if(fileItem !=null)
					{
						fileItem.ImageIndex = GetImageIndex(file);
						this.ListView.Items.Add(fileItem);
					}
				}
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		protected virtual int  GetImageIndex(FileSystemInfo fsinfo)
		{
			// Stays -1, which shows no image, for types other than exactly DirectoryInfo or
			// FileInfo.
			int imageIndex = -1;
			FileInfo file = null;
			DirectoryInfo dir = null;
			if(fsinfo.GetType() == typeof(DirectoryInfo))
			{
				dir = fsinfo as DirectoryInfo;
				if(dir !=null)
					if((dir.Attributes & FileAttributes.Temporary) != 0)
						imageIndex = _fsImageList.GetImageIndex(FileSystemElement.Card);
					else
						if((dir.Attributes & FileAttributes.System) != 0 || (dir.Attributes & FileAttributes.Hidden) != 0)
							imageIndex = _fsImageList.GetImageIndex(FileSystemElement.ProtectedFolder);
						else
							imageIndex =_fsImageList.GetImageIndex(FileSystemElement.Folder);
			}

			else if(fsinfo.GetType() == typeof(FileInfo))
				{
					file= fsinfo as FileInfo;
					if(file !=null)
						if((file.Attributes & FileAttributes.System) != 0 || (file.Attributes & FileAttributes.Hidden) != 0)
							imageIndex = _fsImageList.GetImageIndex(FileSystemElement.ProtectedFile);
						else
							imageIndex =_fsImageList.GetImageIndex(FileSystemElement.File);
				}
				

			return imageIndex;
		}

		/// <summary>
		/// Filters hidden or system files.
		/// </summary>
		/// <param name="file">The file to be filtered.</param>
		/// <returns></returns>
		protected virtual bool FilterFile(FileInfo file)
		{
			bool isHidden = false;
			bool isSystem = false;
			FileAttributes attributes = file.Attributes;
			if((attributes & FileAttributes.Hidden) != 0)
				isHidden = true;
			if((attributes & FileAttributes.System) != 0)
				isSystem = true;
			// && binds tighter than ||: an item is dropped if it is hidden and hidden items are
			// off, or system and system items are off.
			if(this.ShowHiddenContent == false && isHidden == true || this.ShowSystemContent == false && isSystem == true)
				return false;

			return true;
		}

		/// <summary>
		/// Determines whether a directory is filtered or not.
		/// </summary>
		/// <param name="directory">The directory to filter.</param>
		/// <returns>True if display it false if it should be filtered out.</returns>
		protected virtual bool FilterDirectory(DirectoryInfo directory)
		{
			bool isHidden = false;
			bool isSystem = false;
			FileAttributes attributes = directory.Attributes;
			if((attributes & FileAttributes.Hidden) != 0)
				isHidden = true;
			if((attributes & FileAttributes.System) != 0)
				isSystem = true;
			if(this.ShowHiddenContent == false && isHidden == true || this.ShowSystemContent == false && isSystem == true)
				return false;
			
			return true;
		}
		#endregion
		/// <summary>
		/// Initalizes the dialog.
		/// </summary>
		protected override void InitializeDialog()
		{
			
			base.InitializeDialog(); // init the thing

			// The comparer collection and factory must exist before the columns, sort dropdown and
			// list are set up below.
			this._comparerCollection = CreateComparerCollection(); // create the comparer collection.
			this._listViewItemFactory = CreateListViewItemFactory();

			// create the panels.

			this.Panels.Add("Navigation",this._panelNavigation);
			this.Panels.Add("Display",this._panelDisplay);

			_fsImageList = new FileSystemImageList();

			// Columns come from the factory, so a different factory changes the layout.
			this.ListView.Columns.Clear();
			foreach(ColumnHeader header in this.ListViewItemFactory.Columns)
				this.ListView.Columns.Add(header);

			this.ListView.Location = new Point(0,0);
			this.ListView.Size = this.Panels["Display"].Size;
			this.ListView.SmallImageList = this._fsImageList.ImageList;
			// Each show runs this again, so a handler is removed before it is added.
			this.ListView.ItemActivate -= new EventHandler(this._listViewDirectory_ItemActivate);
			this.ListView.ItemActivate += new EventHandler(this._listViewDirectory_ItemActivate);

			// Init the toolbar.

			this._toolbarImageList = new FileSystemToolbarImageList();
			

			this.DialogToolbar.ImageList = this._toolbarImageList.ImageList;

			// These indexes follow the order of images in FileSystemToolbarImageList.
			this._buttonNewFolder.ImageIndex = 0;
			this._buttonProperties.ImageIndex = 1;
			this._buttonDelete.ImageIndex = 2;
			

			// initialize the dropdowns.

			this._dropdownFilter.DropdownControl = new SortDropdownTree(_dropdownFilter);

			(this._dropdownFilter.DropdownControl as SortDropdownTree).ComparerCollection = this.ComparerCollection;
			this._dropdownFilter.ContentChanged -= new DropdownContentChangeHandler(SortSelectionChanged);
			this._dropdownFilter.ContentChanged += new DropdownContentChangeHandler(SortSelectionChanged);
			// The first comparer, Name in the default collection, is the initial sort; an empty
			// collection would throw here.
			CurrentComparer = this.ComparerCollection[0];
			this._dropdownLocation.DropdownControl = new DirectoryDropdownTree(_dropdownLocation);
			this._dropdownLocation.ContentChanged -= new DropdownContentChangeHandler(DirectorySelectionChanged);
			this._dropdownLocation.ContentChanged +=new DropdownContentChangeHandler(DirectorySelectionChanged);
			// _initialDirectory is never null after the constructor set the root, unless a
			// subclass clears it.
			this.CurrentDirectory = _initialDirectory;
			// Fires the location change so the list is filled before the dialog appears.
			this._dropdownLocation.FireContentChanged();
		}

		/// <summary>
		/// Handles the Cancel menu item by dismissing the dialog with a Cancel result.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Handles the OK menu item by dismissing the dialog with an OK result.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		#region event definition
		protected delegate void FileSystemElementSelectedHandler(object sender,FileSystemInfo info);
		protected event FileSystemElementSelectedHandler FileSystemElementSelected
		{
			// Synchronized locks on the instance while the handler list changes.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this._fileSystemElementSelectedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._fileSystemElementSelectedHandler -= value;
			}
		}
		#endregion
		
		protected override void Dispose( bool disposing )
		{
			// Free up all of the resources: the controls, then the image lists and fonts made here.
			
			base.Dispose(disposing);
			if(disposing && this._fsImageList != null)
			{
				this._fsImageList.ImageList.Dispose();
				this._toolbarImageList.ImageList.Dispose();
			}
			if(disposing)
			{
				this._dropdownLocation.Font.Dispose();
				this._dropdownFilter.Font.Dispose();
			}
		}

		private void InitializeComponent()
		{
			this._buttonProperties = new ToolBarButton();
			this._buttonDelete = new ToolBarButton();
			this._buttonNewFolder = new ToolBarButton();

			this._panelNavigation = new Panel();
			this._dropdownLocation = new DecoratedDropdown();
			this._dropdownFilter = new DropdownLabel();
			
			this._panelDisplay = new Panel();

			this._listViewDirectory = new ListView();

			// Toolbar buttons .
			this._toolbar.Buttons.Add(this._buttonNewFolder);
			this._toolbar.Buttons.Add(this._buttonDelete);
			this._toolbar.Buttons.Add(this._buttonProperties);

			// Menu Items Initilization
			this.menuItem1 = new MenuItem();
			this.menuItem2 = new MenuItem();
			

			//Menu initialization
			this._menu.MenuItems.Add(menuItem1);
			this._menu.MenuItems.Add(menuItem2);

			// menuItem1
			this.menuItem1.Text = "Cancel";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);

			// menuItem2
			this.menuItem2.Text = "OK";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);

			// initialization of the toolbar 
			
			this._buttonProperties.Visible = false;
			this._buttonDelete.Visible = false;
			this._buttonNewFolder.Visible = false;
		
			// Navigation Panel
			this._panelNavigation.BackColor = Color.Silver;
			this._panelNavigation.Controls.Add(this._dropdownLocation);
			this._panelNavigation.Controls.Add(this._dropdownFilter);
			this._panelNavigation.Size = new Size(240,20);

			// Location Dropdown
			this._dropdownLocation.BackColor = Color.Silver;
			this._dropdownLocation.DropdownButtonAnchored = false ;
			this._dropdownLocation.Font = new Font("Tahoma", 9, FontStyle.Regular );
			this._dropdownLocation.ImageListIndex = 0;
			this._dropdownLocation.Location = new Point(2,1);
			this._dropdownLocation.Size = new Size(164,20);
			this._dropdownLocation.Text = "\\Program Files";

			// Filter Dropdown
			this._dropdownFilter.BackColor = Color.Silver;
			this._dropdownFilter.Font = new Font("Tahoma", 9, FontStyle.Regular );
			this._dropdownFilter.Location = new Point(172,1);
			this._dropdownFilter.Size = new Size(64,20);
			this._dropdownFilter.Text = "Sort By";
			this._dropdownFilter.TextAlignment = ContentAlignment.TopRight;

			// ListDisplay Panel
			this._panelDisplay.BackColor = Color.RosyBrown;
			this._panelDisplay.Controls.Add(this._listViewDirectory);
			this._panelDisplay.Location = new Point(0,21);
			this._panelDisplay.Size = new Size(240,248);

			// List View
			this._listViewDirectory.HeaderStyle = ColumnHeaderStyle.None;
			this._listViewDirectory.Size = new Size(240,192);
			this._listViewDirectory.View = System.Windows.Forms.View.Details;

			// Main Window
			this.BackColor = Color.Silver;

			this.Controls.Add(this._panelDisplay);
			this.Controls.Add(this._panelNavigation);

		}
		
		private void _listViewDirectory_ItemActivate(object sender,EventArgs args)
		{		
			ListView view = (ListView)sender;
			TaggableListViewItem item = null;
			item = view.FocusedItem as TaggableListViewItem;
			if(item != null)
				this.FileSystemContentSelected(item);
		}
		#region Public Classes

		#endregion
	}

	
}
