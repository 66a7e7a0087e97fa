// Stand-in for the Boo / UnityScript runtime members that the decompiled UnityScript code calls
// (Boo.Lang.Runtime.RuntimeServices, Boo.Lang.ICallable, UnityScript.Lang.Array and
// UnityRuntimeServices): dynamic addition, equality, coercion and enumeration as Boo does them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's "+" on a string and anything else: concatenation of their text.
		public static string op_Addition(string a, object b) { return a + b; }
		public static string op_Addition(string a, string b) { return a + b; }

		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null) return a == null && b == null;
			return a.Equals(b);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

		// Boo's array set-up for a literal: the array as it is.
		public static object[] SetupArray(object[] items) { return items; }
	}
}

namespace UnityScript.Lang
{
	public class Array { }

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			return obj is IEnumerable ? ((IEnumerable)obj).GetEnumerator() : new object[] { obj }.GetEnumerator();
		}
	}
}
