// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices): the conversions, unboxing
// and loose equality that compiled UnityScript code calls.
using System;
using System.Globalization;
using System.Linq;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Converts a value to the type asked for: a UnityScript Array to or from a typed array, anything to string.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (toType == typeof(UnityScript.Lang.Array) && value is System.Array a) return new UnityScript.Lang.Array(a);
            if (toType == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (toType.IsArray && value is System.Collections.IEnumerable items)
            {
                object[] list = items.Cast<object>().ToArray();
                System.Array typed = System.Array.CreateInstance(toType.GetElementType(), list.Length);
                for (int i = 0; i < list.Length; i++) typed.SetValue(Convert.ChangeType(list[i], toType.GetElementType(), CultureInfo.InvariantCulture), i);
                return typed;
            }
            return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
        }

        public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value, CultureInfo.InvariantCulture); }

        public static int UnboxInt32(object value) { return value is float || value is double ? (int)Convert.ToDouble(value) : Convert.ToInt32(value, CultureInfo.InvariantCulture); }

        public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }

        /// <summary>Equality across boxed number types (1 equals 1.0f), else Equals.</summary>
        public static bool EqualityOperator(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
            return a.Equals(b);
        }
    }
}
