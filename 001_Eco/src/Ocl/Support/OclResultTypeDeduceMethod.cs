namespace Eco.Ocl.Support
{
    /// <summary>How the result type of an operation follows from its arguments.</summary>
    public enum OclResultTypeDeduceMethod
    {
        /// <summary>The result type is given.</summary>
        rdmNoDeduceMethod,

        /// <summary>The type of the loop variable.</summary>
        rdmSameTypeAsLoopVar,

        /// <summary>The type of the first argument.</summary>
        rdmSameTypeAsArg1,

        /// <summary>The element type of the first argument.</summary>
        rdmSameTypeAsListElemOfArg1,

        /// <summary>The type of the second argument.</summary>
        rdmSameTypeAsArg2,

        /// <summary>The type of the third argument.</summary>
        rdmSameTypeAsArg3,

        /// <summary>The least common type of the first two arguments.</summary>
        rdmLeastCommonSuperTypeArg1Arg2,

        /// <summary>The least common type of the second and third arguments.</summary>
        rdmLeastCommonSuperTypeArg2Arg3,

        /// <summary>The element type of the second argument.</summary>
        rdmSameTypeAsListElemOfArg2,

        /// <summary>A list of objects.</summary>
        rdmTypeIsObjectList,

        /// <summary>The type of types.</summary>
        rdmTypeIsMetaType,

        /// <summary>The type the second argument names.</summary>
        rdmTypeIsArg2,

        /// <summary>The first argument as a bag.</summary>
        rdmArg1AsaBag,

        /// <summary>The first argument as a set.</summary>
        rdmArg1AsaSet,

        /// <summary>The first argument as a sequence.</summary>
        rdmArg1AsaSequence,

        /// <summary>The first argument as an ordered set.</summary>
        rdmArg1AsaOrderedSet,

        /// <summary>A list of the type the second argument names.</summary>
        rdmListWithTypeOfArg2,

        /// <summary>Boolean; both arguments must share a domain.</summary>
        rdmBoolean_TypesMustShareDomain,

        /// <summary>An object.</summary>
        rdmTypeIsObject,

        /// <summary>A list of the class the first argument names.</summary>
        rdmClassAllInstances,

        /// <summary>The least common type of the first two arguments.</summary>
        CommonType = rdmLeastCommonSuperTypeArg1Arg2
    }
}
