namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Free for the compiler's objects; like the runtime's Free it accepts null.</summary>
    public static class OclFreeExtensions
    {
        /// <summary>Releases a scope (nothing when null).</summary>
        public static void Free(this TBoldOclEnvironment env)
        {
            TObjectHelper.Free(env);
        }

        /// <summary>Releases a node (nothing when null).</summary>
        public static void Free(this TBoldOclNode node)
        {
            TObjectHelper.Free(node);
        }

        /// <summary>Releases a visitor (nothing when null).</summary>
        public static void Free(this TBoldOclVisitor visitor)
        {
            TObjectHelper.Free(visitor);
        }

        /// <summary>Releases the checker (nothing when null).</summary>
        public static void Free(this TBoldOclSemanticsVisitor checker)
        {
            TObjectHelper.Free(checker);
        }
    }
}
