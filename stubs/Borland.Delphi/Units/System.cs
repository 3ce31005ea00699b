// Stand-in for the Borland.Delphi runtime unit "System" (class Borland.Delphi.Units.System):
// string comparison, char-array helpers, ShortString helpers, the current exception object and
// the resource-string lookups. No resources ship with the repo, so a lookup hands back the key it
// was given.
namespace Borland.Delphi.Units
{
    using global::System;

    /// <summary>The runtime's System unit.</summary>
    public static class System
    {
        /// <summary>The exception being handled.</summary>
        public static object ExceptObject;

        /// <summary>The exception being handled (the name the compiled code uses).</summary>
        public static object __n27183e02080b4dd4d85181a9
        {
            get => ExceptObject;
            set => ExceptObject = value;
        }

        /// <summary>Looks up a resource string; with no resources present, the key itself.</summary>
        public static string LoadResString(Type unit, string key)
        {
            return key;
        }

        /// <summary>Looks up a resource string; with no resources present, the key itself.</summary>
        public static string LoadResourceString(Type unit, string key)
        {
            return LoadResString(unit, key);
        }

        /// <summary>Looks up a resource string; with no resources present, the key itself.</summary>
        public static string GetResourceString(Type unit, string key)
        {
            return LoadResString(unit, key);
        }

        /// <summary>Looks up a resource string; with no resources present, the key itself.</summary>
        public static string Format(Type unit, string key)
        {
            return LoadResString(unit, key);
        }

        /// <summary>Looks up a resource string; with no resources present, the key itself.</summary>
        public static string __n1ed976cf218efd4876055e6d(Type unit, string key)
        {
            return LoadResString(unit, key);
        }

        /// <summary>Compares two strings ignoring ASCII case: negative, zero or positive.</summary>
        public static int CompareText(string s1, string s2)
        {
            return string.Compare(s1 ?? string.Empty, s2 ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Compares two strings ordinally: negative, zero or positive.</summary>
        public static int WStrCmp(string s1, string s2)
        {
            return string.CompareOrdinal(s1 ?? string.Empty, s2 ?? string.Empty);
        }

        /// <summary>A string from a character array (null gives the empty string).</summary>
        public static string AnsiString(char[] chars)
        {
            return chars == null ? string.Empty : new string(chars);
        }

        /// <summary>Copies count elements starting at the 1-based index start into a new array.</summary>
        public static Array CopyArray(Array source, RuntimeTypeHandle elementType, int start, int count)
        {
            Type type = Type.GetTypeFromHandle(elementType);
            int from = Math.Max(start - 1, 0);
            int available = source == null ? 0 : Math.Max(source.Length - from, 0);
            int length = Math.Max(Math.Min(count, available), 0);
            Array result = Array.CreateInstance(type, length);
            if (length > 0)
            {
                Array.Copy(source, from, result, 0, length);
            }
            return result;
        }

        /// <summary>Stores a string of at most maxLength characters as a ShortString buffer.</summary>
        public static void __nf957b88e6f47dace8bdf982e(ref byte[] dest, int maxLength, string value)
        {
            value = value ?? string.Empty;
            int length = Math.Min(Math.Min(value.Length, maxLength), 255);
            if (dest == null || dest.Length < length + 1)
            {
                Array.Resize(ref dest, length + 1);
            }
            dest[0] = (byte)length;
            for (int i = 0; i < length; i++)
            {
                dest[i + 1] = (byte)value[i];
            }
        }

        /// <summary>Copies a ShortString buffer into another.</summary>
        public static void __n09688b0716ad84475c4fbc4d(ref byte[] dest, byte[] source)
        {
            if (source == null)
            {
                return;
            }
            if (dest == null || dest.Length < source.Length)
            {
                Array.Resize(ref dest, source.Length);
            }
            Array.Copy(source, dest, source.Length);
        }
    }
}
