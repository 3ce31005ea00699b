/*
 * Gives each nested operation factory class a private static field whose type is that same factory
 * class, with one such field per class. Each field is declared without an initializer, so it holds
 * null until a member of its own class assigns it. Being private, it can be reached only from
 * inside that factory class.
 */
namespace Eco.Internal
{
    internal partial class CollectOperation
    {
        public partial class CollectOperationFactory
        {
            /// <summary>
            /// Because the field is static, there is one slot for the whole CollectOperationFactory
            /// class, not one per instance, so every user of the class sees the same value.
            /// </summary>
            private static CollectOperationFactory @zl;
        }
    }

    internal partial class ConcatOperation
    {
        public partial class ConcatOperationFactory
        {
            private static ConcatOperationFactory @zm;
        }
    }

    internal partial class CountOperation
    {
        public partial class CountOperationFactory
        {
            private static CountOperationFactory @zn;
        }
    }

    internal partial class EmptyListOperation
    {
        public partial class EmptyListOperationFactory
        {
            private static EmptyListOperationFactory @zo;
        }
    }

    internal partial class ExcludingOperation
    {
        public partial class ExcludingOperationFactory
        {
            private static ExcludingOperationFactory @zp;
        }
    }

    internal partial class ExistingOperation
    {
        public partial class ExistingOperationFactory
        {
            private static ExistingOperationFactory @zq;
        }
    }

    internal partial class ExternalIdOperation
    {
        public partial class ExternalIdOperationFactory
        {
            private static ExternalIdOperationFactory @zr;
        }
    }

    internal partial class ObjectFromExternalIdOperation
    {
        public partial class ObjectFromExternalIdOperationFactory
        {
            /// <summary>
            /// Each factory has its own field even when its name extends another's, as
            /// ObjectFromExternalIdOperationFactory does ExternalIdOperationFactory's. Fields in
            /// different classes are separate statics and never share a value.
            /// </summary>
            private static ObjectFromExternalIdOperationFactory @zs;
        }
    }

    internal partial class FilterOnTypeOperation
    {
        public partial class FilterOnTypeOperationFactory
        {
            private static FilterOnTypeOperationFactory @zt;
        }
    }

    internal partial class FirstOperation
    {
        public partial class FirstOperationFactory
        {
            private static FirstOperationFactory @zu;
        }
    }

    internal partial class FormatDateTimeOperation
    {
        public partial class FormatDateTimeOperationFactory
        {
            private static FormatDateTimeOperationFactory @zv;
        }
    }

    internal partial class FormatOperation
    {
        public partial class FormatOperationFactory
        {
            private static FormatOperationFactory @zw;
        }
    }

    internal partial class UnkeyedOperation
    {
        public partial class UnkeyedOperationFactory
        {
            private static UnkeyedOperationFactory @zx;
        }
    }

    internal partial class IncludesAllOperation
    {
        public partial class IncludesAllOperationFactory
        {
            private static IncludesAllOperationFactory @zy;
        }
    }

    internal partial class IncludingOperation
    {
        public partial class IncludingOperationFactory
        {
            private static IncludingOperationFactory @zz;
        }
    }

    internal partial class IndexOfOperation
    {
        public partial class IndexOfOperationFactory
        {
            /// <summary>
            /// Like the fields above, this one is typed as its own enclosing factory. It can hold
            /// an IndexOfOperationFactory or a subclass of it, and nothing of an unrelated factory
            /// type.
            /// </summary>
            private static IndexOfOperationFactory @aaa;
        }
    }

    internal partial class LastOperation
    {
        public partial class LastOperationFactory
        {
            private static LastOperationFactory @aab;
        }
    }

    internal partial class LetOperation
    {
        public partial class LetOperationFactory
        {
            private static LetOperationFactory @aac;
        }
    }

    internal partial class MaxLengthOperation
    {
        public partial class MaxLengthOperationFactory
        {
            /// <summary>
            /// The field stays null until first assigned, so code that reads it before then gets
            /// null rather than an instance.
            /// </summary>
            private static MaxLengthOperationFactory @aad;
        }
    }
}
