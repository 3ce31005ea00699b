/*
 * Implements OCL operations as OclOperationBase subclasses. Each operation's Init registers a
 * name, argument types and a result type or deduction method through InternalInit. Its Evaluate
 * then reads Params.Values and writes Params.Result. The type tests and the cast take the
 * element's runtime classifier from OclValues.TypeOf and compare it with argument 1. Padding,
 * string conversion and version-service lookup live in StringPad, StrToOperationBase and
 * TimeStampToTimeOperation.Versions, so related operations share one validation and one runtime
 * error, an EBoldOclRunTimeError carrying Params.pos.
 */
namespace Eco.Internal
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Text.RegularExpressions;
    using Eco.Internal.Units;
    using Eco.ObjectRepresentation;
    using Eco.Ocl.Support;
    using Eco.UmlRt;

    /// <summary>Whether the value's type conforms to a type.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpoclIsKindOf")]
    internal class OclIsKindOfOperation : OclOperationBase
    {
        protected override void Init()
        {
            // Argument 0 accepts any type; argument 1 is a type expression whose ClassifierValue
            // is the type tested against.
            InternalInit("oclIsKindOf", new IOclType[] { TOclType.AnyType(), Support.TypeType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElement value = Params.Values[0].Element;
            // Gives false rather than an error when the element or its object is null or
            // OclValues.TypeOf finds no classifier; otherwise the answer is ConformsTo on the
            // value's classifier.
            bool kind = value != null && value.AsObject != null && OclValues.TypeOf(value) != null && OclValues.TypeOf(value).ConformsTo(Params.Values[1].ClassifierValue);
            Support.MakeNewBoolean(Params.Result, kind);
        }
    }

    /// <summary>Whether the value's type is exactly a type.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpOclIsTypeOf")]
    internal class OclIsTypeOfOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("oclIsTypeOf", new IOclType[] { TOclType.AnyType(), Support.TypeType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElement value = Params.Values[0].Element;
            // Compares classifiers with == instead of ConformsTo; a null element, null object or
            // missing classifier gives false.
            bool same = value != null && value.AsObject != null && OclValues.TypeOf(value) == Params.Values[1].ClassifierValue;
            Support.MakeNewBoolean(Params.Result, same);
        }
    }

    /// <summary>The type of a value.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpoclType")]
    internal class OclTypeOperation : OclOperationBase
    {
        protected override void Init()
        {
            // rdmTypeIsMetaType leaves the result's static type to be deduced instead of fixing it
            // here.
            InternalInit("oclType", new IOclType[] { TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmTypeIsMetaType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // A type node yields its own classifier; any other value yields its runtime classifier
            // from OclValues.TypeOf.
            Params.Result.SetReferenceClassifier(Params.Values[0].IsTypeNode ? Params.Values[0].ClassifierValue : OclValues.TypeOf(Params.Values[0].Element));
        }
    }

    /// <summary>The name of a value's type (or of a type).</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpTypeName")]
    internal class TypeNameOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("typeName", new IOclType[] { TOclType.AnyType() }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IClassifier type = Params.Values[0].IsTypeNode ? Params.Values[0].ClassifierValue : OclValues.TypeOf(Params.Values[0].Element);
            // When the classifier is null, falls back to the name of the argument's static OCL
            // type, so a name is returned even then.
            SetResult(Params, type?.Name ?? Params.Values[0].OclType.Name());
        }
    }

    /// <summary>The value if it conforms to a type, else null.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpsafeCast")]
    internal class SafeCastOperation : OclOperationBase
    {
        protected override void Init()
        {
            // rdmTypeIsArg2 gives the result the static type named by argument 1.
            InternalInit("safeCast", new IOclType[] { TOclType.AnyType(), Support.TypeType }, OclResultTypeDeduceMethod.rdmTypeIsArg2);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElement value = Params.Values[0].Element;
            // Same test as oclIsKindOf; a value that passes goes to the result through
            // TransferOrClone.
            if (value != null && value.AsObject != null && OclValues.TypeOf(value) != null && OclValues.TypeOf(value).ConformsTo(Params.Values[1].ClassifierValue))
            {
                Support.TransferOrClone(Params.Values[0], Params.Result);
            }
            else
            {
                // Any value that fails, including a null one, gives the result type's default
                // value instead of an error.
                Params.Result.SetDefaultValue(Support);
            }
        }
    }

    /// <summary>The names of the direct supertypes of a type.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSuperTypes")]
    internal class SuperTypesOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("superTypes", new IOclType[] { Support.TypeType }, Support.StringListType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Start prepares the result list, and each supertype name is appended through
            // TypeNames.Add.
            IElementCollection names = TypeNames.Start(this, Params);
            IClassifierCollection supers = Params.Values[0].ClassifierValue.SuperTypes;
            // A classifier may report null here; the result then stays as Start left it.
            if (supers != null)
            {
                foreach (IClassifier super in supers)
                {
                    // Only direct supertypes are listed, one name each, in the collection's order;
                    // ancestors further up are not visited.
                    TypeNames.Add(this, names, super.Name);
                }
            }
        }
    }

    /// <summary>The value of a tagged value of a type.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpTaggedValue")]
    internal class TaggedValueOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("taggedValue", new IOclType[] { Support.TypeType, Support.StringType }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // A non-string tag argument becomes null through the as cast.
            string tag = ValueOf(Params, 1) as string;
            // A classifier without TaggedValues, or without this tag, gives a null result through
            // the ?. chain rather than an error.
            SetResult(Params, Params.Values[0].ClassifierValue.TaggedValues?.ValueForTag(tag)?.Value);
        }
    }

    /// <summary>The value itself (an operation kept for expressions that name it).</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelp")]
    internal class UndocumentedOclOperation : OclOperationBase
    {
        protected override void Init()
        {
            // rdmSameTypeAsArg1 keeps the argument's static type for the result.
            InternalInit("undocumentedOcl", new IOclType[] { TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            Support.TransferOrClone(Params.Values[0], Params.Result);
        }
    }

    /// <summary>A string padded to a length at the front (pad) or the end (postPad).</summary>
    internal static class StringPad
    {
        /// <summary>
        /// Shared by pad and postPad, with atFront choosing where the filler goes. Example: text
        /// "42", length 5 and pad "0" leave a gap of 3, so the loop builds "000"; pad gives "00042"
        /// and postPad gives "42000".
        /// </summary>
        public static void Evaluate(OclOperationBase op, IOclOperationParameters Params, bool atFront)
        {
            // A null text becomes empty and a null or non-int length becomes 0, instead of
            // failing.
            string text = Params.Values[0].Element?.AsObject as string ?? "";
            int length = Params.Values[1].Element?.AsObject is int n ? n : 0;
            string pad = Params.Values[2].Element?.AsObject as string;
            // Without this check an empty pad would never lengthen filler, and the loop below
            // would not end whenever length exceeds the text's length.
            if (string.IsNullOrEmpty(pad))
            {
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.bortePadStringEmpty), new object[] { Params.pos }, EBoldOCLError.ErrorOptions.None);
            }
            StringBuilder filler = new StringBuilder();
            // Appends the whole pad until the gap is covered, so a multi-character pad can
            // overshoot: a gap of 3 with pad "ab" builds "abab".
            while (filler.Length < length - text.Length)
            {
                filler.Append(pad);
            }
            // Cuts the filler to exactly the gap, turning "abab" into "aba". When the text already
            // reaches length, Math.Max clamps the gap to 0, so the text comes back whole and is
            // never truncated.
            string fill = filler.ToString(0, Math.Max(length - text.Length, 0));
            Params.Result.SetOwnedElement(op.Support.CreateNewConstant(op.Support.StringType, atFront ? fill + text : text + fill));
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpPad")]
    internal class PadOperation : OclOperationBase
    {
        protected override void Init()
        {
            // Arguments, in order: the string, the target length and the pad string.
            InternalInit("pad", new IOclType[] { Support.StringType, Support.Types().IntegerType, Support.StringType }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // true puts the filler before the text.
            StringPad.Evaluate(this, Params, true);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpPostPad")]
    internal class PostPadOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("postPad", new IOclType[] { Support.StringType, Support.Types().IntegerType, Support.StringType }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // false puts the filler after the text.
            StringPad.Evaluate(this, Params, false);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpPrepend")]
    internal class PrependOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("prepend", new IOclType[] { Support.ListType, TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Delegates to the ListAdd helper, passing true as its flag.
            ListAdd.Evaluate(this, Params, true);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpRegExpMatch")]
    internal class RegExpMatchOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("regExpMatch", new IOclType[] { Support.StringType, Support.StringType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            string text = ValueOf(Params, 0) as string;
            string pattern = ValueOf(Params, 1) as string;
            // A null string or pattern gives false. Regex.IsMatch succeeds on a match anywhere in
            // the text, so "abc" matches pattern "b" unless the pattern anchors with ^ and $.
            Support.MakeNewBoolean(Params.Result, text != null && pattern != null && Regex.IsMatch(text, pattern));
        }
    }

    /// <summary>A string converted to a value (invariant culture); text that does not convert is an error.</summary>
    internal abstract class StrToOperationBase : OclOperationBase
    {
        /// <summary>
        /// Each subclass supplies its OCL name, its result type and its parser, while Init and
        /// Evaluate are shared.
        /// </summary>
        protected abstract string OclName { get; }

        protected abstract IOclType Target { get; }

        /// <summary>
        /// Receives trimmed, non-null text. A FormatException or OverflowException thrown here
        /// becomes an OCL conversion error.
        /// </summary>
        protected abstract object Convert(string text);

        protected override void Init()
        {
            // The single argument is a string; the result type comes from the subclass's Target.
            InternalInit(OclName, new IOclType[] { Support.StringType }, Target);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            string text = ValueOf(Params, 0) as string;
            try
            {
                // A null string gives a null result without calling Convert. Otherwise surrounding
                // white space is trimmed first, so " 12 " becomes 12 under strToInt.
                SetResult(Params, text == null ? null : Convert(text.Trim()));
            }
            catch (FormatException)
            {
                // The error carries the position, the untrimmed text and the target type's name.
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeConversionError), new object[] { Params.pos, text, Target?.Name() }, EBoldOCLError.ErrorOptions.None);
            }
            catch (OverflowException)
            {
                // Overflow, such as "3000000000" for strToInt, is reported with the same
                // conversion error as malformed text.
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeConversionError), new object[] { Params.pos, text, Target?.Name() }, EBoldOCLError.ErrorOptions.None);
            }
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpStrToDate")]
    internal class StrToDateOperation : StrToOperationBase
    {
        protected override string OclName => "strToDate";

        protected override IOclType Target => Support.Types().DateTimeType;

        protected override object Convert(string text)
        {
            // .Date sets the time of day to midnight, so any time part in the text is parsed and
            // then dropped.
            return DateTime.Parse(text, CultureInfo.InvariantCulture).Date;
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpStrToDateTime")]
    internal class StrToDateTimeOperation : StrToOperationBase
    {
        protected override string OclName => "strToDateTime";

        protected override IOclType Target => Support.Types().DateTimeType;

        protected override object Convert(string text)
        {
            // Keeps the time of day; text holding only a date gives midnight.
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpstrToInt")]
    internal class StrToIntOperation : StrToOperationBase
    {
        protected override string OclName => "strToInt";

        protected override IOclType Target => Support.Types().IntegerType;

        protected override object Convert(string text)
        {
            // NumberStyles.Integer allows a leading sign and surrounding white space, but no
            // thousands separator or decimal point.
            return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpStrToTime")]
    internal class StrToTimeOperation : StrToOperationBase
    {
        protected override string OclName => "strToTime";

        protected override IOclType Target => Support.Types().TimeSpanType;

        protected override object Convert(string text)
        {
            // Expects TimeSpan's invariant format, such as "1.02:03:04" for one day, two hours,
            // three minutes and four seconds.
            return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The elements from a 1-based start to an end position, both included.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSubSequence")]
    internal class SubSequenceOperation : OclOperationBase
    {
        protected override void Init()
        {
            // rdmArg1AsaSequence deduces the result type from the first argument taken as a
            // sequence.
            InternalInit("subSequence", new IOclType[] { Support.ListType, Support.Types().IntegerType, Support.Types().IntegerType }, OclResultTypeDeduceMethod.rdmArg1AsaSequence);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection source = ListOf(Params, 0);
            IElementCollection result = NewResultList(Params);
            // Bounds are clamped rather than checked: a start below 1 becomes 1 and an end past
            // the list becomes its Count. A 5-element list with 0 and 9 yields all 5 elements;
            // with 4 and 2 it yields an empty result, and a null list yields nothing.
            int from = Math.Max((int)ValueOf(Params, 1), 1);
            int to = Math.Min((int)ValueOf(Params, 2), source?.Count ?? 0);
            for (int i = from; i <= to; i++)
            {
                // Positions are 1-based, hence i - 1.
                result.Add(source[i - 1]);
            }
        }
    }

    /// <summary>The characters from a 1-based start to an end position, both included.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSubString")]
    internal class SubStringOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("subString", new IOclType[] { Support.StringType, Support.Types().IntegerType, Support.Types().IntegerType }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // A null string is treated as empty, which gives an empty result.
            string text = ValueOf(Params, 0) as string ?? "";
            int from = Math.Max((int)ValueOf(Params, 1), 1);
            int to = Math.Min((int)ValueOf(Params, 2), text.Length);
            // Example: "abcdef" with 2 and 4 takes Substring(1, 3), which is "bcd". An end before
            // the start, or a start past the text, gives "" instead of an exception.
            SetResult(Params, to < from ? "" : text.Substring(from - 1, to - from + 1));
        }
    }

    /// <summary>The elements in exactly one of two collections.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpSymmetricDifference")]
    internal class SymmetricDifferenceOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("symmetricDifference", new IOclType[] { Support.ListType, Support.ListType }, OclResultTypeDeduceMethod.CommonType);
            ArgsNeedCommonType = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection first = ListOf(Params, 0);
            IElementCollection second = ListOf(Params, 1);
            IElementCollection result = NewResultList(Params);
            // Collects first the elements of first that are missing from second, then those of
            // second missing from first, with membership judged by OclValues.IndexOf. Repeats
            // within one list survive because each element is checked only against the other list:
            // [a, a, b] and [b, c] give [a, a, c].
            for (int i = 0; first != null && i < first.Count; i++)
            {
                if (OclValues.IndexOf(second, first[i]) < 0)
                {
                    result.Add(first[i]);
                }
            }
            for (int i = 0; second != null && i < second.Count; i++)
            {
                if (OclValues.IndexOf(first, second[i]) < 0)
                {
                    result.Add(second[i]);
                }
            }
        }
    }

    /// <summary>The time a timestamp was made, from the version service.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpTimeStampToTime")]
    internal class TimeStampToTimeOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("timeStampToTime", new IOclType[] { Support.Types().IntegerType }, Support.Types().DateTimeType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Versions raises a runtime error when no version service exists. The integer argument
            // is cast straight to int.
            SetResult(Params, Versions(this, Params).TimeForTimeStamp((int)ValueOf(Params, 0)));
        }

        /// <summary>
        /// Shared with timeToTimeStamp, so both operations report a missing version service the
        /// same way.
        /// </summary>
        internal static Eco.Services.IVersionService Versions(OclOperationBase op, IOclOperationParameters Params)
        {
            Eco.Services.IVersionService versions = op.Support.Types().VersionService;
            if (versions == null)
            {
                // The error reports the operation as not defined on its argument types and carries
                // the position and this operation's name.
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.borteOperationNotDefinedOnArgTypes), new object[] { Params.pos, op.Name }, EBoldOCLError.ErrorOptions.None);
            }
            return versions;
        }
    }

    /// <summary>The last timestamp made at or before a time, from the version service.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpTimeToTimeStamp")]
    internal class TimeToTimeStampOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("timeToTimeStamp", new IOclType[] { Support.Types().DateTimeType }, Support.Types().IntegerType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Goes through the same Versions check before asking for the timestamp.
            SetResult(Params, TimeStampToTimeOperation.Versions(this, Params).TimeStampForTime((DateTime)ValueOf(Params, 0)));
        }
    }

    /// <summary>The element at a 0-based position.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpat")]
    internal class At0 : OclOperationBase
    {
        protected override void Init()
        {
            // rdmSameTypeAsListElemOfArg1 types the result as an element of the list argument.
            InternalInit("at0", new IOclType[] { Support.ListType, Support.Types().IntegerType }, OclResultTypeDeduceMethod.rdmSameTypeAsListElemOfArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            ListAt.Evaluate(this, Params, 0);
        }
    }

    /// <summary>The 0-based position of a value in a list, -1 when absent.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpindexOf")]
    internal class IndexOf0 : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("indexOf0", new IOclType[] { Support.ListType, TOclType.AnyType() }, Support.Types().IntegerType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // The result is OclValues.IndexOf's position as returned, with no 1-based adjustment.
            SetResult(Params, OclValues.IndexOf(ListOf(Params, 0), Params.Values[1].Element));
        }
    }

    /// <summary>The time of day of a date and time.</summary>
    internal class DateTimeTime : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("time", new IOclType[] { Support.Types().DateTimeType }, Support.Types().TimeSpanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // A null or non-DateTime value gives a null result. The cast boxes TimeOfDay so that
            // both branches have type object.
            SetResult(Params, ValueOf(Params, 0) is DateTime d ? (object)d.TimeOfDay : null);
        }
    }

    /// <summary>The date part of a date and time.</summary>
    internal class DateTimeDate : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("date", new IOclType[] { Support.Types().DateTimeType }, Support.Types().DateTimeType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // DateTime.Date keeps the value's Kind and only sets the time to midnight; a null
            // value gives null.
            SetResult(Params, ValueOf(Params, 0) is DateTime d ? (object)d.Date : null);
        }
    }

    /// <summary>The sum of a collection of times.</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpsumTime")]
    internal class TimeSpanSum : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("sumTime", new IOclType[] { Support.ListType }, Support.Types().TimeSpanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            TimeSpan sum = TimeSpan.Zero;
            for (int i = 0; list != null && i < list.Count; i++)
            {
                // Null elements and anything that is not a TimeSpan are skipped rather than
                // failing.
                if (list[i].AsObject is TimeSpan t)
                {
                    sum += t;
                }
            }
            // An empty or null list sums to TimeSpan.Zero.
            SetResult(Params, sum);
        }
    }
}
