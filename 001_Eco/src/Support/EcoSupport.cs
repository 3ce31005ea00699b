namespace Eco.Support
{
    using System;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Text;

    /// <summary>Small helpers used across the framework.</summary>
    public static class EcoSupport
    {
        /// <summary>Whether two references are the same object (null equals null).</summary>
        public static bool ReferenceEqualsFix(object a, object b)
        {
            return ReferenceEquals(a, b);
        }

        /// <summary>Whether two byte arrays hold the same bytes (null equals null).</summary>
        public static bool ByteArraysAreEqual(object a, object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            Array x = a as Array;
            Array y = b as Array;
            if (x == null || y == null || x.Length != y.Length)
            {
                return false;
            }
            for (int i = 0; i < x.Length; i++)
            {
                if (!Equals(x.GetValue(i), y.GetValue(i)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Joins strings with a separator, wrapping each in a prefix and suffix.</summary>
        public static string SeparateStringCollection(StringCollection strings, string separator, string prefix, string suffix)
        {
            var result = new StringBuilder();
            if (strings == null)
            {
                return string.Empty;
            }
            foreach (string s in strings)
            {
                if (result.Length > 0)
                {
                    result.Append(separator);
                }
                result.Append(prefix).Append(s).Append(suffix);
            }
            return result.ToString();
        }

        /// <summary>The culture of the current thread.</summary>
        public static CultureInfo CurrentCultureInfo
        {
            get { return CultureInfo.CurrentCulture; }
        }

        /// <summary>Parses an integer; the default when the text is no integer.</summary>
        public static int StrToIntDef(string text, int defaultValue)
        {
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        /// <summary>Writes a trace line in a category when the switch is on.</summary>
        public static void TraceLogConditional(BooleanSwitch condition, string message, string category)
        {
            if (condition != null && condition.Enabled)
            {
                Trace.WriteLine(message, category);
            }
        }

        /// <summary>The method of a type (public or not, instance) with the given name and parameters, or null.</summary>
        public static MethodInfo GetMethod(Type type, string name, Type[] parameterTypes)
        {
            return type?.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, parameterTypes, null);
        }
    }
}
