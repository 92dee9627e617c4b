/*
 * Base form for dialogs that carry a main menu, a toolbar docked at the bottom and a collection of
 * named panels. ShowDialog calls InitializeDialog before showing the form. InitializeDialog wires
 * the toolbar click to the overridable ToolbarButtonClickHandler and replaces the panel
 * collection, so a subclass adds its panels after calling the base InitializeDialog. Title and
 * Text read and write the same caption.
 */
using System.Windows.Forms;

namespace Zallatix.Windows.Forms
{
	public class UncommonDialog : System.Windows.Forms.Form
	{
		#region Fields and Constants
		protected MainMenu _menu;
		protected ToolBar _toolbar;
		protected NamedPanelCollection _panels;
		#endregion

		#region Properties
		public override string Text
		{
			get
			{
				return base.Text;
				
			}
			set
			{
				base.Text = value;
				
			}
		}

		public string Title
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		protected ToolBar DialogToolbar
		{
			get
			{
				return _toolbar;
			}

		}


		protected MainMenu DialogMenu
		{
			get
			{
				return _menu;		
			}
		}

		protected NamedPanelCollection Panels
		{
			get
			{
				return _panels;
				
			}
		}

		#endregion
		#region Event Handlers
		private void Show()
		{
			
		}
			
		#endregion

		#region Public Methods
		
		/// <summary>
		/// This hides Form.ShowDialog, so InitializeDialog runs only when the call is made through
		/// an UncommonDialog-typed reference.
		/// </summary>
		public virtual DialogResult ShowDialog()
		{
			InitializeDialog();
			return base.ShowDialog();
		}
		#endregion

		#region Private Methods
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Empty here; subclasses override it to act on toolbar button clicks.
		/// </summary>
		protected virtual void ToolbarButtonClickHandler(object sender,ToolBarButtonClickEventArgs e)
		{
			// Do Nothing
		}

		/// <summary>
		/// Runs on every ShowDialog call: the click handler is removed before it is added, so it
		/// runs once a click, and the panel collection is replaced.
		/// </summary>
		protected virtual void InitializeDialog()
		{
			_toolbar.ButtonClick -= new ToolBarButtonClickEventHandler(ToolbarButtonClickHandler);
			_toolbar.ButtonClick += new ToolBarButtonClickEventHandler(ToolbarButtonClickHandler);

			// Any panels added before this point are dropped along with the old collection.
			_panels = new NamedPanelCollection();
			
		}
		#endregion

		#region  Construction
		
		public UncommonDialog()
		{
			InitializeComponent();

		}

		private void InitializeComponent()
		{
			this._menu = new MainMenu();
			this._toolbar = new ToolBar();
			this._toolbar.Dock = DockStyle.Bottom;
			this.Controls.Add(_toolbar);
			this.Menu = _menu;
			this.Text = "UncommonDialog";

		}
		#endregion
	}
}
