/*
 * Evaluates built-in OCL operations: SQL-style string matching, string conversions, filtering,
 * sizing and joining lists, converting between collection kinds, indexing, listing names related
 * to a type, and class extents. Each Init registers the OCL name, the argument types, and either a
 * fixed result type or a rule for deducing it; Evaluate then reads Params.Values and fills
 * Params.Result. Operations that build a new list create it as a variable of the result's OCL type
 * and make it the owned result before filling it. Operations that return existing elements set a
 * reference instead. The helpers TypeNames, ListAdd and ListAt are shared by several operations,
 * and the time-based operations answer only the current time, given as int.MaxValue.
 */
namespace Eco.Internal
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Eco.Internal.Units;
    using Eco.ObjectRepresentation;
    using Eco.Ocl.Support;
    using Eco.UmlRt;

    internal partial class SqlLikeCaseInsensitiveOperation
    {
        protected override void Init()
        {
            InternalInit("sqlLikeCaseInsensitive", new IOclType[] { Support.StringType, Support.StringType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            string text = ValueOf(Params, 0) as string;
            string pattern = ValueOf(Params, 1) as string;
            // A null text or pattern gives false rather than an error. FixSQLRegExp turns the
            // pattern into a regular expression, which is matched ignoring case. Singleline lets
            // '.' in that expression also match line breaks.
            bool match = text != null && pattern != null && Regex.IsMatch(text, BoldOclSymbolImplementations.FixSQLRegExp(pattern), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Support.MakeNewBoolean(Params.Result, match);
        }
    }

    internal partial class SelectOperation
    {
        protected override void Init()
        {
            InternalInit("select", new IOclType[] { Support.ListType, Support.BooleanType }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // A keep value of true retains the elements whose body value is true.
            Filter(this, Params, true);
        }

        /// <summary>The elements (slot 0) whose body value (slot 1) is the given boolean.</summary>
        internal static void Filter(OclOperationBase op, IOclOperationParameters Params, bool keep)
        {
            IElementCollection source = op.Support.GetAsList(Params.Values[0]);
            IElementCollection results = op.Support.GetAsList(Params.Values[1]);
            // The list is created and owned by the result before it is filled, so a null source
            // still yields an empty list of the right type.
            IElementCollection list = (IElementCollection)op.Support.CreateNewVariable(Params.Result.OclType);
            Params.Result.SetOwnedElement(list);
            for (int i = 0; source != null && i < source.Count; i++)
            {
                // Slot 1 holds one body value per source element at the same index, so it must
                // have at least source.Count entries. A null or non-boolean body value counts as
                // false; for example, with keep false, elements whose body is null are kept.
                if ((results[i].AsObject is bool b && b) == keep)
                {
                    list.Add(source[i]);
                }
            }
        }
    }

    internal partial class SizeOperation
    {
        protected override void Init()
        {
            InternalInit("size", new IOclType[] { Support.ListType }, Support.Types().IntegerType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // A null or non-list argument has size 0.
            SetResult(Params, ListOf(Params, 0)?.Count ?? 0);
        }
    }

    internal partial class UnionOperation
    {
        protected override void Init()
        {
            InternalInit("union", new IOclType[] { Support.ListType, Support.ListType }, OclResultTypeDeduceMethod.CommonType);
            // Both lists must share a common type, which also becomes the result type.
            ArgsNeedCommonType = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection result = NewResultList(Params);
            // Adds the first list's elements, then the second's, keeping duplicates and order: the
            // union of (1,2) and (2,3) gives (1,2,2,3). A null argument contributes nothing.
            for (int arg = 0; arg < 2; arg++)
            {
                IElementCollection list = ListOf(Params, arg);
                for (int i = 0; list != null && i < list.Count; i++)
                {
                    result.Add(list[i]);
                }
            }
        }
    }

    internal partial class ModifiedSinceTimeStampOperation
    {
        protected override void Init()
        {
            InternalInit("modifiedSinceTimeStamp", new IOclType[] { Support.ListType, Support.Types().IntegerType }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        /// <summary>Only a persistence mapper can answer this; in memory it is an error.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // Raises the error whatever the arguments are; the error carries only the call's
            // position.
            throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boertModifiedSinceTimeStampOnlyAllowedInPS), new object[] { Params.pos }, EBoldOCLError.ErrorOptions.None);
        }
    }

    internal abstract partial class StringOperationBase
    {
        protected abstract string OclName { get; }

        protected abstract object Apply(string value);

        protected virtual IOclType ResultType()
        {
            return Support.StringType;
        }

        protected override void Init()
        {
            // Init calls the virtual ResultType, so an override changes the registered result
            // type. Length uses this to register an integer result instead of a string.
            InternalInit(OclName, new IOclType[] { Support.StringType }, ResultType());
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            string value = ValueOf(Params, 0) as string;
            // A null or non-string input gives a null result, and Apply is never called with null.
            SetResult(Params, value == null ? null : Apply(value));
        }
    }

    internal partial class LengthOperation
    {
        protected override string OclName => "length";

        protected override IOclType ResultType()
        {
            return Support.Types().IntegerType;
        }

        protected override object Apply(string value)
        {
            // Counts UTF-16 code units, so a character outside the Basic Multilingual Plane counts
            // as 2.
            return value.Length;
        }
    }

    internal partial class ToLowerOperation
    {
        protected override string OclName => "toLower";

        protected override object Apply(string value)
        {
            // Follows the current culture, so the result can differ between machines; under
            // Turkish, 'I' lowercases to a dotless i. The same holds for toUpper.
            return value.ToLower(CultureInfo.CurrentCulture);
        }
    }

    internal partial class ToUpperOperation
    {
        protected override string OclName => "toUpper";

        protected override object Apply(string value)
        {
            return value.ToUpper(CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The objects of a class as they were at a time; only the current time can be answered in memory.</summary>
    internal partial class AllInstancesAtTimeOperation
    {
        protected override void Init()
        {
            InternalInit("allInstancesAtTime", new IOclType[] { Support.TypeType, Support.Types().IntegerType }, OclResultTypeDeduceMethod.rdmClassAllInstances);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IClass umlClass = Params.Values[0].ClassifierValue as IClass;
            object time = ValueOf(Params, 1);
            // Only int.MaxValue, meaning now, can be answered from memory. Any other time, a
            // non-class argument or a missing extent service raises the error.
            if (umlClass == null || Support.ExtentService == null || !(time is int t && t == int.MaxValue))
            {
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boertAllInstancesAtTimeOnlyOnClasses), new object[] { Params.pos }, EBoldOCLError.ErrorOptions.None);
            }
            // Returns the live extent of the class by reference, not a copy.
            Params.Result.SetReferenceElement(Support.ExtentService.AllInstances(umlClass));
        }
    }

    /// <summary>The objects of a class held in memory (every object of the space is).</summary>
    internal partial class AllLoadedObjectsOperation
    {
        protected override void Init()
        {
            InternalInit("allLoadedObjects", new IOclType[] { Support.TypeType }, OclResultTypeDeduceMethod.rdmClassAllInstances);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IClass umlClass = Params.Values[0].ClassifierValue as IClass;
            if (umlClass == null || Support.ExtentService == null)
            {
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boertCantGetAllLoadedObjects), new object[] { Params.pos }, EBoldOCLError.ErrorOptions.None);
            }
            Params.Result.SetReferenceElement(Support.ExtentService.AllInstances(umlClass));
        }
    }

    /// <summary>Lists of names of classifiers or members related to a type (as attributes lists names).</summary>
    internal static class TypeNames
    {
        /// <summary>
        /// Creates the string list of the result's type and makes it owned before any names are
        /// added, so a type with no related names still yields an empty list.
        /// </summary>
        public static IElementCollection Start(OclOperationBase op, IOclOperationParameters Params)
        {
            IElementCollection list = (IElementCollection)op.Support.CreateNewVariable(Params.Result.OclType);
            Params.Result.SetOwnedElement(list);
            return list;
        }

        public static void Add(OclOperationBase op, IElementCollection names, string name)
        {
            IElement element = op.Support.CreateNewConstant(op.Support.StringType, name);
            // A name already present is skipped by value, so a type reached along two inheritance
            // paths is listed once.
            if (OclValues.IndexOf(names, element) < 0)
            {
                names.Add(element);
            }
        }

        public static void Related(OclOperationBase op, IElementCollection names, IClassifier type, bool sub)
        {
            // Walks subtypes or supertypes recursively, depth first, and leaves out the starting
            // type. For example, if A has subtype B and B has subtype C, allSubClasses of A gives
            // (B, C). A null related collection ends that branch.
            IClassifierCollection related = sub ? type.SubTypes : type.SuperTypes;
            if (related == null)
            {
                return;
            }
            foreach (IClassifier other in related)
            {
                Add(op, names, other.Name);
                Related(op, names, other, sub);
            }
        }
    }

    internal partial class AllSubClassesOperation
    {
        protected override void Init()
        {
            InternalInit("allSubClasses", new IOclType[] { Support.TypeType }, Support.StringListType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            TypeNames.Related(this, TypeNames.Start(this, Params), Params.Values[0].ClassifierValue, true);
        }
    }

    internal partial class AllSuperTypesOperation
    {
        protected override void Init()
        {
            InternalInit("allSuperTypes", new IOclType[] { Support.TypeType }, Support.StringListType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            TypeNames.Related(this, TypeNames.Start(this, Params), Params.Values[0].ClassifierValue, false);
        }
    }

    internal partial class AssociationEndsOperation
    {
        protected override void Init()
        {
            InternalInit("associationEnds", new IOclType[] { Support.TypeType }, Support.StringListType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection names = TypeNames.Start(this, Params);
            IClass umlClass = Params.Values[0].ClassifierValue as IClass;
            // A non-class argument or a null feature list gives an empty list. Features other than
            // association ends are skipped.
            for (int i = 0; umlClass?.AllStructuralFeatures != null && i < umlClass.AllStructuralFeatures.Count; i++)
            {
                if (umlClass.AllStructuralFeatures[i] is IAssociationEnd end)
                {
                    TypeNames.Add(this, names, end.Name);
                }
            }
        }
    }

    /// <summary>A list with a value added at the end or the front.</summary>
    internal static class ListAdd
    {
        public static void Evaluate(OclOperationBase op, IOclOperationParameters Params, bool atFront)
        {
            IElementCollection source = op.Support.GetAsList(Params.Values[0]);
            IElementCollection result = (IElementCollection)op.Support.CreateNewVariable(Params.Result.OclType);
            Params.Result.SetOwnedElement(result);
            IElement value = Params.Values[1].Element;
            // A null value is dropped, so appending null returns a copy of the list with the same
            // contents. With atFront set, the value goes before the source elements instead of
            // after them.
            if (atFront && value != null)
            {
                result.Add(value);
            }
            for (int i = 0; source != null && i < source.Count; i++)
            {
                result.Add(source[i]);
            }
            if (!atFront && value != null)
            {
                result.Add(value);
            }
        }
    }

    internal partial class AppendOperation
    {
        protected override void Init()
        {
            InternalInit("append", new IOclType[] { Support.ListType, TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            ListAdd.Evaluate(this, Params, false);
        }
    }

    internal abstract partial class CollectionConversionOperationBase
    {
        protected abstract string OclName { get; }

        protected abstract OclResultTypeDeduceMethod Kind { get; }

        /// <summary>
        /// Only asSet sets Unique; the others copy every element in order.
        /// </summary>
        protected virtual bool Unique => false;

        protected override void Init()
        {
            InternalInit(OclName, new IOclType[] { Support.ListType }, Kind);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection source = ListOf(Params, 0);
            IElementCollection result = NewResultList(Params);
            for (int i = 0; source != null && i < source.Count; i++)
            {
                // Duplicates are found by value with OclValues.IndexOf, so the first occurrence
                // and its position are kept: asSet of (1,2,1) gives (1,2). Each check scans the
                // result built so far.
                if (!Unique || OclValues.IndexOf(result, source[i]) < 0)
                {
                    result.Add(source[i]);
                }
            }
        }
    }

    internal partial class AsBagOperation
    {
        protected override string OclName => "asBag";

        protected override OclResultTypeDeduceMethod Kind => OclResultTypeDeduceMethod.rdmArg1AsaBag;
    }

    internal partial class AsSequenceOperation
    {
        protected override string OclName => "asSequence";

        protected override OclResultTypeDeduceMethod Kind => OclResultTypeDeduceMethod.rdmArg1AsaSequence;
    }

    internal partial class AsSetOperation
    {
        protected override string OclName => "asSet";

        protected override OclResultTypeDeduceMethod Kind => OclResultTypeDeduceMethod.rdmArg1AsaSet;

        protected override bool Unique => true;
    }

    internal partial class AsStringOperation
    {
        protected override void Init()
        {
            InternalInit("asString", new IOclType[] { TOclType.AnyType() }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            object value = ValueOf(Params, 0);
            // Formattable values such as numbers and dates use the current culture, other values
            // use ToString, and null gives the empty string.
            SetResult(Params, value is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : value?.ToString() ?? "");
        }
    }

    /// <summary>The element at a position counted from a base (1 for at, 0 for at0).</summary>
    internal static class ListAt
    {
        public static void Evaluate(OclOperationBase op, IOclOperationParameters Params, int origin)
        {
            IElementCollection list = op.Support.GetAsList(Params.Values[0]);
            // A missing or non-integer index becomes -1 and is treated as out of range. Otherwise
            // the origin is subtracted: at(list, 3) reads list[2].
            int index = Params.Values[1].Element?.AsObject is int i ? i - origin : -1;
            // An out-of-range position or a null list gives the type's default value instead of an
            // error; for example, at(list, 0) with origin 1 gives index -1.
            if (list == null || index < 0 || index >= list.Count)
            {
                Params.Result.SetDefaultValue(op.Support);
            }
            else
            {
                Params.Result.SetReferenceElement(list[index]);
            }
        }
    }

    internal partial class AtOperation
    {
        protected override void Init()
        {
            InternalInit("at", new IOclType[] { Support.ListType, Support.Types().IntegerType }, OclResultTypeDeduceMethod.rdmSameTypeAsListElemOfArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            ListAt.Evaluate(this, Params, 1);
        }
    }

    /// <summary>The value as it was at a time; only the current time can be answered in memory.</summary>
    internal partial class AtTimeOperation
    {
        protected override void Init()
        {
            InternalInit("atTime", new IOclType[] { TOclType.AnyType(), Support.Types().IntegerType }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Only int.MaxValue, meaning now, is accepted. Any other time or a non-integer raises
            // the not-defined-on-argument-types error.
            if (!(ValueOf(Params, 1) is int time && time == int.MaxValue))
            {
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.borteOperationNotDefinedOnArgTypes), new object[] { Params.pos, "atTime" }, EBoldOCLError.ErrorOptions.None);
            }
            // Returns the first argument's own element by reference.
            Params.Result.SetReferenceElement(Params.Values[0].Element);
        }
    }
}
