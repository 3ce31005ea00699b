/*
 * Adds a nested class reference to each of four partial classes: DirectSingleLink,
 * TBoldFreeStandingValueSpace, TBoldFreeStandingObjectContents and TBoldFreeStandingValue. Each
 * reference sets its handle in its constructor to the type that encloses it, so making a new
 * reference object is all it takes to refer to that class. None of the four sets a parent
 * reference.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    public partial class DirectSingleLink
    {
        /// <summary>Class reference of DirectSingleLink.</summary>
        public class DirectSingleLinkFactory : ClassHandle
        {
            /// <summary>Refers to DirectSingleLink.</summary>
            public DirectSingleLinkFactory()
            {
                // The handle names the enclosing link type.
                FInstanceTypeHandle = typeof(DirectSingleLink).TypeHandle;
            }
        }
    }

    public partial class TBoldFreeStandingValueSpace
    {
        /// <summary>Class reference of TBoldFreeStandingValueSpace.</summary>
        public class TBoldFreeStandingValueSpaceFactory : ClassHandle
        {
            /// <summary>Refers to TBoldFreeStandingValueSpace.</summary>
            public TBoldFreeStandingValueSpaceFactory()
            {
                // The handle names the enclosing value space type.
                FInstanceTypeHandle = typeof(TBoldFreeStandingValueSpace).TypeHandle;
            }
        }
    }

    public partial class TBoldFreeStandingObjectContents
    {
        /// <summary>Class reference of TBoldFreeStandingObjectContents.</summary>
        public class TBoldFreeStandingObjectContentsFactory : ClassHandle
        {
            /// <summary>Refers to TBoldFreeStandingObjectContents.</summary>
            public TBoldFreeStandingObjectContentsFactory()
            {
                // The handle names the enclosing object contents type.
                FInstanceTypeHandle = typeof(TBoldFreeStandingObjectContents).TypeHandle;
            }
        }
    }

    public partial class TBoldFreeStandingValue
    {
        /// <summary>Class reference of TBoldFreeStandingValue.</summary>
        public class TBoldFreeStandingValueFactory : ClassHandle
        {
            /// <summary>Refers to TBoldFreeStandingValue.</summary>
            public TBoldFreeStandingValueFactory()
            {
                // The handle names the enclosing value type.
                FInstanceTypeHandle = typeof(TBoldFreeStandingValue).TypeHandle;
            }
        }
    }
}
