/*
 * Shows a modal form with the name, parent folder, size and three timestamps of whatever
 * PropertyObject holds. The constructor stores the object and builds the controls. ShowDialog then
 * runs InitializeDialog, which registers the three panels by name in a new collection and disables
 * the name box. It next runs ProcessPropertyObject, which copies values from a FileSystemInfo into
 * the labels, and finally shows the form. Panels stays null until the first ShowDialog.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// Summary description for PropertiesDialog.
	/// </summary>
	public class PropertiesDialog : Form
	{
		private object _propertyObject;
		/// <summary>
		/// Null until InitializeDialog runs. After that it holds the panels under the names "Name",
		/// "LocationSize" and "Dates".
		/// </summary>
		private NamedPanelCollection _panels;

		#region Form Controls
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelCreated;
		private System.Windows.Forms.Label labelModified;
		private System.Windows.Forms.Label labelAccessed;
		private System.Windows.Forms.Label labelCreatedDate;
		private System.Windows.Forms.Label labelModifiedDate;
		private System.Windows.Forms.Label labelAccessedDate;
		private System.Windows.Forms.Label labelFileLocation;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelFileSize;
		private System.Windows.Forms.Label labelSize;
		private System.Windows.Forms.Panel panelDates;
		private System.Windows.Forms.Panel panelName;
		private System.Windows.Forms.Panel panelLocationSize;
		protected System.Windows.Forms.MainMenu _menu;
		private System.Windows.Forms.MenuItem menuItem1;
		#endregion

		/// <summary>
		/// gets or sets the object that this dialog applies to.
		/// </summary>
		public object PropertyObject
		{
			get{ return _propertyObject; }
			set{ _propertyObject = value; }
		}

		/// <summary>
		/// gets the collection of panels to display.
		/// </summary>
		public NamedPanelCollection Panels
		{
			get{ return this._panels; }
		}

		/// <summary>
		/// cleans up all used resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Shows this Dialog
		/// </summary>
		/// <returns></returns>
		public DialogResult ShowDialog()
		{
			// The panels are registered and the name box is disabled before the values are filled
			// in and the form appears.
			InitializeDialog();
			this.ProcessPropertyObject();
			return base.ShowDialog();
		}

		/// <summary>
		/// initialize this dialog
		/// </summary>
		protected virtual void InitializeDialog()
		{
			// A new collection is built on every call, so entries from an earlier show are not
			// kept.
			this._panels = new NamedPanelCollection();
			this.Panels.Add( "Name", panelName );
			this.Panels.Add( "LocationSize", panelLocationSize );
			this.Panels.Add( "Dates", panelDates );
			// initialize all components
			this.textBoxName.Enabled = false;
		}

		/// <summary>
		/// Processes the propertyobject by displaying its values
		/// </summary>
		protected virtual void ProcessPropertyObject()
		{
			// Anything that is not a FileSystemInfo, null included, leaves the designer
			// placeholder texts such as "textBox1" and "label1" on screen.
			FileSystemInfo fso = PropertyObject as FileSystemInfo;
			if( fso != null )
			{
				this.textBoxName.Text = fso.Name;
				this.labelFileLocation.Text = Path.GetDirectoryName( fso.FullName );
				// The pattern gives the abbreviated weekday and month, a two-digit day, a
				// four-digit year and a 24-hour time.
				this.labelCreatedDate.Text = fso.CreationTime.ToString( "ddd., MMM. dd, yyyy HH:mm" );
				this.labelModifiedDate.Text = fso.LastWriteTime.ToString( "ddd., MMM. dd, yyyy HH:mm" );
				this.labelAccessedDate.Text = fso.LastAccessTime.ToString( "ddd., MMM. dd, yyyy HH:mm" );
				
				
				// Only a FileInfo has a Length, which is shown as a raw byte count. A directory
				// shows "-folder-" instead.
				if( fso is FileInfo )
					this.labelFileSize.Text = ((FileInfo) fso).Length.ToString();
				else
					this.labelFileSize.Text = "-folder-";
			}
		}

		/// <summary>
		/// constructor, sets the property object to the specified object.
		/// </summary>
		/// <param name="propertyObject"></param>
		public PropertiesDialog( object propertyObject )
		{
			// Stored before the controls exist. It is only read when ShowDialog runs
			// ProcessPropertyObject, so it can still be replaced until then.
			this.PropertyObject = propertyObject;
			InitializeComponent();

		}

		#region Form Designer Code

		private void InitializeComponent()
		{
			this._menu = new MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			// components
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelCreated = new System.Windows.Forms.Label();
			this.labelModified = new System.Windows.Forms.Label();
			this.labelAccessed = new System.Windows.Forms.Label();

			this.labelCreatedDate = new System.Windows.Forms.Label();
			this.labelModifiedDate = new System.Windows.Forms.Label();
			this.labelAccessedDate = new System.Windows.Forms.Label();
			
			this.labelFileSize = new System.Windows.Forms.Label();
			this.labelSize = new System.Windows.Forms.Label();
			
			this.labelFileLocation = new System.Windows.Forms.Label();
			this.labelLocation = new System.Windows.Forms.Label();

			// panels
			this.panelDates = new System.Windows.Forms.Panel();
			this.panelName = new System.Windows.Forms.Panel();
			this.panelLocationSize = new System.Windows.Forms.Panel();
			
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point( 4, 10 );
			this.labelName.Size = new System.Drawing.Size(56, 16);
			this.labelName.Text = "Name:";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point( 64, 4 );
			this.textBoxName.Size = new System.Drawing.Size(172, 22);
			this.textBoxName.Text = "textBox1";
			// 
			// labelCreated
			// 
			this.labelCreated.Location = new System.Drawing.Point( 4, 8 );
			this.labelCreated.Size = new System.Drawing.Size(56, 20);
			this.labelCreated.Text = "Created:";
			this.labelCreated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelModified
			// 
			this.labelModified.Location = new System.Drawing.Point( 4, 32 );
			this.labelModified.Size = new System.Drawing.Size(56, 20);
			this.labelModified.Text = "Modified:";
			this.labelModified.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelAccessed
			// 
			this.labelAccessed.Location = new System.Drawing.Point( 0, 56 );
			this.labelAccessed.Size = new System.Drawing.Size(60, 20);
			this.labelAccessed.Text = "Accessed:";
			this.labelAccessed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCreatedDate
			// 
			this.labelCreatedDate.Location = new System.Drawing.Point( 64, 8 );
			this.labelCreatedDate.Size = new System.Drawing.Size(172, 20);
			this.labelCreatedDate.Text = "label1";
			// 
			// labelModifiedDate
			// 
			this.labelModifiedDate.Location = new System.Drawing.Point( 64, 32 );
			this.labelModifiedDate.Size = new System.Drawing.Size(172, 20);
			this.labelModifiedDate.Text = "label2";
			// 
			// labelAccessedDate
			// 
			this.labelAccessedDate.Location = new System.Drawing.Point( 64, 56 );
			this.labelAccessedDate.Size = new System.Drawing.Size(172, 20);
			this.labelAccessedDate.Text = "label3";
			// 
			// labelFileSize
			// 
			this.labelFileSize.Location = new System.Drawing.Point( 64, 52 );
			this.labelFileSize.Size = new System.Drawing.Size(172, 20);
			this.labelFileSize.Text = "labelSize";
			// 
			// labelSize
			// 
			this.labelSize.Location = new System.Drawing.Point( 4, 52 );
			this.labelSize.Size = new System.Drawing.Size(56, 20);
			this.labelSize.Text = "Size:";
			this.labelSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelFileLocation
			// 
			this.labelFileLocation.Location = new System.Drawing.Point( 64, 8 );
			this.labelFileLocation.Size = new System.Drawing.Size(172, 40);
			this.labelFileLocation.Text = "labelSize";
			// 
			// labelLocation
			// 
			this.labelLocation.Location = new System.Drawing.Point( 4, 8 );
			this.labelLocation.Size = new System.Drawing.Size(56, 20);
			this.labelLocation.Text = "Location:";
			this.labelLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelDates
			// 
			this.panelDates.Controls.Add( labelAccessedDate );
			this.panelDates.Controls.Add( labelModifiedDate );
			this.panelDates.Controls.Add( labelCreatedDate );
			this.panelDates.Controls.Add( labelAccessed );
			this.panelDates.Controls.Add( labelModified );
			this.panelDates.Controls.Add( labelCreated );
			this.panelDates.Location = new System.Drawing.Point(0, 112);
			this.panelDates.Size = new System.Drawing.Size(240, 80);
			// 
			// panelName
			// 
			this.panelName.Controls.Add( textBoxName );
			this.panelName.Controls.Add( labelName );
			this.panelName.Location = new System.Drawing.Point(0, 4);
			this.panelName.Size = new System.Drawing.Size(240, 32);
			// 
			// panelLocationSize
			// 
			this.panelLocationSize.Controls.Add( labelFileLocation );
			this.panelLocationSize.Controls.Add( labelLocation );
			this.panelLocationSize.Controls.Add( labelSize );
			this.panelLocationSize.Controls.Add( labelFileSize );
			this.panelLocationSize.Location = new System.Drawing.Point(0, 36);
			this.panelLocationSize.Size = new System.Drawing.Size(240, 76);
			
			// add panels
			this.Controls.Add( panelLocationSize );
			this.Controls.Add( panelName );
			this.Controls.Add( panelDates );
			
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "OK";
			this.menuItem1.Click += new System.EventHandler( this.menuItem1_Click );
			this._menu.MenuItems.Add( menuItem1 );

			// sets the menu
			this.Menu = this._menu;
			// sets the title

			this.Text = "Properties";
		}

		/// <summary>
		/// Handles the OK menu item by closing the dialog with an OK result.
		/// </summary>
		private void menuItem1_Click( object sender, System.EventArgs e )
		{
			// Setting DialogResult on a modal form closes it, and ShowDialog returns OK.
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
