// A plain stand-in for the Unity engine's UnityScript.Lang.Array, which can't be had here: a list
// of objects that grows when an index past its end is set.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();

		public Array(params object[] items) { this.items.AddRange(items); }

		public int Count { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index)
					items.Add(null);
				items[index] = value;
			}
		}

		public void Add(object item) { items.Add(item); }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
