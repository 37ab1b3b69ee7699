// Stand-in for the UnityScript runtime (Boo.Lang and UnityScript.Lang), which no registry serves:
// only the members that the game's scripts compiled from UnityScript call.
using System;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object lhs, string rhs) => Convert.ToString(lhs, System.Globalization.CultureInfo.InvariantCulture) + rhs;

		public static string op_Addition(string lhs, object rhs) => lhs + Convert.ToString(rhs, System.Globalization.CultureInfo.InvariantCulture);

		// Numbers are equal by value whatever their boxed type; anything else by Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return Equals(lhs, rhs);
		}

		public static float UnboxSingle(object value) => Convert.ToSingle(value);

		public static int UnboxInt32(object value) => Convert.ToInt32(value);
	}
}

namespace UnityScript.Lang
{
	// A list of any values that grows when an index past its end is set.
	public class Array
	{
		private readonly List<object> items = new List<object>();

		public int length => items.Count;

		public object this[int index]
		{
			get => items[index];
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void sort() => items.Sort(System.Collections.Comparer.Default.Compare);
	}
}
