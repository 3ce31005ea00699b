namespace Eco.Internal
{
    using System;
    using Eco.ObjectRepresentation;
    using Eco.Ocl.Support;

    /// <summary>Equality and order of OCL values, as the operations compare them.</summary>
    internal static class OclValues
    {
        /// <summary>
        /// Whether two values are equal: null equals only null, numbers compare by value whatever
        /// their .NET type, an enumeration literal written #name equals the value of that name.
        /// </summary>
        public static bool Equal(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }
            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDouble(a) == Convert.ToDouble(b);
            }
            if (a is string && b.GetType().IsEnum || b is string && a.GetType().IsEnum)
            {
                return a.ToString() == b.ToString();
            }
            return a.Equals(b);
        }

        /// <summary>Whether the values two slots hold are equal.</summary>
        public static bool Equal(IOclValue a, IOclValue b)
        {
            return Equal(a.Element?.AsObject, b.Element?.AsObject);
        }

        /// <summary>Whether two elements hold equal values.</summary>
        public static bool Equal(IElement a, IElement b)
        {
            return Equal(a?.AsObject, b?.AsObject);
        }

        /// <summary>The position of the first element equal to a value in a collection, or -1.</summary>
        public static int IndexOf(IElementCollection list, IElement value)
        {
            for (int i = 0; list != null && i < list.Count; i++)
            {
                if (Equal(list[i], value))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Orders two values: null first, numbers by value, else by IComparable.</summary>
        public static int Compare(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            }
            return ((IComparable)a).CompareTo(b);
        }

        /// <summary>The type of the value an element holds: an object's own class, else the element's type.</summary>
        public static Eco.UmlRt.IClassifier TypeOf(IElement element)
        {
            IObjectInstance instance = (element as IObject)?.ObjectInstance ?? (element?.AsObject as IObject)?.ObjectInstance;
            return instance?.UmlClass ?? element?.UmlType;
        }

        /// <summary>The support as the OCL service's help, with all the model's standard types.</summary>
        public static TBoldOclSymbolHelp Types(this IOclOperationSupport support)
        {
            return (TBoldOclSymbolHelp)support;
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is double || value is float || value is decimal;
        }
    }
}
