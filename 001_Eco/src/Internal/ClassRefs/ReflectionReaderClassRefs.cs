/*
 * Two ClassHandle subclasses, each nested in the partial class it refers to. Constructing either
 * one stores the enclosing class's type handle in the inherited FInstanceTypeHandle field.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    public partial class CustomAttributeCracker
    {
        /// <summary>Class reference of CustomAttributeCracker.</summary>
        public class CrackerHandle : ClassHandle
        {
            /// <summary>Refers to CustomAttributeCracker.</summary>
            public CrackerHandle()
            {
                FInstanceTypeHandle = typeof(CustomAttributeCracker).TypeHandle;
            }
        }
    }

    public partial class ClassData
    {
        /// <summary>Class reference of ClassData.</summary>
        public class ClassDataFactory : ClassHandle
        {
            /// <summary>Refers to ClassData.</summary>
            public ClassDataFactory()
            {
                // typeof reads the type handle without creating a ClassData instance.
                FInstanceTypeHandle = typeof(ClassData).TypeHandle;
            }
        }
    }
}
