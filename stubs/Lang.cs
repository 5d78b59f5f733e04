// Stand-in for the UnityScript and Boo runtime classes that the scripts use (not those runtimes).
using System.Collections;
using System.Linq;

namespace UnityScript.Lang
{
	// A JavaScript-style list: reading past the end gives null, writing past it grows the list.
	public class Array : ArrayList
	{
		public Array(params object[] items) : base(items) { }
		public int length => Count;

		public override object this[int index]
		{
			get => index < Count ? base[index] : null;
			set
			{
				while (Count <= index) Add(null);
				base[index] = value;
			}
		}

		public void Push(object item) { Add(item); }

		public object Pop()
		{
			object last = this[Count - 1];
			RemoveAt(Count - 1);
			return last;
		}

		public string Join(string separator) => string.Join(separator, this.Cast<object>());
		public override string ToString() => Join(",");
	}
}

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}
