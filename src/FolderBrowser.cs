using System.Windows.Forms;
using System.IO;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// FolderBrowser
	/// </summary>
	public class FolderBrowser : FileSystemBrowser
	{
		/// <summary>
		/// constructor
		/// </summary>
		public FolderBrowser()
		{
			// A single tap does not accept a folder.
			SingleClickSelection = false;
		}

		/// <summary>
		/// returns false, indicating that no file can pass this filter
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		protected override bool FilterFile(FileInfo file)
		{
			// Because every file is rejected, only folders remain to browse.
			return false;
		}

		#region Properties
		/// <summary>
		/// gets or sets the description.
		/// </summary>
		public string Description
		{
			get{ return this.Title; }
			set{ this.Title = value; }
		}

		/// <summary>
		/// selected path
		/// </summary>
		public string SelectedPath
		{
			get
			{
				DirectoryInfo directory = null;
				TaggableListViewItem item = SelectedElement as TaggableListViewItem;
				
				// With no selection the current directory is used. A selected item whose Tag is
				// not a DirectoryInfo yields an empty string.
				if( item == null )
					directory = CurrentDirectory;
				else
					directory = item.Tag as DirectoryInfo;

				if ( directory == null )
					return string.Empty;
				
				return directory.FullName;
			}
			// DirectoryInfo throws on a null or empty path.
			set{ this.CurrentDirectory = new DirectoryInfo( value ); }
		}
		#endregion
	}
}
