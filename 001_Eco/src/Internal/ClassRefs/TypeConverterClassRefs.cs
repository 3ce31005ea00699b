namespace Eco.Internal
{
    using Borland.Delphi;

    public partial class StdTypeConverterInstaller
    {
        /// <summary>Class reference of StdTypeConverterInstaller.</summary>
        public class StdInstallerRef : ClassHandle
        {
            /// <summary>Refers to StdTypeConverterInstaller.</summary>
            public StdInstallerRef()
            {
                FInstanceTypeHandle = typeof(StdTypeConverterInstaller).TypeHandle;
            }
        }

        /// <summary>The type system the install helpers add converters to.</summary>
        private struct TypeSystemHolder
        {
            public global::Eco.UmlRt.Impl.EcoTypeSystem TypeSystem;
        }
    }

    internal partial class ChangeTypeConverter
    {
        /// <summary>Class reference of ChangeTypeConverter.</summary>
        public class ChangeConverterRef : ClassHandle
        {
            /// <summary>Refers to ChangeTypeConverter.</summary>
            public ChangeConverterRef()
            {
                FInstanceTypeHandle = typeof(ChangeTypeConverter).TypeHandle;
            }
        }
    }

    internal sealed partial class CharConverter
    {
        /// <summary>Class reference of CharConverter.</summary>
        public class CharConverterRef : ClassHandle
        {
            /// <summary>Refers to CharConverter.</summary>
            public CharConverterRef()
            {
                FInstanceTypeHandle = typeof(CharConverter).TypeHandle;
            }
        }
    }

    public partial class DelphiTypeConverterInstaller
    {
        /// <summary>Class reference of DelphiTypeConverterInstaller.</summary>
        public class DelphiInstallerRef : ClassHandle
        {
            /// <summary>Refers to DelphiTypeConverterInstaller.</summary>
            public DelphiInstallerRef()
            {
                FInstanceTypeHandle = typeof(DelphiTypeConverterInstaller).TypeHandle;
            }
        }
    }

    internal sealed partial class DelphiPrimitiveConverter
    {
        /// <summary>The text of a ShortString.</summary>
        public object Convert(object value)
        {
            return value?.ToString();
        }

        /// <summary>Class reference of DelphiPrimitiveConverter.</summary>
        public class DelphiPrimitiveConverterFactory : ClassHandle
        {
            /// <summary>Refers to DelphiPrimitiveConverter.</summary>
            public DelphiPrimitiveConverterFactory()
            {
                FInstanceTypeHandle = typeof(DelphiPrimitiveConverter).TypeHandle;
            }
        }
    }

    internal sealed partial class DelphiStringConverter
    {
        /// <summary>Class reference of DelphiStringConverter.</summary>
        public class DelphiStringConverterFactory : ClassHandle
        {
            /// <summary>Refers to DelphiStringConverter.</summary>
            public DelphiStringConverterFactory()
            {
                FInstanceTypeHandle = typeof(DelphiStringConverter).TypeHandle;
            }
        }
    }

    internal sealed partial class ByteBoolToBoolConverter
    {
        /// <summary>Class reference of ByteBoolToBoolConverter.</summary>
        public class ByteBoolConverterRef : ClassHandle
        {
            /// <summary>Refers to ByteBoolToBoolConverter.</summary>
            public ByteBoolConverterRef()
            {
                FInstanceTypeHandle = typeof(ByteBoolToBoolConverter).TypeHandle;
            }
        }
    }
}
