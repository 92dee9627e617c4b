using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;
using Zallatix.Windows.Forms;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Drives the real dialogs: shows one full screen as the device does, runs a test's steps from
/// its Shown event and ends with the menu's Cancel item unless the steps closed it.
/// </summary>
internal static class Dialogs
{
	public static DialogResult Run( FileSystemBrowser dialog, Action steps )
	{
		ExceptionDispatchInfo failure = null;
		dialog.StartPosition = FormStartPosition.Manual;
		dialog.Bounds = Screen.PrimaryScreen.WorkingArea;
		dialog.Shown += delegate
		{
			try
			{
				steps();
			}
			catch( Exception e )
			{
				failure = ExceptionDispatchInfo.Capture( e );
			}
			if( dialog.DialogResult == DialogResult.None )
				MenuItem( dialog, "Cancel" ).PerformClick();
		};
		DialogResult result = dialog.ShowDialog();
		if( failure != null )
			failure.Throw();
		return result;
	}

	/// <summary>
	/// A new directory under the temporary folder.
	/// </summary>
	public static string NewDirectory()
	{
		return Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) ) ).FullName;
	}

	/// <summary>
	/// Writes a file of that many bytes, last written on 7 March 2024.
	/// </summary>
	public static string MakeFile( string directory, string name, int size )
	{
		string path = Path.Combine( directory, name );
		File.WriteAllBytes( path, new byte[ size ] );
		File.SetLastWriteTime( path, new DateTime( 2024, 3, 7 ) );
		return path;
	}

	public static MenuItem MenuItem( Form form, string text )
	{
		foreach( MenuItem item in form.Menu.MenuItems )
			if( item.Text == text )
				return item;
		throw new ArgumentException( text );
	}

	/// <summary>
	/// Every control of that type on the form, in the order they were added.
	/// </summary>
	public static List<T> Controls<T>( Control parent ) where T : Control
	{
		List<T> found = new List<T>();
		foreach( Control control in parent.Controls )
		{
			if( control is T )
				found.Add( (T) control );
			found.AddRange( Controls<T>( control ) );
		}
		return found;
	}

	/// <summary>
	/// The rows of the dialog's list, each its columns joined by '|'.
	/// </summary>
	public static List<string> Rows( Form dialog )
	{
		List<string> rows = new List<string>();
		foreach( ListViewItem item in Controls<ListView>( dialog )[ 0 ].Items )
		{
			List<string> cells = new List<string>();
			foreach( ListViewItem.ListViewSubItem cell in item.SubItems )
				cells.Add( cell.Text );
			rows.Add( string.Join( "|", cells ).TrimEnd( '|' ) );
		}
		return rows;
	}

	/// <summary>
	/// Taps a dropdown label, then the node of its tree with that text.
	/// </summary>
	public static void Pick( DropdownLabel dropdown, string text )
	{
		Raise( dropdown, "OnClick", EventArgs.Empty );
		TreeView tree = (TreeView) dropdown.DropdownControl.Control;
		Assert.True( tree.Visible );
		Raise( tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs( Find( tree.Nodes, text ), MouseButtons.Left, 1, 0, 0 ) );
	}

	private static TreeNode Find( TreeNodeCollection nodes, string text )
	{
		foreach( TreeNode node in nodes )
		{
			if( node.Text == text )
				return node;
			TreeNode found = Find( node.Nodes, text );
			if( found != null )
				return found;
		}
		return null;
	}

	/// <summary>
	/// Selects and focuses the list's row with that name, as a tap does.
	/// </summary>
	public static ListView Tap( Form dialog, string name )
	{
		ListView list = Controls<ListView>( dialog )[ 0 ];
		ListViewItem item = list.FindItemWithText( name );
		item.Selected = true;
		item.Focused = true;
		return list;
	}

	/// <summary>
	/// Taps the list's row with that name and activates it.
	/// </summary>
	public static void Activate( Form dialog, string name )
	{
		Raise( Tap( dialog, name ), "OnItemActivate", EventArgs.Empty );
	}

	/// <summary>
	/// Clicks the toolbar button at that position: 0 New Folder, 1 Delete, 2 Properties.
	/// </summary>
	public static void ClickToolbar( Form dialog, int button )
	{
		ToolBar toolbar = Controls<ToolBar>( dialog )[ 0 ];
		Raise( toolbar, "OnButtonClick", new ToolBarButtonClickEventArgs( toolbar.Buttons[ button ] ) );
	}

	/// <summary>
	/// Runs the steps on the form with that title once it is shown, such as a dialog that a
	/// click opens and waits for.
	/// </summary>
	public static void WhenShown( string title, Action<Form> steps )
	{
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach( Form form in Application.OpenForms )
			{
				if( form.Text == title && form.Visible )
				{
					timer.Stop();
					steps( form );
					return;
				}
			}
		};
		timer.Start();
	}

	/// <summary>
	/// Calls a control's protected On... method, as the control does on user input.
	/// </summary>
	public static void Raise( Control control, string method, EventArgs args )
	{
		control.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { args.GetType() }, null ).Invoke( control, new object[] { args } );
	}
}
