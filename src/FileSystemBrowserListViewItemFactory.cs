/*
 * Turns FileInfo and DirectoryInfo objects into list rows and supplies three matching column
 * headers: Name, Date and Size. A file row gets its last-write date as a short date and a compact
 * size string. Every item is tagged with the object it was made from, whatever its type.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Zallatix.Windows.Forms
{
	public class FileSystemBrowserListViewItemFactory : IBrowserListViewItemFactory
	{

		private ColumnHeader[] _columns;
		private ColumnHeader _columnName;
		private ColumnHeader _columnDate;
		private ColumnHeader _columnSize;

		public FileSystemBrowserListViewItemFactory()
		{
			// The three column widths, 120, 65 and 55, add up to 240.
			_columns = new ColumnHeader[3];
			_columnName = new ColumnHeader();
			_columnDate = new ColumnHeader();
			_columnSize = new ColumnHeader();
			
			_columnName.Text = "Name";
			_columnName.Width = 120;
			_columns[0] = _columnName;

			_columnDate.Text = "Date";
			_columnDate.Width = 65;
			_columns[1] = _columnDate;

			_columnSize.Text = "Size";
			_columnSize.Width = 55;
			_columns[2] = _columnSize;

		}

		public ColumnHeader[] Columns
		{
			get
			{
				return _columns;
			}

		}

		/// <summary>
		/// Creates a "TaggableListViewItem" with the given data.
		/// </summary>
		/// <param name="data">The data to be displayed.</param>
		/// <returns>A ListViewItem that represents the given data object.</returns>
		public TaggableListViewItem CreateListViewItem(object data)
		{
			FileInfo  file;
			DirectoryInfo dir;
			TaggableListViewItem item = new TaggableListViewItem();

			if (data is FileInfo)
			{
				file = data as FileInfo;
				long filesize = file.Length;
				item.Text = file.Name;
			
				item.SubItems.Add(file.LastWriteTime.ToString("MM/dd/yy"));
				item.SubItems.Add(this.MakeFileSize(filesize));
			}

			// A directory gets two empty cells, so its row has one cell for each of the three
			// columns. Data of any other type gets no extra cells but is still tagged.
			if (data is DirectoryInfo)
			{
				dir = data as DirectoryInfo;
				item.Text = dir.Name;
				item.SubItems.Add(string.Empty);
				item.SubItems.Add(string.Empty);
			}
			item.Tag = data;

			
			
			return item;
		}

		/// <summary>
		/// Keeps the first three decimal digits of the byte count, without rounding. It inserts a
		/// point according to the digit count and picks the unit from groups of three digits. For
		/// example, 999 gives 999B, 1234 gives 1.23K, 56789 gives 56.7K, 123456 gives 123K and
		/// 1234567 gives 1.23M.
		/// </summary>
		private string MakeFileSize(long filesize)
		{
			int numDigits;
			string filestring = filesize.ToString();
			numDigits = filestring.Length;
			string size = numDigits < 4 ? filestring : filestring.Substring(0,3);
			string localization = numDigits < 4 ? "B" : numDigits < 7 ?"K" : numDigits < 10 ? "M" : "G";
			switch (numDigits)
			{
				case 4:
				case 7:
				case 10:
				case 13:
					size = size.Insert(1,".");
					break;
				case 5:
				case 8:
				case 11:
				case 14:
					size = size.Insert(2,".");
					break;
			}
			size = size + localization;
			return size;
		}
	}
}
