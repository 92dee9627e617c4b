using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// Summary description for SaveFileBrowser.
	/// </summary>
	public class SaveFileBrowser : OpenFileBrowser
	{ 
		// the Filename panel
		#region File Name Panel
		/// <summary>
		/// Panel containing the filename control
		/// </summary>
		protected System.Windows.Forms.Panel panelFileName;
		/// <summary>
		/// the Name label
		/// </summary>
		protected System.Windows.Forms.Label labelName;

		/// <summary>
		/// the Filename textbox
		/// </summary>
		protected System.Windows.Forms.TextBox textBoxFilename;
		#endregion

		/// <summary>
		/// stores whether the prompt is going to be displayed for conformation
		/// </summary>
		protected bool _overwritePrompt;
		
		/// <summary>
		/// stores whether an extension was added to the file name
		/// </summary>
		protected bool _addExtension;

		/// <summary>
		/// constructor
		/// </summary>
		public SaveFileBrowser()
		{
			InitializeComponent();

			this._overwritePrompt = true;
			this._addExtension = false;
			// Saving needs a typed name, so a single tap does not close the dialog.
			SingleClickSelection = false;
		}

		/// <summary>
		/// indicates whether a valid extension should be added to the filename
		/// </summary>
		public virtual bool AddExtension
		{
			get{ return this._addExtension; }
			set{ this._addExtension = value; }
		}

		/// <summary>
		/// the file name the user wants to save
		/// </summary>
		public override string FileName
		{
			get
			{
				// When no extension is present, the mask minus its first character is appended and
				// stored. With the mask "*.txt", "report" becomes "report.txt", and later reads
				// see the stored result.
				if( _filename != null && AddExtension && Path.GetExtension( _filename ).Length == 0 )
					_filename += this.FileMask.Substring( 1 );
				return _filename;
			}
			set{ this._filename = value; }
		}

		/// <summary>
		/// initializes this dialog
		/// </summary>
		protected override void InitializeDialog()
		{
			// This runs after the base method, so the filter panel also moves down by the name
			// panel's height. The result from the top is file name, then filter, then the
			// remaining panels. A later show finds the panels moved already.
			int height = Panels == null ? panelFileName.Height : 0;
			base.InitializeDialog ();
			foreach( string key in Panels.Keys )
			{
				Panel panel = Panels[ key ];
				panel.Location = new Point( panel.Location.X, panel.Location.Y + height );
			}
			Panel panel2 = Panels["Display"];
			panel2.Size = new Size( panel2.Size.Width, panel2.Size.Height - height );
			this.ListView.Size = panel2.Size;
			this.Panels.Add( "FileName", this.panelFileName );
		}

		/// <summary>
		/// overriden method whenever a file or folder is selected.
		/// </summary>
		/// <param name="item"></param>
		protected override void FileSystemContentSelected( TaggableListViewItem item )
		{
			// Setting the text first fires TextChanged, which builds FileName from the current
			// directory before the base method runs.
			object tag = item.Tag;
			FileInfo file = tag as FileInfo;
			if( file != null )
				this.textBoxFilename.Text = file.Name;
			base.FileSystemContentSelected (item);
		}

		#region Events
		private void FilenameTextBox_TextChanged( object sender, System.EventArgs e )
		{
			// add the current path and whatever the string is in the textbox.
			string directory = CurrentDirectory.FullName;
			// The separator is added only when missing, so a root path that already ends in one
			// does not get it doubled.
			if( !directory.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
				directory += Path.DirectorySeparatorChar;
			this.FileName = directory + textBoxFilename.Text;
		}
		#endregion

		#region Form Designer Code
		/// <summary>
		/// Initialize all components
		/// </summary>
		private void InitializeComponent()
		{
			#region filename
			// filter panel
			this.panelFileName = new System.Windows.Forms.Panel();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxFilename = new System.Windows.Forms.TextBox();

			this.panelFileName.Controls.Add( labelName );
			this.panelFileName.Controls.Add( textBoxFilename );
			this.panelFileName.BackColor = System.Drawing.Color.Silver;
			this.panelFileName.Location = new System.Drawing.Point( 0, 0 );
			this.panelFileName.Size = new System.Drawing.Size( 240, 26 );
			this.labelName.Location = new System.Drawing.Point( 4, 10 );
			this.labelName.Size = new System.Drawing.Size( 48, 16 );
			this.labelName.Text = "Name:";
			
			this.textBoxFilename.Location = new System.Drawing.Point( 54, 4 );
			this.textBoxFilename.Size = new System.Drawing.Size( 180, 20 );
			this.textBoxFilename.Text = "";
			this.textBoxFilename.TextChanged += new System.EventHandler( this.FilenameTextBox_TextChanged );

			#endregion

			this.Controls.Add( this.panelFileName );
		}
		#endregion
	}
}
