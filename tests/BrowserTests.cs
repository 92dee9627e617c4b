/*
 * Tests of the browser dialogs, run on real forms through the Dialogs helpers and checked against
 * the list's rows of name, date and size joined by '|'. Each test builds its own files and folders
 * with a fixed write time, so the date column stays stable. Controls are found by type and by
 * their position in the order the form added them, so the indexes used here depend on that order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zallatix.Windows.Forms;

public class BrowserTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so each test starts with its own empty directory.
	/// </summary>
	private readonly string _directory = Dialogs.NewDirectory();

	[Fact]
	public void ListsFoldersFirstThenFilesWithDateAndSize()
	{
		Dialogs.MakeFile( _directory, "a.txt", 6 );
		Dialogs.MakeFile( _directory, "b.txt", 1234 );
		Directory.CreateDirectory( Path.Combine( _directory, "z" ) );
		FileSystemBrowser dialog = new FileSystemBrowser();
		dialog.InitialDirectory = _directory;
		List<string> rows = null;

		// The steps only read the list, so Run closes the dialog with Cancel and that is the
		// result.
		Assert.Equal( DialogResult.Cancel, Dialogs.Run( dialog, delegate { rows = Dialogs.Rows( dialog ); } ) );
		// Folders come before files whatever their names, and a folder row shows only its name
		// because Rows drops trailing empty cells; 1234 bytes shows as 1.23K.
		Assert.Equal( new[] { "z", "a.txt|03/07/24|6B", "b.txt|03/07/24|1.23K" }, rows );
	}

	[Fact]
	public void TappingAFolderEntersItAndPickingAParentInTheLocationDropdownListsThat()
	{
		Dialogs.MakeFile( _directory, "a.txt", 1 );
		string sub = Directory.CreateDirectory( Path.Combine( _directory, "sub" ) ).FullName;
		Dialogs.MakeFile( sub, "inner.txt", 1 );
		FileSystemBrowser dialog = new FileSystemBrowser();
		dialog.InitialDirectory = _directory;
		Dialogs.Run( dialog, delegate
		{
			// The location dropdown is the first DecoratedDropdown on the form, and its text
			// follows the folder being listed.
			DecoratedDropdown location = Dialogs.Controls<DecoratedDropdown>( dialog )[ 0 ];
			Dialogs.Activate( dialog, "sub" );
			Assert.Equal( "sub", location.Text );
			Assert.Equal( new[] { "inner.txt|03/07/24|1B" }, Dialogs.Rows( dialog ) );

			// The location tree holds the parent folder as a node, so picking it goes back up.
			Dialogs.Pick( location, Path.GetFileName( _directory ) );

			Assert.False( location.DropdownControl.Control.Visible );
			Assert.Equal( Path.GetFileName( _directory ), location.Text );
			Assert.Equal( new[] { "sub", "a.txt|03/07/24|1B" }, Dialogs.Rows( dialog ) );
		} );
	}

	[Fact]
	public void PickingSizeInTheSortDropdownOrdersFilesBySize()
	{
		Dialogs.MakeFile( _directory, "a.txt", 300 );
		Dialogs.MakeFile( _directory, "b.txt", 100 );
		Dialogs.MakeFile( _directory, "c.txt", 200 );
		Directory.CreateDirectory( Path.Combine( _directory, "y" ) );
		FileSystemBrowser dialog = new FileSystemBrowser();
		dialog.InitialDirectory = _directory;
		Dialogs.Run( dialog, delegate
		{
			// DecoratedDropdown derives from DropdownLabel, so index 0 is the location dropdown
			// and index 1 is the sort dropdown.
			DropdownLabel sort = Dialogs.Controls<DropdownLabel>( dialog )[ 1 ];
			Assert.Equal( "Name", sort.Text );

			Dialogs.Pick( sort, "Size" );

			Assert.Equal( "Size", sort.Text );
			// The folder stays first when sorting by size, and only the files are ordered by 100,
			// 200 and 300 bytes.
			Assert.Equal( new[] { "y", "b.txt|03/07/24|100B", "c.txt|03/07/24|200B", "a.txt|03/07/24|300B" }, Dialogs.Rows( dialog ) );

			SortDropdownTree sorter = (SortDropdownTree) sort.DropdownControl;
			// Each sort node carries its comparer in Tag, the first one sorting by name, and
			// setting SelectedItem in code must change Comparer without a click.
			IComparer byName = (IComparer) ( (TreeView) sorter.Control ).Nodes[ 0 ].Tag;
			sorter.SelectedItem = byName;
			Assert.Same( byName, sorter.Comparer );
		} );
	}

	[Theory]
	[InlineData( false, new[] { "a.txt|03/07/24|1B" } )]
	[InlineData( true, new[] { ".hidden|03/07/24|1B", "a.txt|03/07/24|1B" } )]
	public void HiddenFilesAreListedOnlyWithShowHiddenContent( bool showHidden, string[] expected )
	{
		Dialogs.MakeFile( _directory, "a.txt", 1 );
		File.SetAttributes( Dialogs.MakeFile( _directory, ".hidden", 1 ), FileAttributes.Hidden );
		FileSystemBrowser dialog = new FileSystemBrowser();
		dialog.InitialDirectory = _directory;
		dialog.ShowHiddenContent = showHidden;
		Dialogs.Run( dialog, delegate { Assert.Equal( expected, Dialogs.Rows( dialog ) ); } );
	}

	[Theory]
	[InlineData( 1 )]
	[InlineData( 2 )]
	public void TheTypeBoxChoosesTheMaskFromTheFirstListingOn( int filterIndex )
	{
		string[] textFiles = { "a.txt|03/07/24|1B" };
		string[] allFiles = { "a.txt|03/07/24|1B", "b.log|03/07/24|1B" };
		Dialogs.MakeFile( _directory, "a.txt", 1 );
		Dialogs.MakeFile( _directory, "b.log", 1 );
		OpenFileBrowser dialog = new OpenFileBrowser();
		dialog.InitialDirectory = _directory;
		dialog.Filter = "Text Files|*.txt|All Files|*.*";
		dialog.FilterIndex = filterIndex;
		Dialogs.Run( dialog, delegate
		{
			Assert.Equal( filterIndex == 1 ? textFiles : allFiles, Dialogs.Rows( dialog ) );
			// FilterIndex counts from 1 while the combo box counts from 0, so 2 - filterIndex
			// picks the other entry: index 1 gives item 1, All Files, and index 2 gives item 0,
			// Text Files.
			Dialogs.Controls<ComboBox>( dialog )[ 0 ].SelectedIndex = 2 - filterIndex;
			Assert.Equal( filterIndex == 1 ? allFiles : textFiles, Dialogs.Rows( dialog ) );
		} );
	}

	[Theory]
	[InlineData( "All Files", "All Files", "a.txt,b.log" )]
	[InlineData( "Logs", "Logs,All Files", "b.log", "Logs|*.log|All Files|*.*" )]
	[InlineData( "All Files", "Text Files,All Files", "a.txt,b.log", "2", "Text Files|*.txt|All Files|*.*" )]
	[InlineData( "Logs", "Logs", "b.log", "Text Files|*.txt|All Files|*.*", "Logs|*.log", "1" )]
	public void TheTypeBoxShowsAndOffersOnlyTheCurrentFilterWithTheTypeTheListFollows( string shown, string offered, string listed, params string[] settings )
	{
		Dialogs.MakeFile( _directory, "a.txt", 1 );
		Dialogs.MakeFile( _directory, "b.log", 1 );
		OpenFileBrowser dialog = new OpenFileBrowser();
		dialog.InitialDirectory = _directory;
		// Settings apply in the order given, numbers as FilterIndex and the rest as Filter, so a
		// case can set an index before its filter or replace one filter with another.
		foreach( string setting in settings )
		{
			int index;
			if( int.TryParse( setting, out index ) )
				dialog.FilterIndex = index;
			else
				dialog.Filter = setting;
		}
		Dialogs.Run( dialog, delegate
		{
			ComboBox type = Dialogs.Controls<ComboBox>( dialog )[ 0 ];
			List<string> entries = new List<string>();
			foreach( object entry in type.Items )
				entries.Add( entry.ToString() );
			Assert.Equal( shown, type.Text );
			Assert.Equal( offered, string.Join( ",", entries ) );
			Assert.Equal( listed, string.Join( ",", Dialogs.Rows( dialog ).ConvertAll( row => row.Split( '|' )[ 0 ] ) ) );
		} );
	}

	[Fact]
	public void ShowSorterFalseHidesTheSortDropdown()
	{
		FileSystemBrowser dialog = new FileSystemBrowser();
		dialog.InitialDirectory = _directory;
		dialog.ShowSorter = false;
		Dialogs.Run( dialog, delegate { Assert.False( Dialogs.Controls<DropdownLabel>( dialog )[ 1 ].Visible ); } );
	}

	[Fact]
	public void ASubclassIsToldOfTheFolderThatATapEnters()
	{
		string sub = Directory.CreateDirectory( Path.Combine( _directory, "sub" ) ).FullName;
		SelectionWatcher dialog = new SelectionWatcher();
		dialog.InitialDirectory = _directory;
		Dialogs.Run( dialog, delegate { Dialogs.Activate( dialog, "sub" ); } );
		// The event fires once, with the full path of the folder that was entered.
		Assert.Equal( new[] { sub }, dialog.Heard );
	}

	[Fact]
	public void ASecondShowKeepsTheLayoutAndHearsEachTapAndClickOnce()
	{
		string file = Dialogs.MakeFile( _directory, "a.txt", 1 );
		SelectionWatcher dialog = new SelectionWatcher();
		dialog.InitialDirectory = _directory;
		List<Rectangle> lists = new List<Rectangle>();
		// Records the bounds of the list's parent during the first show, to compare them with the
		// second show.
		Dialogs.Run( dialog, delegate { lists.Add( Dialogs.Controls<ListView>( dialog )[ 0 ].Parent.Bounds ); } );
		// Shown is raised on the first show alone.
		Dialogs.WhenShown( dialog.Text, delegate
		{
			// The steps run inside try so that a failing step still closes the dialog in finally;
			// otherwise ShowDialog below would wait forever.
			try
			{
				lists.Add( Dialogs.Controls<ListView>( dialog )[ 0 ].Parent.Bounds );
				Dialogs.ClickToolbar( dialog, 0 );
				Dialogs.Activate( dialog, "a.txt" );
			}
			finally
			{
				if( dialog.DialogResult == DialogResult.None )
					Dialogs.MenuItem( dialog, "Cancel" ).PerformClick();
			}
		} );
		Assert.Equal( DialogResult.OK, dialog.ShowDialog() );
		Assert.Equal( lists[ 0 ], lists[ 1 ] );
		// The New Folder click reached the overridden hook and the file's activation raised the
		// event, each heard once even though the watcher was shown twice.
		Assert.Equal( new[] { "New Folder button", file }, dialog.Heard );
	}

	private class SelectionWatcher : OpenFileBrowser
	{
		public List<string> Heard = new List<string>();

		public SelectionWatcher()
		{
			this.FileSystemElementSelected += delegate( object sender, FileSystemInfo info ) { this.Heard.Add( info.FullName ); };
		}

		/// <summary>
		/// Overrides the New Folder action without calling the base, so the test records the click
		/// instead.
		/// </summary>
		protected override void OnNewFolderButton()
		{
			this.Heard.Add( "New Folder button" );
		}
	}

	[Theory]
	[InlineData( 999, "999B" )]
	[InlineData( 1234, "1.23K" )]
	[InlineData( 56789, "56.7K" )]
	[InlineData( 123456, "123K" )]
	[InlineData( 1234567, "1.23M" )]
	public void SizeTextKeepsThreeDigitsPlacedByDigitCount( int size, string expected )
	{
		FileInfo file = new FileInfo( Dialogs.MakeFile( _directory, "f", size ) );
		// The factory is used on its own; sub-item 2 is the size column with three significant
		// digits, so 56789 bytes becomes 56.7K and 1234567 becomes 1.23M.
		Assert.Equal( expected, new FileSystemBrowserListViewItemFactory().CreateListViewItem( file ).SubItems[ 2 ].Text );
	}
}
