/*
 * Tests that each browser dialog closes with OK only once it has a result, and that it then
 * reports the right path: a file for open, a typed name for save and a folder for the folder
 * browser.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zallatix.Windows.Forms;

public class ConfirmTests
{
	private readonly string _directory = Dialogs.NewDirectory();

	[Fact]
	public void OpenFileBrowserClosesWithOkOnlyOnceAFileIsChosen()
	{
		string path = Dialogs.MakeFile( _directory, "a.txt", 1 );
		OpenFileBrowser dialog = new OpenFileBrowser();
		dialog.InitialDirectory = _directory;
		DialogResult result = Dialogs.Run( dialog, delegate
		{
			// With no file chosen, OK leaves the dialog open.
			Dialogs.MenuItem( dialog, "OK" ).PerformClick();
			Assert.Equal( DialogResult.None, dialog.DialogResult );
			Dialogs.Activate( dialog, "a.txt" );
		} );
		Assert.Equal( DialogResult.OK, result );
		Assert.Equal( path, dialog.FileName );
	}

	[Fact]
	public void SaveFileBrowserTakesTheTypedNameWithTheTypeExtension()
	{
		SaveFileBrowser dialog = new SaveFileBrowser();
		dialog.InitialDirectory = _directory;
		dialog.Filter = "Text Files|*.txt|All Files|*.*";
		dialog.FilterIndex = 1;
		dialog.AddExtension = true;
		DialogResult result = Dialogs.Run( dialog, delegate
		{
			Dialogs.MenuItem( dialog, "OK" ).PerformClick();
			Assert.Equal( DialogResult.None, dialog.DialogResult );
			// The typed name has no extension, so AddExtension adds the one from the current
			// filter, Text Files at index 1.
			Dialogs.Controls<TextBox>( dialog )[ 0 ].Text = "report";
			Dialogs.MenuItem( dialog, "OK" ).PerformClick();
		} );
		Assert.Equal( DialogResult.OK, result );
		Assert.Equal( Path.Combine( _directory, "report.txt" ), dialog.FileName );
	}

	[Theory]
	[InlineData( null )]
	[InlineData( "sub" )]
	public void FolderBrowserListsFoldersAndGivesTheSelectedOneElseTheCurrent( string selected )
	{
		Dialogs.MakeFile( _directory, "a.txt", 1 );
		Directory.CreateDirectory( Path.Combine( _directory, "sub" ) );
		FolderBrowser dialog = new FolderBrowser();
		dialog.InitialDirectory = _directory;
		DialogResult result = Dialogs.Run( dialog, delegate
		{
			// The folder browser lists only the folder and leaves out a.txt.
			Assert.Equal( new[] { "sub" }, Dialogs.Rows( dialog ) );
			if( selected != null )
				Dialogs.Tap( dialog, selected );
			Dialogs.MenuItem( dialog, "OK" ).PerformClick();
		} );
		Assert.Equal( DialogResult.OK, result );
		// With no tap the current directory is the result; with a tap, the tapped folder is.
		Assert.Equal( selected == null ? _directory : Path.Combine( _directory, selected ), dialog.SelectedPath );
	}
}
