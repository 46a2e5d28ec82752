// Stands in for the Boo/UnityScript runtime that the scripts call: Boo.Lang.Runtime.RuntimeServices and UnityScript.Lang.UnityBuiltins.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + Text(rhs); }
		public static string op_Addition(object lhs, string rhs) { return Text(lhs) + rhs; }

		static string Text(object o)
		{
			if (o is float) return ((float)o).ToString("G7", CultureInfo.InvariantCulture);
			if (o is double) return ((double)o).ToString("G15", CultureInfo.InvariantCulture);
			return Convert.ToString(o, CultureInfo.InvariantCulture) ?? "";
		}

		static bool IsNumber(object o)
		{
			TypeCode c = Convert.GetTypeCode(o);
			return c >= TypeCode.SByte && c <= TypeCode.Decimal && !(o is Enum);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			MethodInfo op = Operator(value.GetType(), "op_Implicit", toType, value) ?? Operator(toType, "op_Implicit", toType, value)
				?? Operator(value.GetType(), "op_Explicit", toType, value) ?? Operator(toType, "op_Explicit", toType, value);
			if (op != null) return op.Invoke(null, new object[] { value });
			if (value is IConvertible && (toType.IsPrimitive || toType == typeof(decimal) || toType == typeof(string)))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (lhs is decimal || rhs is decimal) return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			MethodInfo op = (lhs == null ? null : Operator(lhs.GetType(), "op_Equality", typeof(bool), lhs, rhs))
				?? (rhs == null ? null : Operator(rhs.GetType(), "op_Equality", typeof(bool), lhs, rhs));
			if (op != null) return (bool)op.Invoke(null, new object[] { lhs, rhs });
			return lhs != null && lhs.Equals(rhs);
		}

		static MethodInfo Operator(Type owner, string name, Type result, params object[] args)
		{
			foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
			{
				if (m.Name != name || m.ReturnType != result) continue;
				ParameterInfo[] p = m.GetParameters();
				if (p.Length != args.Length) continue;
				int i = 0;
				while (i < p.Length && Fits(p[i].ParameterType, args[i])) i++;
				if (i == p.Length) return m;
			}
			return null;
		}

		static bool Fits(Type t, object o)
		{
			return o == null ? !t.IsValueType || Nullable.GetUnderlyingType(t) != null : t.IsInstanceOfType(o);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(float value) { return (int)value; }
	}
}
