namespace Eco.UmlRt
{
    /// <summary>Kind of a model feature. Several spellings name the same kind.</summary>
    public enum FeatureType
    {
        /// <summary>An attribute.</summary>
        Attribute = 0,
        /// <summary>An attribute.</summary>
        AttributeType = Attribute,
        /// <summary>An attribute.</summary>
        ftAttribute = Attribute,
        /// <summary>An association end.</summary>
        Association = 1,
        /// <summary>An association end.</summary>
        AssociationEndType = Association,
        /// <summary>An association end.</summary>
        ftAssociationEnd = Association,
        /// <summary>A method.</summary>
        ftMethod = 2,
    }

    /// <summary>How an association end is realised.</summary>
    public enum AssociationEndKind
    {
        /// <summary>A plain end stored with the object.</summary>
        Member = 0,
        /// <summary>A plain end stored with the object.</summary>
        aekCode = Member,
        /// <summary>The end from a link object to one of the linked objects.</summary>
        LinkObject = 1,
        /// <summary>An end realised through a link object, pointing at the link objects.</summary>
        InnerLink = 2,
        /// <summary>An end realised through a link object, pointing at the link objects.</summary>
        Inner = InnerLink,
        /// <summary>An end realised through a link object, pointing past it.</summary>
        ToInner = 3,
        /// <summary>A composition end.</summary>
        aekComposition = 4,
        /// <summary>The composite (owning) end.</summary>
        aekComposite = 5,
        /// <summary>An end embedded in the owning object's row.</summary>
        aekEmbedded = 6,
        /// <summary>A to-many end.</summary>
        ekHasMany = 7,
    }

    /// <summary>Whether a multi-valued end keeps its order.</summary>
    public enum OrderingKind
    {
        /// <summary>Unordered.</summary>
        Unordered = 0,
        /// <summary>Unordered.</summary>
        ordUnordered = Unordered,
        /// <summary>Unordered (the default).</summary>
        DEFAULT = Unordered,
        /// <summary>Ordered.</summary>
        Ordered = 1,
        /// <summary>Ordered.</summary>
        okOrdered = Ordered,
    }

    /// <summary>When a member is written to persistent storage.</summary>
    public enum SaveAction
    {
        /// <summary>Saved whenever changed and freely writable (the usual case).</summary>
        None = 6,
        /// <summary>Frozen: the value cannot be changed through the object.</summary>
        AlwaysSave = 0,
        /// <summary>Frozen once saved: the value can be changed only while the object is not current with storage.</summary>
        CheckPersistence = 1,
        /// <summary>Never saved.</summary>
        saNever = 2,
        /// <summary>Saved only when the object is created.</summary>
        saWhenCreated = 3,
        /// <summary>Saved as a hard link.</summary>
        saHardlink = 4,
        /// <summary>The value is assigned by the database when the object is first saved.</summary>
        DbAssign = 5,
    }

    /// <summary>What happens to linked objects when an object is deleted.</summary>
    public enum DeleteAction
    {
        /// <summary>Only the link is removed.</summary>
        LinkOnly = 0,
        /// <summary>The linked objects are deleted too.</summary>
        Cascade = 1,
        /// <summary>Deletion is refused while links exist.</summary>
        Prohibit = 2,
    }

    /// <summary>When the objects of a link are fetched.</summary>
    public enum LinkFetchStrategy
    {
        /// <summary>Follow the class default.</summary>
        lfsAnyFromClass = 0,
        /// <summary>Fetched together with the link.</summary>
        lfsEager = 1,
        /// <summary>Fetched on first use.</summary>
        lfsLazy = 2,
    }

    /// <summary>Aggregation of an association end.</summary>
    public enum AggregationKind
    {
        /// <summary>No aggregation.</summary>
        None = 0,
        /// <summary>Shared aggregation.</summary>
        Aggregate = 1,
        /// <summary>Composition.</summary>
        Composite = 2,
    }

    /// <summary>Whether a feature may be changed.</summary>
    public enum ChangeableKind
    {
        /// <summary>Freely changeable.</summary>
        Changeable = 0,
        /// <summary>Not changeable.</summary>
        Frozen = 1,
        /// <summary>Values may only be added.</summary>
        AddOnly = 2,
    }

    /// <summary>Visibility of a model element.</summary>
    public enum VisibilityKind
    {
        /// <summary>Public.</summary>
        Public = 0,
        /// <summary>Protected.</summary>
        Protected = 1,
        /// <summary>Private.</summary>
        Private = 2,
    }

    /// <summary>Direction of a method parameter.</summary>
    public enum ParameterDirectionKind
    {
        /// <summary>Input.</summary>
        In = 0,
        /// <summary>Output.</summary>
        Out = 1,
        /// <summary>Input and output.</summary>
        InOut = 2,
        /// <summary>Return value.</summary>
        Return = 3,
    }

    /// <summary>Kind of a pseudostate.</summary>
    public enum PseudostateKind
    {
        /// <summary>The initial state of a region.</summary>
        Initial = 0,
    }

    /// <summary>Which states of a state machine to list; the kinds combine.</summary>
    [System.Flags]
    public enum StateFilter
    {
        /// <summary>States without regions.</summary>
        Leaf = 1,
        /// <summary>States with regions.</summary>
        Composite = 2,
        /// <summary>States with more than one region.</summary>
        Orthogonal = 4,
        /// <summary>States inside another state.</summary>
        Nested = 8,
        /// <summary>Every state.</summary>
        All = Leaf | Composite | Orthogonal | Nested,
    }

    /// <summary>Kind of a classifier.</summary>
    public enum ClassifierType
    {
        /// <summary>A class whose instances are objects.</summary>
        instance = 0,
        /// <summary>A simple (value) type.</summary>
        simple = 1,
        /// <summary>A collection type.</summary>
        collection = 2,
        /// <summary>A type of types.</summary>
        type = 3,
        /// <summary>An enumeration.</summary>
        enumeration = 4,
    }

    /// <summary>Kinds of collection.</summary>
    public enum CollectionKinds
    {
        /// <summary>Unordered, unique.</summary>
        SetType = 0,
        /// <summary>Unordered, duplicates allowed.</summary>
        BagType = 1,
        /// <summary>Ordered, duplicates allowed.</summary>
        SequenceType = 2,
        /// <summary>Ordered, unique.</summary>
        OrderedSetType = 3,
    }
}
