namespace Eco.Internal
{
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.UmlRt;

    /// <summary>
    /// Lays out the cached contents of the objects of one class and holds one member policy per
    /// structural feature (inherited ones first, so a subclass keeps its superclass's slots).
    /// </summary>
    [TUnitName("Eco.Internal.BoldSystem")]
    public class ClassCachePolicy
    {
        /// <summary>Slot of the flag bytes (0: the object, then one per member).</summary>
        public const int FlagsIndex = 0;

        /// <summary>Slot of the old values array.</summary>
        public const int OldValuesIndex = 1;

        /// <summary>Slot of the existence state.</summary>
        public const int ExistenceIndex = 2;

        /// <summary>Slot of the timestamp.</summary>
        public const int TimestampIndex = 3;

        private const int FirstMemberIndex = 4;

        private readonly MemberCachePolicy[] memberPolicies;
        private readonly int contentsLength;

        /// <summary>Lays out the class and makes the member policies.</summary>
        public ClassCachePolicy(CacheImpl cache, IClass umlClass)
        {
            Cache = cache;
            UmlClass = umlClass;
            IStructuralFeatureCollection features = umlClass.AllStructuralFeatures;
            memberPolicies = new MemberCachePolicy[features.Count];
            int slot = FirstMemberIndex;
            for (int i = 0; i < features.Count; i++)
            {
                memberPolicies[i] = CreateMemberPolicy(features[i], slot++, i + 1);
                if (features[i] is IAssociationEnd end && end.Multiplicity.IsSingle && end.OppositeEnd != null && end.OppositeEnd.Ordering == OrderingKind.Ordered)
                {
                    memberPolicies[i].OrderNoIndex = slot++;
                }
            }
            contentsLength = slot;
        }

        /// <summary>The cache.</summary>
        public CacheImpl Cache { get; }

        /// <summary>The class.</summary>
        public IClass UmlClass { get; }

        /// <summary>The policy of the member at a position in AllStructuralFeatures.</summary>
        public MemberCachePolicy GetMemberPolicy(int index) => memberPolicies[index];

        /// <summary>The policy of a member of this class or of another class.</summary>
        public MemberCachePolicy GetMemberPolicy(IStructuralFeature feature)
        {
            int index = feature.IndexInAllStructuralFeatures;
            if (index >= 0 && index < memberPolicies.Length && ReferenceEquals(UmlClass.AllStructuralFeatures[index], feature))
            {
                return memberPolicies[index];
            }
            return Cache.GetMemberPolicy(feature);
        }

        /// <summary>Runs every member policy's second pass.</summary>
        public void Pass2()
        {
            foreach (MemberCachePolicy policy in memberPolicies)
            {
                policy.Pass2();
            }
        }

        /// <summary>Contents of a new object: flags, an existing object with no timestamp and empty members.</summary>
        public object[] CreateContents()
        {
            var contents = new object[contentsLength];
            contents[FlagsIndex] = new byte[memberPolicies.Length + 1];
            contents[ExistenceIndex] = ExistenceState.ActuallyExists;
            contents[TimestampIndex] = 0;
            for (int i = 0; i < memberPolicies.Length; i++)
            {
                IStructuralFeature feature = memberPolicies[i].StructuralFeature;
                if (feature is IAttribute && feature.Type_ is ISimpleType simple)
                {
                    contents[memberPolicies[i].MemberContentIndex] = simple.DefaultContent;
                }
            }
            return contents;
        }

        private MemberCachePolicy CreateMemberPolicy(IStructuralFeature feature, int slot, int flagIndex)
        {
            if (feature is IAssociationEnd end)
            {
                if (end.Multiplicity.IsSingle)
                {
                    return new TBoldDirectSingleLinkController(this, end, slot, flagIndex);
                }
                return new TBoldDirectMultiLinkController(this, end, slot, flagIndex);
            }
            return new AttributeMemberPolicy(this, (IAttribute)feature, slot, flagIndex);
        }
    }
}
