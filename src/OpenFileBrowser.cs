using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// OpenFileBrowser
	/// </summary>
	public class OpenFileBrowser : FileSystemBrowser
	{
		#region Filter Panel
		/// <summary>
		/// Panel containing filter controls
		/// </summary>
		protected System.Windows.Forms.Panel panelType;
		/// <summary>
		/// Label that says type.
		/// </summary>
		private System.Windows.Forms.Label labelType;
		/// <summary>
		/// Filter choices
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxType;
		#endregion

		/// <summary>
		/// any selected file
		/// </summary>
		protected string _filename;
		
		/// <summary>
		/// the filter of valid files to view
		/// </summary>
		protected string _filter;
		
		/// <summary>
		/// the index of the selected filter
		/// </summary>
		protected int _filterIndex;
		
		/// <summary>
		/// stores the friendly names to display the type of files to filter
		/// </summary>
		protected string[] _filterNames;
		
		/// <summary>
		/// the masked directory entries to view by.
		/// </summary>
		protected string[] _filterMasks;

		/// <summary>
		/// file name
		/// </summary>
		public virtual string FileName
		{
			get
			{
				TaggableListViewItem item = SelectedElement as TaggableListViewItem;
				if ( item == null )
					return null;

				FileInfo file = item.Tag as FileInfo;
				if( file == null )
					return null;
				
				return file.FullName;
			}
			// Assignments are discarded here, and the getter always reads the selected list item.
			// SaveFileBrowser overrides this property to store the value.
			set
			{
			}
		}

		/// <summary>
		/// a filter for the files to find. Example: File Types | *.txt; *.gif | Text Files | *.txt | GIF Bitmaps | *.gif |
		/// </summary>
		public virtual string Filter
		{
			get{ return _filter; }
			set
			{
				// A null or empty filter resets to all files.
				_filter = value;
				if( _filter == null || _filter.Length == 0 )
					_filter = "All Files|*.*";
				ProcessFilter();
			}
		}

		/// <summary>
		/// the index to the selected filter
		/// </summary>
		public virtual int FilterIndex
		{
			get{ return _filterIndex; }
			set
			{
				_filterIndex = value;
				// FilterIndex is 1-based, values below 1 become 1, and the combo box index is
				// FilterIndex - 1. An index past the entries chooses the first one.
				if( _filterIndex < 1 )
					_filterIndex = 1;
				if( _filterIndex > comboBoxType.Items.Count )
					comboBoxType.SelectedIndex = Math.Min( 0, comboBoxType.Items.Count - 1 );
				else
					comboBoxType.SelectedIndex = _filterIndex - 1;
			}
		}

		/// <summary>
		/// processes the filter values to fill up the items of the comboBoxFilter control.
		/// </summary>
		protected virtual void ProcessFilter()
		{
			// The filter is split on '|' into name/mask pairs. "Text Files|*.txt|GIF
			// Bitmaps|*.gif" gives the names {Text Files, GIF Bitmaps} and the masks {*.txt,
			// *.gif}. An unpaired last piece is dropped: seven pieces make three pairs.
			int index, len, mod;
			string[] split = null;

			if ( Filter != null )
			{
				comboBoxType.Items.Clear();
				split = Filter.Split( '|' );
				len = split.Length;
				_filterNames = new string[ len / 2 ];
				_filterMasks = new string[ len / 2 ];
				// Here len is reused as the pair counter. FileMask takes the mask of the pair
				// matching the 1-based FilterIndex.
				for( index = 0, len = 0; index < _filterNames.Length * 2; index++ )
				{
					mod = index % 2;
					if( mod == 0 )
						_filterNames[ len ] = split[ index ];
					else
					{
						_filterMasks[ len ] = split[ index ];
						if( FilterIndex == len + 1 )
							FileMask = _filterMasks[ len ];
						len++;
					}
				}

				// fill up comboBoxType with items
				foreach( string typefilter in this._filterNames )
					comboBoxType.Items.Add( typefilter );
				FilterIndex = FilterIndex;
			}
		}

		///<summary>
		/// Event handler whenever one of the items are selected.
		///</summary>
		protected override void FileSystemContentSelected( TaggableListViewItem item )
		{
			base.FileSystemContentSelected( item );
			
			object tag = item.Tag;
			FileInfo file = tag as FileInfo;
			if( file != null )
			{
				this.FileName = file.FullName;
				// With single-tap selection, choosing a file closes the dialog with OK.
				if( this.SingleClickSelection )
					this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// handler for when the selected index changed on the comboBoxFilter control. Update the display.
		/// </summary>
		protected virtual void TypeFilter_SelectedIndexChanged( object sender, EventArgs args )
		{
			// A selection made before the dialog is shown sets the mask; the first listing uses it.
			// Clearing the box leaves no entry chosen, which is passed over.
			if( comboBoxType.SelectedIndex < 0 )
				return;
			FileMask = this._filterMasks[ comboBoxType.SelectedIndex ];
			if( Visible )
			{
				this.DisplayDirectory( this.CurrentDirectory );
			}
		}
		
		/// <summary>
		/// Initializes this object
		/// </summary>
		protected override void InitializeDialog()
		{
			// Every panel registered so far moves down by the filter panel's height, and "Display"
			// shrinks by the same amount. The filter panel is added only after the loop, so it
			// stays at the top. Panels is null until the first show; a later show finds the panels
			// moved already.
			int height = Panels == null ? panelType.Height : 0;
			base.InitializeDialog ();
			foreach( string key in Panels.Keys )
			{
				Panel panel = Panels[ key ];
				panel.Location = new Point( panel.Location.X, panel.Location.Y + height );
			}
			Panel panel2 = Panels["Display"];
			panel2.Size = new Size( panel2.Size.Width, panel2.Size.Height - height );
			this.ListView.Size = panel2.Size;
			this.Panels.Add( "Filter", this.panelType );
		}

		/// <summary>
		/// constructor
		/// </summary>
		public OpenFileBrowser()
		{
			InitializeComponent();

			this._filename = null;
			this._filter = "All Files|*.*";
			this._filterIndex = 1;
			this._filterNames = null;
			this._filterMasks = null;
			ProcessFilter();
			SingleClickSelection = true;
		}

		/// <summary>
		/// disposed this object
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Overriden to make sure FileName has a value.
		/// </summary>
		protected override void OnClosing( CancelEventArgs args )
		{
			// Closing without a Cancel result is refused until a file is selected.
			if( DialogResult != DialogResult.Cancel && FileName == null )
				args.Cancel = true;
			base.OnClosing (args);
		}

		#region Form Designer Code
		/// <summary>
		/// Initialize all components
		/// </summary>
		private void InitializeComponent()
		{
			#region filter

			// filter panel
			this.panelType = new System.Windows.Forms.Panel();
			this.labelType = new System.Windows.Forms.Label();
			this.comboBoxType = new System.Windows.Forms.ComboBox();

			this.panelType.Controls.Add( labelType );
			this.panelType.Controls.Add( comboBoxType );
			this.panelType.BackColor = System.Drawing.Color.Silver;
			this.panelType.Location = new System.Drawing.Point( 0, 0 );
			this.panelType.Size = new System.Drawing.Size( 240, 34 );
			
			this.labelType.Location = new System.Drawing.Point( 4, 10 );
			this.labelType.Size = new System.Drawing.Size( 48, 16 );
			this.labelType.Text = "Type:";
			
			this.comboBoxType.Location = new System.Drawing.Point( 54, 4 );
			this.comboBoxType.Size = new System.Drawing.Size( 180, 20 );
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler( this.TypeFilter_SelectedIndexChanged );

			#endregion

			this.Controls.Add( this.panelType );
		}
		#endregion
	}
}
