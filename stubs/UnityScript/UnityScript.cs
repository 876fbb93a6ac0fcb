// Stand-in for the UnityScript runtime's JavaScript-like Array, which two converted scripts hold.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>A list like JavaScript's: its length can be set, and writing past the end grows it.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public int length
		{
			get { return items.Count; }
			set
			{
				while (items.Count < value) items.Add(null);
				if (items.Count > value) items.RemoveRange(value, items.Count - value);
			}
		}

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				if (index >= length) length = index + 1;
				items[index] = value;
			}
		}

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
