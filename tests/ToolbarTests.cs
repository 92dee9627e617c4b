/*
 * Tests of the dialog's three toolbar buttons on a browser that lists one 5-byte file. The delete
 * and properties buttons open modal forms, so each test arms WhenShown before clicking. Its timer
 * then runs in that modal form's message loop and answers or closes the form by its title.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zallatix.Windows.Forms;

public class ToolbarTests
{
	private readonly string _directory = Dialogs.NewDirectory();
	/// <summary>
	/// Each test gets a fresh dialog and directory, since xUnit makes one instance per test.
	/// </summary>
	private readonly FileSystemBrowser _dialog = new FileSystemBrowser();

	public ToolbarTests()
	{
		Dialogs.MakeFile( _directory, "a.txt", 5 );
		_dialog.InitialDirectory = _directory;
		_dialog.ShowNewFolderButton = true;
		_dialog.ShowDeleteButton = true;
		_dialog.ShowPropertiesButton = true;
	}

	[Fact]
	public void NewFolderCreatesAndListsIt()
	{
		Dialogs.Run( _dialog, delegate
		{
			Dialogs.ClickToolbar( _dialog, 0 );
			Assert.True( Directory.Exists( Path.Combine( _directory, "New Folder" ) ) );
			// The new folder is listed at once, before the file, under the name New Folder.
			Assert.Equal( new[] { "New Folder", "a.txt|03/07/24|5B" }, Dialogs.Rows( _dialog ) );
		} );
	}

	[Theory]
	[InlineData( DialogResult.No, true )]
	[InlineData( DialogResult.Yes, false )]
	public void DeleteRemovesTheFocusedItemOnlyWhenConfirmed( DialogResult answer, bool kept )
	{
		Dialogs.Run( _dialog, delegate
		{
			Dialogs.Tap( _dialog, "a.txt" );
			// Setting DialogResult on the modal confirmation closes it with that answer, so No
			// keeps the file and Yes deletes it.
			Dialogs.WhenShown( "Delete", delegate( Form confirmation ) { confirmation.DialogResult = answer; } );
			Dialogs.ClickToolbar( _dialog, 1 );
			Assert.Equal( kept, File.Exists( Path.Combine( _directory, "a.txt" ) ) );
			Assert.Equal( kept ? 1 : 0, Dialogs.Rows( _dialog ).Count );
		} );
	}

	[Fact]
	public void DeletingAFolderThatHoldsAFileKeepsItAndShowsWhy()
	{
		string full = Directory.CreateDirectory( Path.Combine( _directory, "full" ) ).FullName;
		Dialogs.MakeFile( full, "x.txt", 1 );
		Form failure = null;
		Dialogs.Run( _dialog, delegate
		{
			Dialogs.Tap( _dialog, "full" );
			Dialogs.WhenShown( "Delete", delegate( Form confirmation )
			{
				confirmation.DialogResult = DialogResult.Yes;
				// This is armed only after the confirmation is answered, so the next form titled
				// Delete is the failure message, which is closed and kept for the check below.
				Dialogs.WhenShown( "Delete", delegate( Form box ) { failure = box; box.Close(); } );
			} );
			Dialogs.ClickToolbar( _dialog, 1 );
			Assert.True( File.Exists( Path.Combine( full, "x.txt" ) ) );
			Assert.Equal( new[] { "full", "a.txt|03/07/24|5B" }, Dialogs.Rows( _dialog ) );
		} );
		Assert.NotNull( failure );
	}

	[Theory]
	[InlineData( "a.txt", "5" )]
	[InlineData( "sub", "-folder-" )]
	public void PropertiesShowsTheFocusedItemUntilItsOk( string name, string size )
	{
		Directory.CreateDirectory( Path.Combine( _directory, "sub" ) );
		Directory.SetLastWriteTime( Path.Combine( _directory, "sub" ), new System.DateTime( 2024, 3, 7 ) );
		Form properties = null;
		List<string> texts = new List<string>();
		Dialogs.Run( _dialog, delegate
		{
			Dialogs.Tap( _dialog, name );
			Dialogs.WhenShown( "Properties", delegate( Form form )
			{
				properties = form;
				foreach( Control control in Dialogs.Controls<Control>( form ) )
					texts.Add( control.Text );
				Dialogs.MenuItem( form, "OK" ).PerformClick();
			} );
			Dialogs.ClickToolbar( _dialog, 2 );
		} );
		Assert.Equal( DialogResult.OK, properties.DialogResult );
		Assert.False( properties.Visible );
		Assert.Contains( name, texts );
		Assert.Contains( _directory, texts );
		Assert.Contains( size, texts );
		// The write time set on the file and the folder is shown in this format.
		Assert.Contains( new System.DateTime( 2024, 3, 7 ).ToString( "ddd., MMM. dd, yyyy HH:mm" ), texts );
	}
}
