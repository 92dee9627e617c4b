using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace Zallatix.Windows.Forms
{
		/// <summary>
		/// file system
		/// </summary>
		internal class FileSystemImageList : System.ComponentModel.Component
		{
			/// <summary>
			/// The default constructor creates its own ImageList.
			/// </summary>
			public FileSystemImageList() : this( new ImageList() )
			{
			}
			
			/// <summary>
			/// imagelist to keep the images
			/// </summary>
			protected ImageList _images = null;
			
			/// <summary>
			/// constructor, initialize the imagelist and the file system images.
			/// </summary>
			public FileSystemImageList( ImageList imagelist )
			{
				// LoadImages appends, so the positions used by GetImage and GetImageIndex assume
				// the list starts empty.
				_images = imagelist;
				LoadImages();
			}

			/// <summary>
			/// clean up the images, thus the object is no longer used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				// Exceptions during cleanup are ignored, so Dispose does not throw.
				try
				{
					_images.Images.Clear();
					_images = null;
					base.Dispose( disposing );
				}
				catch( System.Exception )
				{
				}
			}

			/// <summary>
			/// loads the images.
			/// </summary>
			protected void LoadImages()
			{
				// The load order must match FileSystemElement: Device is 0, Card 1,
				// ProtectedFolder 2, Folder 3, ProtectedFile 4 and File 5.
				Assembly assembly = Assembly.GetExecutingAssembly();
				// pretty self explanatory, load the device bitmap, card bitmap, etc.
				_images.Images.Add( new Bitmap( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.Device.gif" ) ) );
				_images.Images.Add( new Bitmap( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.Card.gif" ) ) );
				_images.Images.Add( new Bitmap( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.ProtectedFolder.gif" ) ) );
				_images.Images.Add( new Bitmap( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.Folder.gif" ) ) );
				_images.Images.Add( new Bitmap( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.ProtectedFile.gif" ) ) );
				_images.Images.Add( new Bitmap( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.File.gif" ) ) );
			}

			/// <summary>
			/// gets the imagelist to be assigned to the listview
			/// </summary>
			public ImageList ImageList
			{
				get{ return _images; }
			}

			/// <summary>
			/// looks for the image corresponding to the specified element.
			/// </summary>
			/// <param name="element"></param>
			/// <returns></returns>
			public Image GetImage( FileSystemElement element )
			{
				// Positions mirror the load order. Values outside the enum return null.
				switch( element )
				{
					case FileSystemElement.Device :
						return _images.Images[ 0 ];
					case FileSystemElement.Card :
						return _images.Images[ 1 ];
					case FileSystemElement.ProtectedFolder :
						return _images.Images[ 2 ];
					case FileSystemElement.Folder :
						return _images.Images[ 3 ];
					case FileSystemElement.ProtectedFile :
						return _images.Images[ 4 ];
					case FileSystemElement.File :
						return _images.Images[ 5 ];
					default :
						return null;
				}
			}

			/// <summary>
			/// looks for a particular image corresponding to the specified element.
			/// </summary>
			/// <param name="element"></param>
			/// <returns></returns>
			public int GetImageIndex( FileSystemElement element )
			{
				// Values outside the enum fall back to 5, the File image, whereas GetImage returns
				// null for them.
				switch( element )
				{
					case FileSystemElement.Device :
						return 0;
					case FileSystemElement.Card :
						return 1;
					case FileSystemElement.ProtectedFolder :
						return 2;
					case FileSystemElement.Folder :
						return 3;
					case FileSystemElement.ProtectedFile :
						return 4;
					case FileSystemElement.File :
						return 5;
					default :
						return 5;
				}
			}

			/// <summary>
			/// creates an enum object of type FileSystemElement from the specified index.
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			public static FileSystemElement CreateFileSystemElement( int index )
			{
				// This is the inverse of GetImageIndex. Any index outside 0 to 5 maps to File.
				switch( index )
				{
					case 0 :
						return FileSystemElement.Device;
					case 1 :
						return FileSystemElement.Card;
					case 2 :
						return FileSystemElement.ProtectedFolder;
					case 3 :
						return FileSystemElement.Folder;
					case 4 :
						return FileSystemElement.ProtectedFile;
					case 5 :
						return FileSystemElement.File;
					default :
						return FileSystemElement.File;
				}
			}
		}

		/// <summary>
		/// toolbar
		/// </summary>
		internal class FileSystemToolbarImageList : System.ComponentModel.Component
		{
			public FileSystemToolbarImageList() : this( new ImageList() )
			{
			}
			
			/// <summary>
			/// stores the images
			/// </summary>
			protected ImageList _images = null;
			
			public FileSystemToolbarImageList( ImageList imagelist )
			{
				_images = imagelist;
				LoadImages();
			}
			
			protected override void Dispose(bool disposing)
			{
				base.Dispose (disposing);
			}

			protected void LoadImages()
			{
				Assembly assembly = Assembly.GetExecutingAssembly();

				// Positions follow this order: 0 is NewFolder, 1 is Properties and 2 is Delete.
				_images.Images.Add( new Icon( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.NewFolder.ico" ) ) );
				_images.Images.Add( new Icon( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.Properties.ico" ) ) );
				_images.Images.Add( new Icon( assembly.GetManifestResourceStream( "Zallatix.Windows.Forms.Images.Delete.ico" ) ) );
			}

			/// <summary>
			/// gets the images
			/// </summary>
			public ImageList ImageList
			{
				get{ return _images; }
			}
		}

		/// <summary>
		/// file system elements
		/// </summary>
		internal enum FileSystemElement : int
		{
			/// <summary>
			/// Each value equals its image position in FileSystemImageList. Reordering it requires
			/// the same change in LoadImages and in all three switches.
			/// </summary>
			Device,
			Card,
			ProtectedFolder,
			Folder,
			ProtectedFile,
			File
		}

		/// <summary>
		/// TaggableListViewItem
		/// </summary>
		public class TaggableListViewItem : ListViewItem
		{
			/// <summary>
			/// This Tag hides ListViewItem.Tag rather than overriding it. A value set through a
			/// TaggableListViewItem reference is not seen through a ListViewItem reference, and the
			/// reverse also holds.
			/// </summary>
			private object _tag = null;
		
			/// <summary>
			/// constructor
			/// </summary>
			public TaggableListViewItem()
			{
			}
		
			/// <summary>
			/// constructor, creates a string from the item.
			/// </summary>
			public TaggableListViewItem( string text ) : base( text )
			{
			}

			/// <summary>
			/// constructor, creates a string from array of items.
			/// </summary>
			public TaggableListViewItem( string[] text ) : base( text )
			{
			}

			/// <summary>
			/// gets or sets the object
			/// </summary>
			public object Tag
			{
				get{ return _tag; }
				set{ _tag = value; }
			}
		}

		/// <summary>
		/// creates the listview items of a browser
		/// </summary>
		public interface IBrowserListViewItemFactory
		{
			/// <summary>
			/// determines the headers
			/// </summary>
			System.Windows.Forms.ColumnHeader[] Columns
			{
				get;
			}

			/// <summary>
			/// creates an item in the listview.
			/// </summary>
			/// <param name="data"></param>
			/// <returns></returns>
			TaggableListViewItem CreateListViewItem( object data );
		}
}
