/*
 * Registers four comparers under the names Name, Date, Type and Size, in that order, so index 0 is
 * the name comparer. Each comparer casts both arguments first. A value that fails the cast counts
 * as null, nulls sort first, and two nulls compare equal.
 */
using System;
using System.IO;
using System.Collections;
using Zallatix.Collections;

namespace Zallatix.Windows.Forms
{
	public class FileSystemComparerCollection : NamedComparerCollection
	{
		#region Constructors
		public FileSystemComparerCollection()
		{
			Add("Name",new FileNameComparer());
			Add("Date",new FileLastWriteTimeComparer());
			Add("Type",new FileExtensionComparer());
			Add("Size",new FileSizeComparer());
		}

		#endregion

		#region Embedded Classes
		/// <summary>
		/// Names are compared with string.CompareTo, which follows the current culture.
		/// </summary>
		public class FileNameComparer : IComparer
		{
			public int Compare (object x, object y)
			{
				FileSystemInfo dx = x as FileSystemInfo;
				FileSystemInfo dy = y as FileSystemInfo;
				if(dx == null && dy == null) return 0;
				if(dx == null) return -1;
				if(dy == null) return 1;
				return dx.Name.CompareTo(dy.Name);
			}
	
		}
		public class FileLastWriteTimeComparer : IComparer
		{
			public int Compare (object x, object y)
			{
				FileSystemInfo dx = x as FileSystemInfo;
				FileSystemInfo dy = y as FileSystemInfo;
				if(dx == null && dy == null) return 0;
				if(dx == null) return -1;
				if(dy == null) return 1;
				return dx.LastWriteTime.CompareTo(dy.LastWriteTime);
			}
		}
		/// <summary>
		/// Accepts only FileInfo, so a DirectoryInfo counts as null and sorts ahead of every file.
		/// The Size comparer behaves the same way.
		/// </summary>
		public class FileExtensionComparer : IComparer
		{
			public int Compare (object x, object y)
			{
				FileInfo dx = x as FileInfo;
				FileInfo dy = y as FileInfo;
				if(dx == null && dy == null) return 0;
				if(dx == null) return -1;
				if(dy == null) return 1;
				return dx.Extension.CompareTo(dy.Extension);
			}
		}
		public class FileSizeComparer : IComparer
		{
			public int Compare (object x, object y)
			{
				FileInfo dx = x as FileInfo;
				FileInfo dy = y as FileInfo;
				if(dx == null && dy == null) return 0;
				if(dx == null) return -1;
				if(dy == null) return 1;
				return dx.Length.CompareTo(dy.Length);
			}
		}

		#endregion

	}

}
