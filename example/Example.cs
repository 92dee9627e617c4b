/*
 * Shows one browser dialog, a FolderBrowser for "folder", a SaveFileBrowser for "save" and an
 * OpenFileBrowser for anything else, opened in the directory given as the second argument. The
 * dialog fills the screen's working area with no border, and the result is printed, with the
 * chosen path only when it is OK.
 */
using System;
using System.Windows.Forms;
using Zallatix.Windows.Forms;

/// <summary>
/// Shows one dialog full screen, as the device shows every form, and prints its result:
/// Example open|save|folder DIRECTORY
/// </summary>
public static class Example
{
	public static void Main( string[] args )
	{
		FileSystemBrowser dialog;
		if( args[ 0 ] == "folder" )
		{
			FolderBrowser folder = new FolderBrowser();
			folder.Description = "Choose a folder";
			dialog = folder;
		}
		else
		{
			// A SaveFileBrowser is held as an OpenFileBrowser, so the FileName read below serves
			// both.
			OpenFileBrowser file = args[ 0 ] == "save" ? new SaveFileBrowser() : new OpenFileBrowser();
			file.Filter = "Text Files|*.txt|All Files|*.*";
			file.FilterIndex = 1;
			if( file is SaveFileBrowser )
				( (SaveFileBrowser) file ).AddExtension = true;
			dialog = file;
		}
		dialog.InitialDirectory = args[ 1 ];
		dialog.FormBorderStyle = FormBorderStyle.None;
		dialog.StartPosition = FormStartPosition.Manual;
		dialog.Bounds = Screen.PrimaryScreen.WorkingArea;
		dialog.ShowNewFolderButton = true;
		dialog.ShowDeleteButton = true;
		dialog.ShowPropertiesButton = true;
		DialogResult result = dialog.ShowDialog();
		string path = dialog is FolderBrowser ? ( (FolderBrowser) dialog ).SelectedPath : dialog is OpenFileBrowser ? ( (OpenFileBrowser) dialog ).FileName : null;
		Console.WriteLine( result == DialogResult.OK ? result + " " + path : result.ToString() );
	}
}
