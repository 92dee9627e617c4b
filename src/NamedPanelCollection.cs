using System.Collections.Specialized;

namespace Zallatix.Windows.Forms
{
	/// <summary>
	/// NamedPanelCollection
	/// </summary>
	public class NamedPanelCollection : NameObjectCollectionBase
	{
		/// <summary>
		/// Adds a Panel object to the collection
		/// </summary>
		/// <param name="name"></param>
		/// <param name="panel"></param>
		public void Add( string name, System.Windows.Forms.Panel panel )
		{
			// BaseAdd allows duplicate names. A lookup by name returns the first entry with that
			// name.
			BaseAdd( name, panel );
		}

		/// <summary>
		/// Gets or Sets an item by index
		/// </summary>
		public System.Windows.Forms.Panel this[ int index ]
		{
			get{ return (System.Windows.Forms.Panel) BaseGet( index ); }
			set{ BaseSet( index, value ); }
		}

		/// <summary>
		/// Gets or Sets an item by name
		/// </summary>
		public System.Windows.Forms.Panel this[ string name ]
		{
			// An unknown name returns null.
			get{ return (System.Windows.Forms.Panel) BaseGet( name ); }
			set{ BaseSet( name, value ); }
		}
	}
}
