namespace Eco.Ocl.ParserCore
{
    /// <summary>The kind named in a collection literal.</summary>
    public enum CollectionKind
    {
        /// <summary>Set{...}</summary>
        SetKind,

        /// <summary>Bag{...}</summary>
        BagKind,

        /// <summary>Sequence{...}</summary>
        SequenceKind
    }
}
