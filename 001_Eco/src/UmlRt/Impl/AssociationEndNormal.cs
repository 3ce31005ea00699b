namespace Eco.UmlRt.Impl
{
    /// <summary>An end of an association in the runtime model, held by the class at the other end.</summary>
    public class AssociationEndNormal : StructuralFeature, IAssociationEnd
    {
        /// <summary>Sets the owning class and the name; the end joins the owner's features.</summary>
        public AssociationEndNormal(UmlClass owner, string name) : base(owner, name)
        {
        }

        /// <summary>The association holding the end.</summary>
        public UmlAssociation Association { get; set; }

        /// <summary>The class the end points to (the owner of the opposite end).</summary>
        public IClass ClassOfOppositeEnd { get; set; }

        /// <summary>The class the end points to.</summary>
        public IClass Class_ => ClassOfOppositeEnd;

        /// <summary>The other end of the association.</summary>
        public IAssociationEnd OppositeEnd
        {
            get
            {
                if (Association == null)
                {
                    return null;
                }
                return ReferenceEquals(Association[0], this) ? Association[1] : Association[0];
            }
        }

        /// <summary>The end carrying the link's storage: a plain end carries its own.</summary>
        public IAssociationEnd MainAssociationEnd => this;

        /// <summary>Aggregation of the end.</summary>
        public AggregationKind Aggregation { get; set; }

        /// <summary>Whether the end may be changed.</summary>
        public ChangeableKind Changeability { get; set; }

        /// <summary>Whether the end can be navigated to from its owner.</summary>
        public bool IsNavigable { get; set; }

        /// <summary>Ordering of a multi-valued end.</summary>
        public OrderingKind Ordering { get; set; }

        /// <summary>A plain end is stored with its object.</summary>
        public AssociationEndKind AssociationEndKind => AssociationEndKind.Member;

        /// <summary>Objects this end points to from a composite owner go with it; otherwise only the link does.</summary>
        public DeleteAction DeleteAction => ((AssociationEndNormal)OppositeEnd)?.Aggregation == AggregationKind.Composite ? DeleteAction.Cascade : DeleteAction.LinkOnly;

        /// <summary>Follows the class default.</summary>
        public LinkFetchStrategy LinkFetchStrategy => LinkFetchStrategy.lfsAnyFromClass;

        /// <summary>Plain ends have no link class.</summary>
        public IAssociationEnd AssociationClassEndPointingAway => null;

        /// <summary>Plain ends have no link class.</summary>
        public IAssociationEnd AssociationClassEndPointingHere => null;

        /// <summary>Plain ends have no link class.</summary>
        public IAssociationEnd EndPointingToAssociationClass => null;

        /// <summary>
        /// Whether the link is kept in the owner's row: a single-valued end whose opposite is
        /// multi-valued, or the first end of a one-to-one association.
        /// </summary>
        public override bool IsStoredInObject
        {
            get
            {
                if (!Persistent || !Multiplicity.IsSingle)
                {
                    return false;
                }
                IAssociationEnd opposite = OppositeEnd;
                return opposite == null || !opposite.Multiplicity.IsSingle || ReferenceEquals(Association[0], this);
            }
        }

        /// <summary>Always an association end.</summary>
        public override FeatureType FeatureType => FeatureType.ftAssociationEnd;

        /// <summary>The class pointed to, or its collection type for a multi-valued end.</summary>
        public override IClassifier Type_
        {
            get
            {
                if (Class_ == null || Multiplicity.IsSingle)
                {
                    return Class_;
                }
                return Class_.CollectionType;
            }
        }

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "AssociationEnd";
    }
}
