using System;
using System.Collections;
using System.Collections.Specialized;

namespace Zallatix.Collections
{
	/// <summary>
	/// Comparers keyed by display name, readable by index in insertion order or by name.
	/// </summary>
	public class NamedComparerCollection : NameObjectCollectionBase
	{

		public void Add(string name,IComparer comparer)
		{
			this.BaseAdd(name,comparer); 
		}

		public IComparer this[int index]
		{
			get
			{
				return (IComparer)BaseGet(index);
			}
			set
			{
				BaseSet(index,value);
			}
		}

		public IComparer this[string name]
		{
			get
			{
				return (IComparer)BaseGet(name);
			}
			set
			{
				BaseSet(name,value);
			}
		}
	
		public string GetName(IComparer comparer)
		{
			string result = null;
			string[] keys = this.BaseGetAllKeys();
			for(int index = 0; index < keys.Length; index++)
			{
				// Returns the key of the first comparer that equals the argument, or null if none;
				// throws on an entry whose comparer is null. Read by position, as names may repeat.
				if(this[index].Equals(comparer))
				{
					result = keys[index];
					break;
				}
			}
			return result;
		}
	}
}
