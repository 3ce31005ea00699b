/*
 * Evaluates a retrieve condition tree directly against the rows held by a MemoryMapper instead of
 * translating it into a query. Evaluate dispatches on the node type. Literals yield plain values,
 * type nodes resolve to classes, and member nodes read row values through the store. Iterations
 * run their body once per item, and operations evaluate all arguments before applying their
 * meaning. Values flow as plain .NET objects, ObjectContents rows and List<object> collections.
 * The loopValues dictionary is the only mutable state, and it is shared by every nested iteration
 * during one evaluation.
 */
namespace Eco.MemoryPersistenceMapper
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Eco.DataRepresentation;
    using Eco.Internal;
    using Eco.Internal.Units;

    /// <summary>
    /// Evaluates a retrieve condition's light-weight tree on the stored rows: objects are their
    /// rows, collections are lists, and each operation gives its OCL meaning.
    /// </summary>
    internal sealed class StoredConditionEvaluator
    {
        private readonly MemoryMapper store;
        /// <summary>
        /// Holds the current item for each loop variable while Iterate runs its body. Variable
        /// looks here first, so a bound loop variable hides any external value of the same binding.
        /// </summary>
        private readonly Dictionary<TBoldOLWVariableBinding, object> loopValues = new Dictionary<TBoldOLWVariableBinding, object>();

        public StoredConditionEvaluator(MemoryMapper store)
        {
            this.store = store;
        }

        public object Evaluate(TBoldOLWNode node)
        {
            switch (node)
            {
                case TBoldOLWIntLiteral n:
                    return n.IntValue;
                case TBoldOLWFloatLiteral n:
                    return n.FloatValue;
                case TBoldOLWStrLiteral n:
                    return n.StrValue;
                case TBoldOLWDateLiteral n:
                    return n.DateValue;
                case TBoldOLWTimeLiteral n:
                    return n.TimeValue;
                case TBoldOLWEnumLiteral n:
                    return n.Name;
                case TBoldOLWTypeNode n:
                    return store.ClassAt(n.TopSortedIndex);
                case TBoldOLWVariableReference n:
                    return Variable(n.VariableBinding);
                case TBoldOLWListCoercion n:
                    object child = Evaluate(n.Child);
                    // Turns any value into a list: a list passes through, null becomes an empty
                    // list, and any other value becomes a one-item list. For example, a single row
                    // becomes a list holding that row.
                    return child as List<object> ?? (child == null ? new List<object>() : new List<object> { child });
                case TBoldOLWMember n:
                    return Member(n);
                case TBoldOLWIteration n:
                    return Iterate(n);
                case TBoldOLWOperation n:
                    return Operation(n);
            }
            // An unhandled node type ends here, and so does a null node, whose exception then
            // carries a null message.
            throw new NotSupportedException(node?.GetType().Name);
        }

        private object Variable(TBoldOLWVariableBinding binding)
        {
            if (loopValues.TryGetValue(binding, out object value))
            {
                return value;
            }
            // External values given as an ObjectId are looked up as stored rows; any other value
            // is returned unchanged.
            return binding.ExternalVarvalue is ObjectId id ? store.Row(id) : binding.ExternalVarvalue;
        }

        private object Member(TBoldOLWMember n)
        {
            object owner = Evaluate(n.MemberOf);
            // A member of a list is flattened. Multi-valued members add all their entries, null
            // values are dropped, and list items that are not rows are skipped. For example, two
            // rows each holding a two-item list give four items.
            if (owner is List<object> owners)
            {
                var values = new List<object>();
                foreach (ObjectContents row in owners.OfType<ObjectContents>())
                {
                    object value = store.MemberValue(row, n.MemberIndex);
                    if (value is List<object> many)
                    {
                        values.AddRange(many);
                    }
                    else if (value != null)
                    {
                        values.Add(value);
                    }
                }
                return values;
            }
            // A single owner that is not a row, such as null, yields null.
            return owner is ObjectContents single ? store.MemberValue(single, n.MemberIndex) : null;
        }

        private object Iterate(TBoldOLWIteration n)
        {
            // The source must evaluate to a List<object>, or the cast throws. The body in Args[1]
            // is evaluated once per item, with the loop variable bound to that item.
            var source = (List<object>)Evaluate(n.Args[0]);
            var results = new List<KeyValuePair<object, object>>();
            foreach (object item in source)
            {
                loopValues[n.LoopVar] = item;
                results.Add(new KeyValuePair<object, object>(item, Evaluate(n.Args[1])));
            }
            // Dropping the binding after the loop lets later references to the variable fall back
            // to its external value.
            loopValues.Remove(n.LoopVar);
            switch (n.OperationName)
            {
                case "select":
                    // Only a boxed true selects an item. Null and non-boolean results count as
                    // false, so reject keeps those items.
                    return results.Where(r => true.Equals(r.Value)).Select(r => r.Key).ToList();
                case "reject":
                    return results.Where(r => !true.Equals(r.Value)).Select(r => r.Key).ToList();
                case "collect":
                    return results.Select(r => r.Value).ToList();
                case "exists":
                    return results.Any(r => true.Equals(r.Value));
                case "forAll":
                    return results.All(r => true.Equals(r.Value));
                case "orderBy":
                    // Sorting uses Compare, so null keys come first and numbers of mixed types
                    // compare by value. LINQ ordering is stable, so equal keys keep their source
                    // order.
                    return results.OrderBy(r => r.Value, Comparer<object>.Create(Compare)).Select(r => r.Key).ToList();
                case "orderDescending":
                    return results.OrderByDescending(r => r.Value, Comparer<object>.Create(Compare)).Select(r => r.Key).ToList();
            }
            throw new NotSupportedException(n.OperationName);
        }

        private object Operation(TBoldOLWOperation n)
        {
            // All arguments are evaluated before the switch, so and, or and implies never
            // short-circuit: both sides always run.
            var args = new List<object>();
            for (int i = 0; i < n.Args.Count; i++)
            {
                args.Add(Evaluate(n.Args[i]));
            }
            object a = args.Count > 0 ? args[0] : null;
            object b = args.Count > 1 ? args[1] : null;
            switch (n.OperationName)
            {
                case "allInstances":
                    return store.AllOf((Eco.UmlRt.IClass)a);
                case "size":
                    return ((List<object>)a).Count;
                case "isEmpty":
                    return ((List<object>)a).Count == 0;
                case "notEmpty":
                    return ((List<object>)a).Count > 0;
                case "first":
                    return ((List<object>)a).FirstOrDefault();
                case "last":
                    return ((List<object>)a).LastOrDefault();
                case "includes":
                    return ((List<object>)a).Any(x => Same(x, b));
                case "isNull":
                    return a == null;
                case "=":
                    return Same(a, b);
                case "<>":
                    return !Same(a, b);
                case "<":
                    return Compare(a, b) < 0;
                case ">":
                    return Compare(a, b) > 0;
                case "<=":
                    return Compare(a, b) <= 0;
                case ">=":
                    return Compare(a, b) >= 0;
                case "and":
                    // Any operand that is not a boxed true counts as false, null included.
                    return true.Equals(a) && true.Equals(b);
                case "or":
                    return true.Equals(a) || true.Equals(b);
                case "xor":
                    return true.Equals(a) != true.Equals(b);
                case "implies":
                    return !true.Equals(a) || true.Equals(b);
                case "not":
                    return !true.Equals(a);
                case "+":
                    // If either side is a string, the operands are concatenated, and null converts
                    // to an empty string. For example, "a" + 1 gives "a1", while 1 + 2 gives the
                    // int 3.
                    return a is string || b is string ? (object)(Convert.ToString(a) + Convert.ToString(b)) : Arithmetic(a, b, (x, y) => x + y);
                case "-":
                    // With a single argument this is negation, computed as 0 - a, so an int stays
                    // an int.
                    return args.Count == 1 ? Arithmetic(0, a, (x, y) => x - y) : Arithmetic(a, b, (x, y) => x - y);
                case "*":
                    return Arithmetic(a, b, (x, y) => x * y);
                case "/":
                    // Division always works in double, so 7 / 2 gives 3.5. A zero divisor gives
                    // infinity or NaN rather than an exception.
                    return Convert.ToDouble(a) / Convert.ToDouble(b);
                case "sqlLike":
                    // Yields false unless both sides are strings. The SQL pattern is converted to
                    // a regular expression, and Singleline lets a dot match newlines.
                    return a is string text && b is string pattern && Regex.IsMatch(text, BoldOclSymbolImplementations.FixSQLRegExp(pattern), RegexOptions.Singleline);
                case "length":
                    // A non-string operand yields null rather than a length.
                    return (a as string)?.Length;
                case "toLower":
                    return (a as string)?.ToLower(CultureInfo.CurrentCulture);
                case "toUpper":
                    return (a as string)?.ToUpper(CultureInfo.CurrentCulture);
            }
            throw new NotSupportedException(n.OperationName);
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is double || value is float || value is decimal;
        }

        /// <summary>
        /// Computes in decimal and then picks the result type. If either side is double or float
        /// the result is double, else decimal if either side is decimal, else int. For example, 2.5
        /// + 1 gives 3.5 as a double and 3 * 4 gives 12 as an int. An int result out of range
        /// throws OverflowException on the cast.
        /// </summary>
        private static object Arithmetic(object a, object b, Func<decimal, decimal, decimal> op)
        {
            decimal result = op(Convert.ToDecimal(a), Convert.ToDecimal(b));
            if (a is double || b is double || a is float || b is float)
            {
                return (double)result;
            }
            return a is decimal || b is decimal ? (object)result : (int)result;
        }

        /// <summary>
        /// Numbers are equal by value, so int 1 equals double 1.0. Rows are equal when their
        /// ObjectId keys match. Everything else falls back to Equals.
        /// </summary>
        private static bool Same(object a, object b)
        {
            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDecimal(a) == Convert.ToDecimal(b);
            }
            if (a is ObjectContents x && b is ObjectContents y)
            {
                return Equals(x.ObjectId.Key, y.ObjectId.Key);
            }
            if ((a is Enum && b is string) || (a is string && b is Enum))
            {
                // An enum literal stands as its name.
                return a.ToString() == b.ToString();
            }
            return Equals(a, b);
        }

        private static int Compare(object a, object b)
        {
            // Numbers of any mixed type are compared by value as decimals.
            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            }
            if (a == null || b == null)
            {
                // Null sorts before any non-null value, and two nulls are equal.
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            // Strings compare ordinally, so "Z" sorts before "a". The other side must then also be
            // a string, and any other value must implement IComparable.
            return a is string s ? string.CompareOrdinal(s, (string)b) : ((IComparable)a).CompareTo(b);
        }
    }
}
