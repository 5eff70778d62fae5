// Stands in for Boo.Lang.Runtime.RuntimeServices of the Boo runtime: the equality, string
// addition and unboxing conversions that compiled UnityScript calls for untyped values.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Equal when the same object, when both are numbers of equal value (whatever their
		// types, so a boxed int equals a float of the same value), else by Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			if (lhs == null || rhs == null)
				return false;
			TypeCode l = Type.GetTypeCode(lhs.GetType());
			TypeCode r = Type.GetTypeCode(rhs.GetType());
			if (IsNumber(l) && IsNumber(r))
			{
				IFormatProvider inv = CultureInfo.InvariantCulture;
				if (l == TypeCode.Single || l == TypeCode.Double || r == TypeCode.Single || r == TypeCode.Double)
					return Convert.ToDouble(lhs, inv) == Convert.ToDouble(rhs, inv);
				return Convert.ToDecimal(lhs, inv) == Convert.ToDecimal(rhs, inv);
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static int UnboxInt32(object value)
		{
			return ((IConvertible)value).ToInt32(CultureInfo.InvariantCulture);
		}

		public static float UnboxSingle(object value)
		{
			return ((IConvertible)value).ToSingle(CultureInfo.InvariantCulture);
		}

		static bool IsNumber(TypeCode code)
		{
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}
	}
}
