/*
 * Implements further OCL operations as OclOperationBase subclasses, registered through
 * InternalInit and evaluated against Params. They cover pass-through and default-value operations,
 * boolean logic and equality, collection tests and set operations, a checked cast, sorting and SQL
 * LIKE matching. exists, forAll and the order operations read the body's values as a list in
 * argument 1. Sorting pairs each element with its keys in a PlainObject and orders these pairs
 * with a stable insertion pass driven by ObjectComparer. The failed cast raises an
 * EBoldOclRunTimeError carrying Params.pos.
 */
namespace Eco.Internal
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Eco.Internal.Units;
    using Eco.ObjectRepresentation;
    using Eco.Ocl.Support;

    /// <summary>The value of the argument, with its static type dropped to the argument's own.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelp")]
    internal class GenericOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("generic", new IOclType[] { TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Evaluates the same way as undocumentedOcl: the argument goes to the result through
            // TransferOrClone.
            Support.TransferOrClone(Params.Values[0], Params.Result);
        }
    }

    /// <summary>The value of a (derived) member, read-only.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelp")]
    internal class DerivedOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("derived", new IOclType[] { TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Sets a reference to the argument's element on the result, instead of going through
            // TransferOrClone as generic does.
            Params.Result.SetReferenceElement(Params.Values[0].Element);
        }
    }

    /// <summary>The default value of the argument's type (null for objects).</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelp")]
    internal class NullDerivedOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("nullDerived", new IOclType[] { TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Ignores the argument's value; only its static type, through rdmSameTypeAsArg1,
            // decides the result's type.
            Params.Result.SetDefaultValue(Support);
        }
    }

    /// <summary>Whether the body holds for some element.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpExists")]
    internal class ExistsOperation : OclOperationBase
    {
        protected override void Init()
        {
            // Argument 1 is the body, typed Boolean, and is read below as a list of its values.
            InternalInit("exists", new IOclType[] { Support.ListType, Support.BooleanType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection results = ListOf(Params, 1);
            bool found = false;
            // Stops at the first true entry; an empty or null list gives false.
            for (int i = 0; results != null && i < results.Count && !found; i++)
            {
                // Null and non-boolean entries count as false.
                found = results[i].AsObject is bool b && b;
            }
            Support.MakeNewBoolean(Params.Result, found);
        }
    }

    /// <summary>Whether the body holds for every element.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpForAll")]
    internal class ForAllOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("forAll", new IOclType[] { Support.ListType, Support.BooleanType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection results = ListOf(Params, 1);
            bool all = true;
            // Stops at the first entry that is not true, so a single null or non-boolean entry
            // makes the result false; an empty or null list gives true.
            for (int i = 0; results != null && i < results.Count && all; i++)
            {
                all = results[i].AsObject is bool b && b;
            }
            Support.MakeNewBoolean(Params.Result, all);
        }
    }

    /// <summary>Equality (=) of two values of one domain.</summary>
    internal class OperationTypeA : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("=", new IOclType[] { TOclType.AnyType(), TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmBoolean_TypesMustShareDomain);
            // IsInfix registers = as an infix operator, written a = b.
            IsInfix = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Equality is OclValues.Equal applied to the two operand nodes, not C# ==.
            Support.MakeNewBoolean(Params.Result, OclValues.Equal(Params.Values[0], Params.Values[1]));
        }
    }

    /// <summary>Inequality (&lt;&gt;) of two values of one domain.</summary>
    internal class OperationTypeB : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("<>", new IOclType[] { TOclType.AnyType(), TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmBoolean_TypesMustShareDomain);
            IsInfix = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // The exact negation of =, so any pair that = calls equal gives false here.
            Support.MakeNewBoolean(Params.Result, !OclValues.Equal(Params.Values[0], Params.Values[1]));
        }
    }

    /// <summary>if c then a else b endif: the value of a or b.</summary>
    internal class OperationTypeC : OclOperationBase
    {
        protected override void Init()
        {
            // The result's static type is the least common supertype of the two branches.
            InternalInit("if", new IOclType[] { Support.BooleanType, TOclType.AnyType(), TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmLeastCommonSuperTypeArg2Arg3);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Takes index 1 for a true condition and 2 otherwise; only the chosen branch's value
            // is transferred to the result.
            Support.TransferOrClone(Params.Values[Support.GetAsBoolean(Params.Values[0]) ? 1 : 2], Params.Result);
        }
    }

    /// <summary>Boolean negation.</summary>
    internal class OperationTypeD : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("not", new IOclType[] { Support.BooleanType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            Support.MakeNewBoolean(Params.Result, !Support.GetAsBoolean(Params.Values[0]));
        }
    }

    /// <summary>Exclusive or.</summary>
    internal class OperationTypeE : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("xor", new IOclType[] { Support.BooleanType, Support.BooleanType }, Support.BooleanType);
            IsInfix = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // != on two booleans acts as exclusive or: true xor true is false, and true xor false
            // is true.
            Support.MakeNewBoolean(Params.Result, Support.GetAsBoolean(Params.Values[0]) != Support.GetAsBoolean(Params.Values[1]));
        }
    }

    /// <summary>Whether a value is undefined (null).</summary>
    internal class OperationTypeF : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("oclIsUndefined", new IOclType[] { TOclType.AnyType() }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Tests the plain value from ValueOf, so undefined means null; isNull below uses the
            // same test.
            Support.MakeNewBoolean(Params.Result, ValueOf(Params, 0) == null);
        }
    }

    /// <summary>Inclusive or.</summary>
    internal class OperationTypeG : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("or", new IOclType[] { Support.BooleanType, Support.BooleanType }, Support.BooleanType);
            IsInfix = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Both operands already sit in Params.Values; || only skips the second GetAsBoolean
            // call.
            Support.MakeNewBoolean(Params.Result, Support.GetAsBoolean(Params.Values[0]) || Support.GetAsBoolean(Params.Values[1]));
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpimplies")]
    internal class ImpliesOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("implies", new IOclType[] { Support.BooleanType, Support.BooleanType }, Support.BooleanType);
            IsInfix = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Material implication: a false first operand gives true whatever the second is, and
            // only true implies false gives false.
            Support.MakeNewBoolean(Params.Result, !Support.GetAsBoolean(Params.Values[0]) || Support.GetAsBoolean(Params.Values[1]));
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpincludes")]
    internal class IncludesOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("includes", new IOclType[] { Support.ListType, TOclType.AnyType() }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Membership uses OclValues.IndexOf, the same matching as indexOf0.
            Support.MakeNewBoolean(Params.Result, OclValues.IndexOf(ListOf(Params, 0), Params.Values[1].Element) >= 0);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpIntersection")]
    internal class IntersectionOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("intersection", new IOclType[] { Support.ListType, Support.ListType }, OclResultTypeDeduceMethod.CommonType);
            ArgsNeedCommonType = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection first = ListOf(Params, 0);
            IElementCollection second = ListOf(Params, 1);
            IElementCollection result = NewResultList(Params);
            for (int i = 0; first != null && i < first.Count; i++)
            {
                // Keeps first's order, and the check against result drops repeats. So [a, a, b]
                // with [a, c] gives [a], unlike symmetricDifference, which keeps repeats.
                if (OclValues.IndexOf(second, first[i]) >= 0 && OclValues.IndexOf(result, first[i]) < 0)
                {
                    result.Add(first[i]);
                }
            }
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpisEmpty")]
    internal class IsEmptyOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("isEmpty", new IOclType[] { Support.ListType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            // A null list counts as empty.
            Support.MakeNewBoolean(Params.Result, list == null || list.Count == 0);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpNotEmpty")]
    internal class NotEmptyOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("notEmpty", new IOclType[] { Support.ListType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            // The exact opposite of isEmpty, including for a null list.
            Support.MakeNewBoolean(Params.Result, list != null && list.Count > 0);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpisNull")]
    internal class IsNullOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("isNull", new IOclType[] { TOclType.AnyType() }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            Support.MakeNewBoolean(Params.Result, ValueOf(Params, 0) == null);
        }
    }

    /// <summary>The value seen as a type it must conform to; an object of another type is an error.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpOclAsType")]
    internal class OclAsTypeOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("oclAsType", new IOclType[] { TOclType.AnyType(), Support.TypeType }, OclResultTypeDeduceMethod.rdmTypeIsArg2);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElement value = Params.Values[0].Element;
            // Only a value whose known classifier fails ConformsTo is an error. A null element or
            // object, or a value with no classifier, passes through unchanged.
            if (value != null && value.AsObject != null && OclValues.TypeOf(value) != null && !OclValues.TypeOf(value).ConformsTo(Params.Values[1].ClassifierValue))
            {
                // The message gets the position, the value's actual type name and the requested
                // type's name.
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.borteInvalidCast), new object[] { Params.pos, OclValues.TypeOf(value).Name, Params.Values[1].ClassifierValue.Name }, EBoldOCLError.ErrorOptions.None);
            }
            // On success the value goes to the result through TransferOrClone, and rdmTypeIsArg2
            // gives it argument 1's static type.
            Support.TransferOrClone(Params.Values[0], Params.Result);
        }
    }

    /// <summary>The elements sorted by the body's values (keys), smallest first or, descending, largest first.</summary>
    internal abstract class OrderOperationBase : OclOperationBase
    {
        protected abstract string OclName { get; }

        /// <summary>
        /// Only flips the sign of each comparison; the sort itself is the same for every subclass.
        /// </summary>
        protected abstract bool Descending { get; }

        protected override void Init()
        {
            // Argument 1 is the body; its values are the sort keys, read as a list matched to the
            // source by index.
            InternalInit(OclName, new IOclType[] { Support.ListType, TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmArg1AsaSequence);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection source = ListOf(Params, 0);
            IElementCollection keys = ListOf(Params, 1);
            List<PlainObject> items = new List<PlainObject>();
            // Builds one PlainObject per source element, pairing the element (SortObj) with its
            // keys (SortArg).
            for (int i = 0; source != null && i < source.Count; i++)
            {
                PlainObject item = new PlainObject();
                item.SortObj = source[i];
                item.SortArg = new ArrayList();
                // A key that is itself a collection contributes each of its entries, giving
                // several keys compared together; any other key is stored as a single entry.
                if (keys[i] is IElementCollection several)
                {
                    for (int k = 0; k < several.Count; k++)
                    {
                        item.SortArg.Add(several[k]);
                    }
                }
                else
                {
                    item.SortArg.Add(keys[i]);
                }
                items.Add(item);
            }
            ObjectComparer comparer = new ObjectComparer();
            List<PlainObject> sorted = new List<PlainObject>(items);
            // Descending negates every comparison and stability still holds. Keys [3, 1, 3] sort
            // to 1, 3, 3 ascending and to 3, 3, 1 descending, with the two 3s in source order both
            // times.
            MergeSort(sorted, (x, y) => Descending ? -comparer.Compare(x, y) : comparer.Compare(x, y));
            IElementCollection result = NewResultList(Params);
            foreach (PlainObject item in sorted)
            {
                // Only the original elements go to the result; the keys are dropped.
                result.Add(item.SortObj);
            }
        }

        /// <summary>
        /// Insertion sort in place: each element moves left past earlier ones that compare greater,
        /// taking up to n(n-1)/2 comparisons for n elements.
        /// </summary>
        private static void MergeSort(List<PlainObject> list, System.Comparison<PlainObject> compare)
        {
            // A stable sort keeps elements with equal keys in their source order.
            for (int i = 1; i < list.Count; i++)
            {
                PlainObject current = list[i];
                int j = i - 1;
                // The strict > 0 test never moves an element past an equal one.
                while (j >= 0 && compare(list[j], current) > 0)
                {
                    list[j + 1] = list[j];
                    j--;
                }
                list[j + 1] = current;
            }
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelporderby")]
    internal class OrderByOperation : OrderOperationBase
    {
        protected override string OclName => "orderBy";

        protected override bool Descending => false;
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelporderDescending")]
    internal class OrderDescendingOperation : OrderOperationBase
    {
        protected override string OclName => "orderDescending";

        protected override bool Descending => true;
    }

    /// <summary>Sorted by several keys, each ascending unless given as descending.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelporderGeneric")]
    internal class OrderGenericOperation : OrderOperationBase
    {
        protected override string OclName => "orderGeneric";

        /// <summary>
        /// Descending is false, so orderGeneric sorts exactly as orderBy does through the base
        /// class.
        /// </summary>
        protected override bool Descending => false;
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpreject")]
    internal class RejectOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("reject", new IOclType[] { Support.ListType, Support.BooleanType }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Passes false to SelectOperation.Filter; the result keeps the list's static type
            // through rdmSameTypeAsArg1.
            SelectOperation.Filter(this, Params, false);
        }
    }

    /// <summary>Whether a string matches an SQL LIKE pattern (% any run, _ one character).</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSQLLike")]
    internal class SqlLikeOperation : OclOperationBase
    {
        protected virtual string OclName => "sqlLike";

        /// <summary>
        /// Virtual, like OclName, so a subclass can reuse Evaluate under another name and with
        /// other regex options.
        /// </summary>
        protected virtual RegexOptions Options => RegexOptions.None;

        protected override void Init()
        {
            InternalInit(OclName, new IOclType[] { Support.StringType, Support.StringType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            string text = ValueOf(Params, 0) as string;
            string pattern = ValueOf(Params, 1) as string;
            // The LIKE pattern is converted by FixSQLRegExp, and RegexOptions.Singleline is always
            // added so a '.' in the converted pattern also matches newlines. A null string or
            // pattern gives false.
            bool match = text != null && pattern != null && Regex.IsMatch(text, BoldOclSymbolImplementations.FixSQLRegExp(pattern), Options | RegexOptions.Singleline);
            Support.MakeNewBoolean(Params.Result, match);
        }
    }
}
